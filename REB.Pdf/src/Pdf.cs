using System.Collections.Generic;
using System.Linq;
using OutputManager;

namespace REB.Pdf
{
    /// <summary>
    /// The report data of one REB calculation, as the window serialises it for PdfEngine.exe
    /// (report type "reb"): the project, what Evaluation and StartCalc worked out (the values
    /// Printer prints), the result lines the window shows, the words of the report and pdfInfo.
    /// The images beside it (logo.jpeg, REBstruct.jpg) are written by the window.
    /// </summary>
    public class Pdf
    {
        public PdfInfo pdfInfo;
        public PdfTranslations pdfWords;
        public REB.Project.Base projectData;
        public REB.Calculate.EvaluationData evaluationData;
        /// <summary>
        /// The result lines of the calculation, in the order of the window's result box.
        /// </summary>
        public List<string> results;
        /// <summary>
        /// The warnings and errors of the calculation.
        /// </summary>
        public List<string> warnings;

        /// <summary>
        /// Takes the calculation that has just run, with the messages it left in OutputManager.
        /// </summary>
        public Pdf(REB.Calculate.Calculate calculate, bool isDebug)
        {
            pdfInfo = new PdfInfo();
            pdfWords = new PdfTranslations();
            projectData = calculate.projectData;
            evaluationData = calculate.evaluationData;
            results = OutputManager.OutputManager.GetAllOfLevel(Level.Data, true).Select(x => x.GetMessage()).ToList();
            warnings = OutputManager.OutputManager.GetAll(false).Where(x => x.level == Level.Warning || x.level == Level.Error).Select(x => x.GetMessage()).ToList();
        }

        /// <summary>
        /// The report's words in the selected language.
        /// </summary>
        public void SetTranslationInPdf()
        {
            pdfWords.ProjectData = Helper.Helper.getWords("0006");
            pdfWords.ProjectName = Helper.Helper.getWords("0037");
            pdfWords.ReferenceCode = Helper.Helper.getWords("0038");
            pdfWords.DesignOffice = Helper.Helper.getWords("0039");
            pdfWords.PersonInCharge = Helper.Helper.getWords("0040");
            pdfWords.ConstructionOffice = Helper.Helper.getWords("0041");
            pdfWords.Note = Helper.Helper.getWords("0601");
            pdfWords.Product = Helper.Helper.getWords("922");
            pdfWords.DrillingMethod = Helper.Helper.getWords("0954");
            pdfWords.DrillingAid = Helper.Helper.getWords("955");
            pdfWords.ApplicationCase = Helper.Helper.getWords("915");
            // In the order of ApplicationType.
            pdfWords.ApplicationTypes = new List<string>
            {
                Helper.Helper.getWords("917"), Helper.Helper.getWords("919"), Helper.Helper.getWords("920"),
                Helper.Helper.getWords("921"), Helper.Helper.getWords("918")
            };
            pdfWords.DesignMethod = Helper.Helper.getWords("0923");
            // In the order of DesignMethod, as the window's combo lists them.
            pdfWords.DesignMethods = new List<string> { Helper.Helper.getWords("0924"), Helper.Helper.getWords("925") };
            pdfWords.ExistingStructure = Helper.Helper.getWords("0927");
            pdfWords.NewStructure = Helper.Helper.getWords("0928");
            pdfWords.Dimensions = Helper.Helper.getWords("929");
            pdfWords.Length = Helper.Helper.getWords("930");
            pdfWords.Width = Helper.Helper.getWords("0704");
            pdfWords.Thickness = Helper.Helper.getWords("0590");
            pdfWords.SupportWidth = Helper.Helper.getWords("931");
            pdfWords.SupportHeight = Helper.Helper.getWords("932");
            pdfWords.ConcreteClass = Helper.Helper.getWords("0764");
            pdfWords.CoverToFrontFace = Helper.Helper.getWords("934");
            pdfWords.RebarType = Helper.Helper.getWords("935");
            pdfWords.UpperLayer = Helper.Helper.getWords("937");
            pdfWords.BottomLayer = Helper.Helper.getWords("938");
            pdfWords.Longitudinal = Helper.Helper.getWords("939");
            pdfWords.Transverse = Helper.Helper.getWords("940");
            pdfWords.Diameter = Helper.Helper.getWords("0108");
            pdfWords.NumberOfBars = Helper.Helper.getWords("948");
            pdfWords.Spacing = Helper.Helper.getWords("0105");
            pdfWords.SideCover = Helper.Helper.getWords("949");
            pdfWords.TopCover = Helper.Helper.getWords("950");
            pdfWords.BondCondition = Helper.Helper.getWords("0941");
            pdfWords.BondConditions = new List<string> { Helper.Helper.getWords("942"), Helper.Helper.getWords("943") };
            pdfWords.YMovement = Helper.Helper.getWords("952");
            pdfWords.ZMovement = Helper.Helper.getWords("953");
            pdfWords.InstallationLength = Helper.Helper.getWords("960");
            pdfWords.ShearReinforcement = Helper.Helper.getWords("956");
            pdfWords.StrutAngle = Helper.Helper.getWords("957");
            pdfWords.Loads = Helper.Helper.getWords("0122");
            pdfWords.NormalForce = Helper.Helper.getWords("961");
            pdfWords.Moment = Helper.Helper.getWords("962");
            pdfWords.ShearForce = Helper.Helper.getWords("0635");
            pdfWords.TransversePressure = Helper.Helper.getWords("963");
            pdfWords.Verifications = Helper.Helper.getWords("974");
            pdfWords.UpperResults = Helper.Helper.getWords("982");
            pdfWords.BottomResults = Helper.Helper.getWords("983");
        }
    }
}
