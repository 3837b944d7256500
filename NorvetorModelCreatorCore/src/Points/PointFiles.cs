using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Norvetor.ModelCreator.Core.Points
{
    /// <summary>
    ///     Reads and writes point files: one point a line, its values separated by commas.
    /// </summary>
    internal static class PointFiles
    {
        public static IEnumerable<string[]> Read(string path) =>
            File.ReadAllLines(path).Where(l => !string.IsNullOrWhiteSpace(l)).Select(l => l.Split(','));

        public static void Write(string path, IEnumerable<IEnumerable<object>> points) =>
            File.WriteAllLines(path, points.Select(p => string.Join(",", p.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))));

        public static double ToDouble(string value) => double.Parse(value, CultureInfo.InvariantCulture);

        /// <summary>
        ///     Asks the user for a points file in the points folder and uses it, unless the user cancels.
        /// </summary>
        public static void Choose(FileDialog dialog, string folder, string extension, Action<string> use)
        {
            dialog.InitialDirectory = folder;
            dialog.DefaultExt = extension;
            dialog.Filter = $"Points (*{extension})|*{extension}";
            if (dialog.ShowDialog() == true)
            {
                use(dialog.FileName);
            }
        }
    }
}
