using System.Windows;

namespace WinLauncher
{
    public partial class App : System.Windows.Application
    {
    }
}
