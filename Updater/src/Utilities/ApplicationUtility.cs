/*
 * Helpers that run work and message boxes synchronously on the WPF Application's dispatcher
 * thread, so callers on any thread block until the action has run. Application.Current must exist.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Updater.Utilities
{
    public static class ApplicationUtility
    {
        public static void ExecuteBackgroundAction(Action action)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                action.Invoke();
            }));
        }

        public static void ExecuteNormalAction(Action action)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, action);
        }

        public static void ShowMessageBox(string messageBoxText, string caption)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                MessageBox.Show(messageBoxText, caption);
            }));
        }

        public static bool ShowYesNoMessageBox(string messageBoxText, string caption)
        {
            var result = MessageBoxResult.No;

            // result starts as No, and Invoke waits for the box to close, so the value read below
            // is the user's answer; only Yes returns true.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                result = MessageBox.Show(messageBoxText, caption, MessageBoxButton.YesNo);
            }));

            return result == MessageBoxResult.Yes;
        }
    }
}
