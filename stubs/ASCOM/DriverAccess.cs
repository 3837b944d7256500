// Stand-in for the ASCOM Platform's driver access classes (not served here). Each device is a plain
// stand-in that does what it is told and reports it back; a driver id that the profile store does
// not know fails to connect, as a missing driver does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ASCOM.Utilities;

namespace ASCOM
{
    public class DriverException(string message) : Exception(message);
}

namespace ASCOM.DriverAccess
{
    public abstract class AscomDriver(string driverId) : IDisposable
    {
        private bool connected;

        public bool Connected
        {
            get => connected;
            set
            {
                if (value && !Profile.Drivers.ContainsKey(driverId ?? string.Empty))
                {
                    throw new DriverException($"The driver {driverId} is not installed");
                }

                connected = value;
            }
        }

        public string Description => Profile.Drivers.TryGetValue(driverId ?? string.Empty, out var d) ? d.Name : driverId;

        public void Dispose() => connected = false;
    }

    /// <summary>
    ///     A mount that slews where it is told and keeps the alignment model it is given; as with a real driver,
    ///     all its clients share the driver's one mount.
    /// </summary>
    public class Telescope(string driverId) : AscomDriver(driverId)
    {
        private static readonly Dictionary<string, List<double[]>> SavedModels = new();
        private static readonly Dictionary<string, Mount> Mounts = new(StringComparer.OrdinalIgnoreCase);
        private readonly Mount mount = GetMount(driverId ?? string.Empty);

        public double Azimuth => mount.Azimuth;

        public double Altitude => mount.Altitude;

        public void SlewToAltAz(double azimuth, double altitude)
        {
            mount.Azimuth = azimuth;
            mount.Altitude = altitude;
        }

        /// <summary>
        ///     The mount's command protocol for its alignment model: :newalig#, :newalptAZ,ALT,SOLVEDAZ,SOLVEDALT#,
        ///     :endalig#, :delalig#, :getalst#, :getaliN#, :modelsv0NAME# and :GVP# (the product name).
        /// </summary>
        public string CommandString(string command, bool raw)
        {
            var body = command.Trim(':', '#');
            if (body == "GVP") return Description + "#";
            var alignment = mount.Alignment;
            if (body == "newalig") { mount.Pending = new List<double[]>(); return "V#"; }
            if (body == "delalig") { alignment.Clear(); return "1#"; }
            if (body == "getalst") return alignment.Count + "#";
            if (body == "endalig")
            {
                alignment.Clear();
                alignment.AddRange(mount.Pending ?? new List<double[]>());
                return "V#";
            }

            if (body.StartsWith("newalpt"))
            {
                mount.Pending.Add(body[7..].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray());
                return mount.Pending.Count + "#";
            }

            if (body.StartsWith("getali"))
            {
                var p = alignment[int.Parse(body[6..]) - 1];
                var dAz = (p[2] - p[0]) * Math.Cos(p[1] * Math.PI / 180) * 3600;
                var dAlt = (p[3] - p[1]) * 3600;
                var angle = (Math.Atan2(dAz, dAlt) * 180 / Math.PI + 360) % 360;
                return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2:0.0},{3:0.0}#", p[0], p[1], Math.Sqrt(dAz * dAz + dAlt * dAlt), angle);
            }

            if (body.StartsWith("modelsv0"))
            {
                SavedModels[body[8..]] = new List<double[]>(alignment);
                return "1#";
            }

            throw new DriverException($"Unknown command {command}");
        }

        private static Mount GetMount(string driverId)
        {
            lock (Mounts)
            {
                return Mounts.TryGetValue(driverId, out var mount) ? mount : Mounts[driverId] = new Mount();
            }
        }

        private sealed class Mount
        {
            public readonly List<double[]> Alignment = new();
            public double Altitude = 45;
            public double Azimuth = 180;
            public List<double[]> Pending;
        }
    }

    /// <summary>
    ///     A camera whose exposures are ready at once: a star field as bright as the exposure is long, blank for a dark or zero-length one.
    /// </summary>
    public class Camera(string driverId) : AscomDriver(driverId)
    {
        public int CameraXSize => 64;

        public int CameraYSize => 48;

        public bool ImageReady { get; private set; }

        public object ImageArray { get; private set; }

        public void StartExposure(double duration, bool light)
        {
            var image = new int[CameraXSize, CameraYSize];
            var random = new Random();
            for (var star = 0; star < 20; star++)
            {
                image[random.Next(CameraXSize), random.Next(CameraYSize)] = light ? (int)(1000 * duration) : 0;
            }

            ImageArray = image;
            ImageReady = true;
        }
    }

    public class Dome(string driverId) : AscomDriver(driverId)
    {
        public double Azimuth { get; private set; }

        public void SlewToAzimuth(double azimuth) => Azimuth = azimuth;
    }

    public class ObservingConditions(string driverId) : AscomDriver(driverId)
    {
        public double Temperature => 10;

        public double Pressure => 1013;

        public double Humidity => 60;
    }
}
