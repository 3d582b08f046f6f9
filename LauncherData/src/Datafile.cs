/*
 * Holds an ID, a name and a file path; Load has an empty body and changes nothing.
 */
using System.Windows;

namespace Launcher.Data
{
    public class Datafile
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Filepath { get; set; }

        public void Load()
        {
        }
    }
}
