using System.Windows;

namespace Norvetor.ModelCreator.Utilities
{
    internal static class WindowExtensions
    {
        /// <summary>
        /// Automatically centers the <see cref="Window"/> if its top or left is negative.
        /// </summary>
        public static void CenterIfNeeded(this Window window, double top, double left)
        {
            if (top < 0 || left < 0)
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }
    }
}
