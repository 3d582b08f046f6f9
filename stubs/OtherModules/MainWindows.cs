// Stand-ins for the main windows of MUF, ETICS and MI: those modules are other programs, not in this
// repository. They only let the launcher compile; the launcher finds no MUF.dll, ETICS.dll or MI.dll
// and reports those modules as not found.
using System.Windows.Forms;
using CommonData;

namespace MUF
{
    public class MainWindow : Form
    {
        public MainWindow(string unpackDirectory, ProgramData programData, bool automaticStart)
        {
        }
    }
}

namespace ETICS
{
    public class MainWindow : Form
    {
        public MainWindow(string unpackDirectory, ProgramData programData, bool automaticStart)
        {
        }
    }
}

namespace MI
{
    public class MainWindow : Form
    {
        public MainWindow(string unpackDirectory, ProgramData programData, bool automaticStart)
        {
        }
    }
}
