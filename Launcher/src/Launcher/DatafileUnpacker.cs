using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Launcher
{
    /// <summary>
    /// A module's data ships as &lt;datafile name&gt;-&lt;version&gt;.zip (see Constants.ModulesDatafiles); the
    /// start unpacks it into the module's unpack directory, replacing the files there.
    /// </summary>
    internal static class DatafileUnpacker
    {
        /// <summary>
        /// Unpacks the datafile's zip in folder into unpackDirectory and returns its version, e.g.
        /// "1-0-0" for rebdatafile-1-0-0.zip; null when folder holds no zip of that datafile.
        /// </summary>
        public static string Unpack(string folder, string datafileName, string unpackDirectory)
        {
            string zipFile = Directory.GetFiles(folder, datafileName + "-*.zip").FirstOrDefault();
            if (zipFile == null)
                return null;

            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries.Where(e => e.Name != ""))
                {
                    string file = Path.Combine(unpackDirectory, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    entry.ExtractToFile(file, true);
                }
            }

            return Path.GetFileNameWithoutExtension(zipFile).Substring(datafileName.Length + 1);
        }
    }
}
