// Stand-in for the outside programs the model creator works with: the plate solvers (PlateSolve2, PinPoint,
// All Sky and its index wizard), the 10Micron virtual keypad and updater utilities, the imaging programs
// SGP and N.I.N.A. (their camera web interface), and the update and data servers. One program plays each
// of them under that program's file name, placed where the real one is installed; "HostPrograms serve
// PREFIX FOLDER" serves a folder's files over HTTP on this machine, as the update and data servers do.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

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
    case "Sequence Generator":
    case "NINA":
        Serve(args[0], request => Camera(request));
        break;
    case "HostPrograms" when args.Length == 3 && args[0] == "serve":
        Serve(args[1], request => File.ReadAllBytes(Path.Combine(args[2], request.Url.AbsolutePath.Split('/').Last())));
        break;
    default:
        Console.WriteLine($"{role} {string.Join(" ", args)}");
        break;
}

// Answers each request with what the handler makes of it, or 404 when it fails, until the process ends.
static void Serve(string prefix, Func<HttpListenerRequest, byte[]> handle)
{
    using var listener = new HttpListener { Prefixes = { prefix } };
    listener.Start();
    Console.WriteLine($"Serving {prefix}");
    while (true)
    {
        var context = listener.GetContext();
        try
        {
            context.Response.OutputStream.Write(handle(context.Request));
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or InvalidOperationException)
        {
            context.Response.StatusCode = 404;
        }

        context.Response.Close();
    }
}

// The imaging program's camera: it lists its one camera, connects it and saves a star field where it is told.
static byte[] Camera(HttpListenerRequest request)
{
    var action = request.Url.AbsolutePath.Split('/').Last();
    if (action == "capture")
    {
        var exposure = double.Parse(request.QueryString["exposure"], CultureInfo.InvariantCulture);
        var header = string.Concat(new[] { "SIMPLE  =                    T", "BITPIX  =                   32", "NAXIS   =                    2",
            "NAXIS1  =                   32", "NAXIS2  =                   32", "END" }.Select(c => c.PadRight(80))).PadRight(2880);
        var data = new byte[2880 * 2];
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(data.AsSpan(Random.Shared.Next(32 * 32) * 4), (int)(1000 * exposure));
        File.WriteAllBytes(request.QueryString["path"], System.Text.Encoding.ASCII.GetBytes(header).Concat(data).ToArray());
    }

    return System.Text.Encoding.UTF8.GetBytes(action == "list" ? "Camera stand-in\n" : "OK");
}

// Arguments: expected azimuth, elevation, regions, catalog, image path, wait, focal length (mm). The field is solved
// from its brightest star: its distance from the image centre, at the scale of 5 µm pixels at that focal length, is
// the pointing error. An image without a star, or without a focal length, is not solved.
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
    var focalLength = double.Parse(values[6], CultureInfo.InvariantCulture);
    var scale = 206265 * 0.005 / focalLength;
    var solvedEl = el + (brightest / width - height / 2.0) * scale / 3600;
    var solvedAz = az + (brightest % width - width / 2.0) * scale / 3600 / Math.Cos(el * Math.PI / 180);
    File.WriteAllText(Path.ChangeExtension(image, ".apm"),
        pixels.Max() > 0 && focalLength > 0 ? string.Format(CultureInfo.InvariantCulture, "{0},{1},1", solvedAz, solvedEl) : "0,0,-1");
}
