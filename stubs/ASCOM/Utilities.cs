// Stand-in for the ASCOM Platform (not served here): the profile store of registered drivers and the
// device chooser. The store knows the stand-in drivers of this folder; the chooser answers with the
// current choice, or the first driver of its type when there is none.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ASCOM.Utilities
{
    public class Profile : IDisposable
    {
        internal static readonly Dictionary<string, (string Type, string Name)> Drivers = new(StringComparer.OrdinalIgnoreCase)
        {
            ["ASCOM.Simulator.Telescope"] = ("Telescope", "10micron GM1000HPS stand-in"),
            ["ASCOM.Simulator.Camera"] = ("Camera", "Camera stand-in"),
            ["ASCOM.Simulator.Dome"] = ("Dome", "Dome stand-in"),
            ["ASCOM.Simulator.ObservingConditions"] = ("ObservingConditions", "Observing conditions stand-in")
        };

        public string DeviceType { get; set; }

        public bool IsRegistered(string driverId) =>
            Drivers.TryGetValue(driverId, out var driver) && driver.Type.Equals(DeviceType, StringComparison.OrdinalIgnoreCase);

        public string GetValue(string driverId, string name) => IsRegistered(driverId) ? Drivers[driverId].Name : string.Empty;

        public void Dispose()
        {
        }
    }

    public class Chooser : IDisposable
    {
        public string DeviceType { get; set; }

        public string Choose(string current) =>
            new Profile { DeviceType = DeviceType }.IsRegistered(current ?? string.Empty)
                ? current
                : Profile.Drivers.FirstOrDefault(d => d.Value.Type.Equals(DeviceType, StringComparison.OrdinalIgnoreCase)).Key;

        public void Dispose()
        {
        }
    }
}
