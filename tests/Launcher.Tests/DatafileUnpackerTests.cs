/*
 * Tests DatafileUnpacker.Unpack with zips built at run time in a temporary folder unique to each
 * instance. Zip writes one text file, archives it under the given name, and removes its scratch
 * source folder again. Dispose deletes the whole temporary folder. The tests expect only the zip
 * named after the requested datafile to be extracted and its version suffix returned, and nothing
 * to be created when no such zip exists.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace Launcher.Tests
{
    public class DatafileUnpackerTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps tests that run in parallel from sharing files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "Launcher.Tests." + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private void Zip(string zipName, string fileName, string text)
        {
            string source = Path.Combine(folder, "source");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, fileName), text);
            ZipFile.CreateFromDirectory(source, Path.Combine(folder, zipName));
            // Removing the source folder lets the next Zip call start empty, so each archive holds
            // exactly one file.
            Directory.Delete(source, true);
        }

        [Fact]
        public void Unpack_replaces_the_files_with_those_of_the_datafile_zip_and_returns_its_version()
        {
            Zip("rebdatafile-1-2-3.zip", "rebardatafile.sqlite", "new");
            Zip("datafile-1-0-7.zip", "datafile.sqlite", "anchors");
            string unpackDirectory = Path.Combine(folder, "REB") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(unpackDirectory);
            File.WriteAllText(unpackDirectory + "rebardatafile.sqlite", "old");

            // From "rebdatafile-1-2-3.zip" the expected result is "1-2-3", the text between the
            // name's hyphen and the extension; the extracted file must overwrite the existing
            // "old" one.
            Assert.Equal("1-2-3", DatafileUnpacker.Unpack(folder, "rebdatafile", unpackDirectory));

            Assert.Equal("new", File.ReadAllText(unpackDirectory + "rebardatafile.sqlite"));
            Assert.False(File.Exists(unpackDirectory + "datafile.sqlite"));
        }

        [Fact]
        public void Unpack_takes_only_the_zip_named_by_the_datafile_and_none_when_it_is_missing()
        {
            Zip("rebdatafile-1-0-0.zip", "rebardatafile.sqlite", "rebar");
            string unpackDirectory = Path.Combine(folder, "ACP") + Path.DirectorySeparatorChar;

            // "datafile" must not match "rebdatafile-1-0-0.zip": with no matching zip the result
            // is null and the unpack folder is never created.
            Assert.Null(DatafileUnpacker.Unpack(folder, "datafile", unpackDirectory));

            Assert.False(Directory.Exists(unpackDirectory));
        }
    }
}
