using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;

namespace Norvetor.ModelCreator.Core.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        ///     The name of a points file without its folder and extension.
        /// </summary>
        public static string GetPointFileName(this string path) =>
            string.IsNullOrWhiteSpace(path) ? string.Empty : Path.GetFileNameWithoutExtension(path);
    }

    public static class SynchronizationContextExtensions
    {
        /// <summary>
        ///     Runs the action on the context it was created on (the UI thread), or here when there is none.
        /// </summary>
        public static void Run(this SynchronizationContext context, Action action)
        {
            if (context == null || context == SynchronizationContext.Current)
            {
                action();
                return;
            }

            context.Send(_ => action(), null);
        }
    }

    /// <summary>
    ///     Keeps a window on the screen: one that opens outside the work area is moved back to its centre.
    /// </summary>
    public static class AeroSnapHelper
    {
        public static void Attach(Window window)
        {
            window.Loaded += (s, e) =>
            {
                if (window.Left < SystemParameters.VirtualScreenLeft || window.Top < SystemParameters.VirtualScreenTop
                    || window.Left + window.ActualWidth > SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth
                    || window.Top + window.ActualHeight > SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
                {
                    window.Left = (SystemParameters.WorkArea.Width - window.ActualWidth) / 2;
                    window.Top = (SystemParameters.WorkArea.Height - window.ActualHeight) / 2;
                }
            };
        }
    }

    public sealed class NINAProcessStarter
    {
        /// <summary>
        ///     Throws when N.I.N.A. is not running, as its camera list comes from the running program.
        /// </summary>
        public void CheckIsRunning()
        {
            if (Process.GetProcessesByName("NINA").Length == 0)
            {
                throw new InvalidOperationException("N.I.N.A. is not running. Start it first to choose its camera.");
            }
        }
    }
}
