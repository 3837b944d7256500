// Stand-in for the outside programs the model creator starts: the plate solvers (PlateSolve2, PinPoint,
// All Sky and its index wizard) and the 10Micron virtual keypad and updater utilities. One program plays
// each of them under that program's file name, placed where the real one is installed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

var role = Path.GetFileNameWithoutExtension(Environment.ProcessPath);
switch (role)
{
    case "PlateSolve2":
    case "PinPoint":
    case "AllSkyPlateSolver":
        Solve(args[0].Split(','));
        break;
    case "UpdaterQCI":
        // Reports the files it was handed, as the mount's updater would upload them.
        File.WriteAllLines(Path.Combine(AppContext.BaseDirectory, "UpdaterQCI.report"),
            args.Where(File.Exists).Select(f => $"{Path.GetFileName(f)}: {File.ReadAllText(f).Trim()}"));
        break;
    default:
        Console.WriteLine($"{role} {string.Join(" ", args)}");
        break;
}

// Arguments: expected azimuth, elevation, regions, catalog, image path, wait. The field is solved from its
// brightest star: its distance from the image centre, at 10 arcseconds a pixel, is the pointing error.
// An image without a star is not solved.
static void Solve(string[] values)
{
    var image = values[4];
    var data = File.ReadAllBytes(image);
    var cards = Enumerable.Range(0, data.Length / 80).Select(i => System.Text.Encoding.ASCII.GetString(data, i * 80, 80)).TakeWhile(c => !c.StartsWith("END")).ToList();
    int Axis(string name) => int.Parse(cards.First(c => c.StartsWith(name)).Substring(10).Trim());
    int width = Axis("NAXIS1"), height = Axis("NAXIS2"), start = ((cards.Count * 80) / 2880 + 1) * 2880;
    var pixels = Enumerable.Range(0, width * height).Select(i => System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(start + i * 4))).ToArray();
    var brightest = Array.IndexOf(pixels, pixels.Max());
    double az = double.Parse(values[0], CultureInfo.InvariantCulture), el = double.Parse(values[1], CultureInfo.InvariantCulture);
    var solvedEl = el + (brightest / width - height / 2.0) * 10 / 3600;
    var solvedAz = az + (brightest % width - width / 2.0) * 10 / 3600 / Math.Cos(el * Math.PI / 180);
    File.WriteAllText(Path.ChangeExtension(image, ".apm"),
        pixels.Max() > 0 ? string.Format(CultureInfo.InvariantCulture, "{0},{1},1", solvedAz, solvedEl) : "0,0,-1");
}
