namespace REB
{
    /// <summary>
    /// Used to pass the external solicitations to the engine
    /// </summary>
    public struct ExternalSolicitation
    {
        /// <summary>
        /// axial force
        /// </summary>
        public double n;

        /// <summary>
        /// bending moment around X
        /// </summary>
        public double mx;

        /// <summary>
        /// bending moment around Y
        /// </summary>
        public double my;

        /// <summary>
        /// Flag to distinguish between GEO (=0), UTEN, DEF, QP, CAR... (not used)
        /// </summary>
        public int type;

        /// <summary>
        /// Basic construct
        /// </summary>
        public ExternalSolicitation(double nsdd, double msd1d, double msd2d)
        {
            this.n = nsdd;
            this.mx = msd1d;
            this.my = msd2d;
            // The type always starts at 0 here, whatever the force and moment values.
            type = 0;
        }
    }
}
