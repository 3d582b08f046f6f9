using System.Drawing;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using Helper;
using Newtonsoft.Json;
using OutputManager;
using REB.Calculate;
using REB.Data;
using REB.Graphics3D;
using REB.Project;
using Settings;
using Application = System.Windows.Application;
using Cursors = System.Windows.Input.Cursors;
using Point = System.Drawing.Point;

namespace REB
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
    }
}
