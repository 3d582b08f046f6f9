using System.Collections.Generic;

namespace REB.Pdf
{
    /// <summary>
    /// The words of the report, set by Pdf.SetTranslationInPdf.
    /// </summary>
    public class PdfTranslations
    {
        /// <summary>
        /// Every field is null until SetTranslationInPdf runs.
        /// </summary>
        public string ProjectData, ProjectName, ReferenceCode, DesignOffice, PersonInCharge, ConstructionOffice, Note;
        public string Product, DrillingMethod, DrillingAid;
        public string ApplicationCase, DesignMethod;
        /// <summary>
        /// ApplicationTypes and DesignMethods are read by enum value, so their order matters.
        /// </summary>
        public List<string> ApplicationTypes, DesignMethods, BondConditions;
        public string ExistingStructure, NewStructure, Dimensions, Length, Width, Thickness, SupportWidth, SupportHeight;
        public string ConcreteClass, CoverToFrontFace, RebarType, UpperLayer, BottomLayer;
        public string Longitudinal, Transverse, Diameter, NumberOfBars, Spacing, SideCover, TopCover, BondCondition;
        public string YMovement, ZMovement, InstallationLength, ShearReinforcement, StrutAngle;
        public string Loads, NormalForce, Moment, ShearForce, TransversePressure;
        public string Verifications, UpperResults, BottomResults;
    }
}
