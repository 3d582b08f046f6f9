namespace REB.Project
{
    /// <summary>
    /// The application cases the window offers (the first five), and the names under which other
    /// parts of the code test them: the support dimensions belong to the slab-slab-support case
    /// (SOLETTA, Shear, Beam, Verification), the new thickness is checked against the existing
    /// length for the slab-wall (PLATFORMA) and foundation (INCAMICIATURA) cases. The last five are
    /// cases the window does not offer.
    /// </summary>
    public enum ApplicationType
    {
        slabSlab,
        slabSlabSupport,
        slabWall,
        wallExtension,
        fundation,
        SOLETTA = slabSlabSupport,
        Shear = slabSlabSupport,
        Beam = slabSlabSupport,
        Verification = slabSlabSupport,
        PLATFORMA = slabWall,
        INCAMICIATURA = fundation,
        COLUMN,
        ResistanceSlab,
        STATIC_TEST,
        CABLE_STAYED_TEXT,
        UNSTAYED_CANTILEVER
    }

    /// <summary>
    /// Index 0 of the window's design method combo designs for the loads (ALL: bending, axial and
    /// shear parts), index 1 for the design yield force of the bars (WKD); the other names the
    /// window tests stand for these two. WKE and SHEAR are not offered.
    /// </summary>
    public enum DesignMethod
    {
        ALL,
        STRESSES = ALL,
        Line = ALL,
        ULSsimplified = ALL,
        WKD,
        TENSION = WKD,
        WKE,
        SHEAR
    }

    /// <summary>
    /// In the order of the window's input type combo: bar count typed, or count from the spacing.
    /// </summary>
    public enum InputType
    {
        number,
        spacing
    }

    /// <summary>
    /// EN 1992-1-1 8.4.2: good bond conditions, or all others (eta1 = 0.7).
    /// </summary>
    public enum BondCondition
    {
        good,
        poor
    }
}
