/*
 * Runs an action on a WinForms control's UI thread, marshalling with Invoke when called from
 * another thread. It silently skips controls that are already disposed or that get disposed during
 * the call.
 */
using System;
using System.Windows.Forms;

namespace Updater.Extensions
{
    public static class ControlExtensions
    {
        public static void InvokeAndExecuteAction(this Control control, MethodInvoker action)
        {
            try
            {
                if (control.IsDisposed) return;

                if (control.InvokeRequired) control.Invoke(action);
                else action.Invoke();
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
