using System;
using System.Diagnostics;
using System.IO;

namespace PdfEngine.Tests
{
    /// <summary>
    /// Starts the built PdfEngine.exe the way REB's StartProcess does (the exe from the
    /// application folder, the JSON path in quotes, then the report type) and waits for it.
    /// </summary>
    static class EngineProcess
    {
        public static int Run(string jsonPath, string reportType, out string stderr)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PdfEngine.exe");
            info.Arguments = " \"" + jsonPath + "\" " + reportType;
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            info.CreateNoWindow = true;
            using (Process p = Process.Start(info))
            {
                stderr = p.StandardError.ReadToEnd();
                p.WaitForExit(60000);
                return p.ExitCode;
            }
        }
    }
}
