using System.IO;

namespace REB.Pdf
{
    /// <summary>
    /// Report settings. Every text field starts as an empty string, so none is null.
    /// </summary>
    public class PdfInfo
    {
        public PdfInfo()
        {
            programVersion = "";
            datafileVersion = "";
            companyName = "";
            reportType = "";
            fileName = "";
            // The folder of the images and of the PDF; it ends with a separator, so a file name
            // can be appended directly.
            resourcesPath = Helper.Helper.REBunpackDirectory + Path.DirectorySeparatorChar;
        }

        public string programVersion;
        public string datafileVersion;
        public string companyName;
        public string reportType;
        public string fileName;
        public string resourcesPath;
    }
}
