/*
 * Holds report metadata. The constructor stores only the debug flag, starts the version, company,
 * type and file name strings empty, and points both paths at ACPunpackDirectory.
 */
using TORNEVAN.Project;

namespace TORNEVAN.Pdf
{
    public class PdfInfo
    {
        public PdfInfo() { }
        public PdfInfo(Base project, bool isDebug)
        {
            programVersion = "";
            datafileVersion = "";
            companyName = "";
            debug = isDebug;
            reportType = "";
            fileName = "";
            // The trailing backslash lets a file name be appended directly to the path.
            reportPath = Helper.Helper.ACPunpackDirectory + @"\";
            resourcesPath = Helper.Helper.ACPunpackDirectory + @"\";
        }

        public string programVersion;
        public string datafileVersion;
        public string companyName;
        public string reportType;
        public string fileName;
        public string reportPath;
        public string resourcesPath;
        public bool debug;
    }
}
