/*
 * Captures images in one of two ways: through an ASCOM camera driver, whose pixels this code saves
 * as a FITS file itself, or by sending HTTP requests to an imaging program's web interface, which
 * receives the exposure and target path as query parameters. Both implementations sit behind
 * ICamera, so a caller picks one when creating it and then calls Connect, TakeImage and Disconnect
 * on it.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using ASCOM.DriverAccess;

namespace Norvetor.ModelCreator.Core.Equipment
{
    public interface ICamera
    {
        void Connect();

        void Disconnect();

        /// <summary>
        ///     Takes an image and stores it as a FITS file at the path.
        /// </summary>
        void TakeImage(double exposure, string path);
    }

    /// <summary>
    ///     An ASCOM camera driver.
    /// </summary>
    public sealed class AscomCamera(string driverId) : ICamera
    {
        private readonly Camera camera = new(driverId);

        public void Connect() => camera.Connected = true;

        public void Disconnect() => camera.Connected = false;

        /// <summary>
        /// Blocks the calling thread for the whole exposure, polling the driver every 100 ms until
        /// it reports the image ready. The light-frame flag is passed as true. The cast requires
        /// the driver's ImageArray to be a two-dimensional int array.
        /// </summary>
        public void TakeImage(double exposure, string path)
        {
            camera.StartExposure(exposure, true);
            while (!camera.ImageReady)
            {
                Thread.Sleep(100);
            }

            WriteFits(path, (int[,])camera.ImageArray);
        }

        /// <summary>
        ///     Writes the image as a 32-bit integer FITS file.
        /// </summary>
        private static void WriteFits(string path, int[,] image)
        {
            // Dimension 0 is taken as the width and dimension 1 as the height, so the pixel at
            // column x and row y is image[x, y].
            int width = image.GetLength(0), height = image.GetLength(1);
            var header = new StringBuilder();
            foreach (var card in new[] { "SIMPLE  =                    T", "BITPIX  =                   32", "NAXIS   =                    2",
                         $"NAXIS1  = {width,20}", $"NAXIS2  = {height,20}", "END" })
            {
                // Each FITS header card is exactly 80 ASCII characters. The six cards fill 480
                // characters, and the whole header is padded with spaces to one 2880-byte block.
                header.Append(card.PadRight(80));
            }

            using var stream = File.Create(path);
            stream.Write(Encoding.ASCII.GetBytes(header.ToString().PadRight(2880)));
            // The data section is rounded up to whole 2880-byte FITS blocks with zero padding. A
            // 100 by 100 image needs 40000 bytes, (40000 + 2879) / 2880 = 14, so 40320 bytes are
            // written.
            var data = new byte[(width * height * 4 + 2879) / 2880 * 2880];
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    // Pixels are written row by row with x varying fastest, as big-endian 32-bit
                    // integers, matching BITPIX 32.
                    System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(data.AsSpan((y * width + x) * 4), image[x, y]);
                }
            }

            stream.Write(data);
        }
    }

    /// <summary>
    ///     A camera driven through an imaging program's web interface (SGP or N.I.N.A.) at the address the setting names.
    /// </summary>
    public sealed class HostProgramCamera(string address, string cameraModel) : ICamera
    {
        /// <summary>
        /// One HttpClient is shared by every instance.
        /// </summary>
        private static readonly HttpClient Client = new();

        public void Connect() => Get($"camera/connect?model={Uri.EscapeDataString(cameraModel ?? string.Empty)}");

        public void Disconnect() => Get("camera/disconnect");

        /// <summary>
        /// The exposure is formatted with the invariant culture so it always has a decimal point,
        /// for example 2.5 rather than 2,5, and the path is URL-escaped.
        /// </summary>
        public void TakeImage(double exposure, string path) =>
            Get($"camera/capture?exposure={exposure.ToString(System.Globalization.CultureInfo.InvariantCulture)}&path={Uri.EscapeDataString(path)}");

        /// <summary>
        /// Sends a GET synchronously, blocking until the response arrives. A trailing slash on the
        /// address is trimmed so exactly one slash separates it from the request. Any non-success
        /// status becomes an InvalidOperationException carrying the numeric status code.
        /// </summary>
        private void Get(string request)
        {
            using var response = Client.GetAsync($"{address.TrimEnd('/')}/{request}").GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException($"{address} answered {(int)response.StatusCode} to {request}");
            }
        }
    }
}
