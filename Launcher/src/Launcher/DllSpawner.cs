/*
 * Shows a module's main UI by accepting either a Windows Forms Form or a WPF Window and calling
 * the matching Show.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace Launcher
{
	public static class DllSpawner
	{
        private static readonly string ArgumentExceptionMessage = "Argument must be of type Form or Window";

        public static void Spawn<T>(T dll)
		{
			var form = dll as Form;
			if (form != null)
			{
				SpawnForm(form);
				return;
			}

		    var window = dll as Window;
		    if (window != null)
		    {
		        SpawnWindow(window);
		        return;
            }

            // Any other type, including null, reaches here and throws ArgumentException naming the
            // dll parameter.
            throw new ArgumentException(ArgumentExceptionMessage, nameof(dll));
		}

		private static void SpawnForm<T>(T dll) where T : Form
		{
			dll.Show();
		}

		private static void SpawnWindow<T>(T dll) where T : Window
		{
			dll.Show();
		}
	}
}
