namespace REB.Calculate
{
    /// <summary>
    /// The terms shared by the anchorage (EN 1992-1-1 8.4) and lap (8.7) lengths of one bar
    /// layer: bar area _as, design stress sigmasd, design yield fyd and bond strength fbdd
    /// (N/mm²); basic lengths lbrqd for sigmasd and lbrqdfyd for fyd (mm); alpha coefficients of
    /// table 8.2, with k, lambda, the transverse area ast (mm²) and linst, the installation length.
    /// </summary>
    public abstract class LengthVerification
    {
        public double _as, sigmasd, fyd, fbdd;
        public double lbrqd, lbrqdfyd;
        public double alpha1, alpha2, alpha3, alpha5;
        public double k, lambda, ast;
        public double linst;
    }

    /// <summary>
    /// Anchorage length lbd (8.4.4) and minimum lbmin, with the minimum transverse area astmin.
    /// </summary>
    public class AnchorageVerification : LengthVerification
    {
        public double lbd, lbmin;
        public double alpha4;
        public double astmin;
    }

    /// <summary>
    /// Lap length l0 (8.7.3) and minimum l0min; l0e adds the clear distance mindist between the
    /// lapped bars beyond 4 diameters, l0final is the length the lap needs. astminb is the
    /// minimum transverse area of a lap.
    /// </summary>
    public class SpliceVerification : LengthVerification
    {
        public double l0, l0min, l0e, l0final;
        public double mindist;
        public double alpha6;
        public double astminb;
    }

    /// <summary>
    /// Utilisations of a layer of new bars (%): betas of the bars' design yield force, betalinst
    /// of the installation length the user gave.
    /// </summary>
    public class BetaValues
    {
        public double betas;
        public double betalinst;
    }

    /// <summary>
    /// Shear at the joint between the existing and the new concrete (EN 1992-1-1 6.2.5): the
    /// area astot of the bars crossing it (mm²), the resistance vrd (vRdi, N/mm²) and the
    /// utilisation betavs = vEdi / vRdi (%).
    /// </summary>
    public class AdditionalShearVerification
    {
        public double astot, vrd, betavs;
    }
}
