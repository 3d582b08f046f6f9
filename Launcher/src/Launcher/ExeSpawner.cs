/*
 * Launches the file at a given path as a separate process.
 */
using System.Diagnostics;

namespace Launcher
{
    public static class ExeSpawner
    {
        /**
         * Spawn give file
         */
        public static void spawn(string filePath)
        {
            // The returned Process is discarded, so nothing waits on it.
            System.Diagnostics.Process.Start(filePath);
        }
    }
}
