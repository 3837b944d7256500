/*
 * Connects, tracks and disconnects the mount, camera, dome and observing-conditions device of the
 * active profile, and keeps the dome slot following the mount. The controller builds each device
 * from the profile's ids when asked to connect. It raises an EquipmentConnectedDisconnectedEvent
 * whose text is the kind's name plus Connected or Disconnected. It listens for MountPositionEvent
 * and turns each mount azimuth and elevation into a dome azimuth through DomeGeometry before
 * slewing the dome.
 */
using System;
using ASCOM.DriverAccess;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Extensions;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Settings;

namespace Norvetor.ModelCreator.Core.Equipment
{
    public enum EquipmentKind
    {
        Mount,
        Camera,
        Dome,
        ObsCond
    }

    /// <summary>
    ///     The dome slot azimuth for a mount position, with the dome geometry settings when they are on.
    /// </summary>
    public static class DomeGeometry
    {
        /// <summary>
        /// Finds where the telescope's line of sight leaves a dome sphere. The mount point p is
        /// offset from the dome centre by the north, east and vertical settings plus a GEM offset
        /// that turns with azimuth. It is moved along the pointing unit vector d by the positive
        /// root t of abs(p + t d) = r, and the azimuth of that exit point is returned in 0 to 360
        /// degrees. With every offset zero, p is the centre, t equals the radius and the result
        /// equals az. The offsets must place the point inside the sphere for the root to be real.
        /// </summary>
        public static double GetDomeAzimuth(double az, double el)
        {
            if (!AppSettings.DoDomeGeometryCalculations)
            {
                return az;
            }

            double radius = AppSettings.DomeDiameter / 2, gem = AppSettings.GemOffset;
            // The GEM offset lies at right angles to the pointing azimuth: at az 0 it adds its
            // full length to east, and at az 90 it subtracts it from north.
            double north = AppSettings.NorthOffset - gem * Math.Sin(az.ToRadians());
            double east = AppSettings.EastOffset + gem * Math.Cos(az.ToRadians());
            double up = AppSettings.VerticalOffset;
            double dn = Math.Cos(el.ToRadians()) * Math.Cos(az.ToRadians()), de = Math.Cos(el.ToRadians()) * Math.Sin(az.ToRadians()), du = Math.Sin(el.ToRadians());
            var along = north * dn + east * de + up * du;
            var t = -along + Math.Sqrt(along * along - (north * north + east * east + up * up) + radius * radius);
            // Adding 360 before the remainder turns the -180 to 180 range of Atan2 into 0 to 360.
            return (Math.Atan2(east + t * de, north + t * dn).ToDegrees() + 360) % 360;
        }
    }

    /// <summary>
    ///     Connects and disconnects the active profile's equipment and tells the program.
    /// </summary>
    public sealed class EquipmentController
    {
        private readonly IEventRegistry eventRegistry;
        private readonly ILogger logger;
        private readonly IMount mount;
        private readonly IProfileManager profileManager;
        /// <summary>
        /// Null while no dome is connected, which is how IsConnected and FollowMount tell.
        /// </summary>
        private Dome dome;

        public EquipmentController(IEventRegistry eventRegistry, IProfileManager profileManager, IMount mount, ILogger logger)
        {
            this.eventRegistry = eventRegistry;
            this.profileManager = profileManager;
            this.mount = mount;
            this.logger = logger;
            // From construction on, every MountPositionEvent drives FollowMount.
            eventRegistry.RegisterEventConsumer<MountPositionEvent>(FollowMount);
        }

        public ICamera Camera { get; private set; }

        public ObservingConditions ObservingConditions { get; private set; }

        /// <summary>
        /// Only the mount is asked. The other kinds count as connected whenever their object is
        /// set, and Connect sets it only after the device connected without an exception.
        /// </summary>
        public bool IsConnected(EquipmentKind kind) => kind switch
        {
            EquipmentKind.Mount => mount.IsConnected,
            EquipmentKind.Camera => Camera != null,
            EquipmentKind.Dome => dome != null,
            _ => ObservingConditions != null
        };

        /// <summary>
        /// Returns false and logs the exception message when anything fails, leaving the earlier
        /// device object in place. The mount case returns before the event, so this method raises
        /// the connected event only for the camera, dome and observing conditions. For those, kind
        /// + "Connected" yields strings such as CameraConnected.
        /// </summary>
        public bool Connect(EquipmentKind kind)
        {
            var profile = profileManager.ActiveProfile;
            try
            {
                switch (kind)
                {
                    case EquipmentKind.Mount:
                        mount.Connect(profile.MountId);
                        return true;
                    case EquipmentKind.Camera:
                        var camera = CreateCamera(profile);
                        camera.Connect();
                        // Assigned only after Connect succeeded, so IsConnected never reports a
                        // camera whose connection threw.
                        Camera = camera;
                        break;
                    case EquipmentKind.Dome:
                        dome = new Dome(profile.DomeId) { Connected = true };
                        break;
                    default:
                        ObservingConditions = new ObservingConditions(profile.ObsCondId) { Connected = true };
                        break;
                }

                eventRegistry.CreateEvent(new EquipmentConnectedDisconnectedEvent(kind + "Connected"));
                return true;
            }
            catch (Exception e)
            {
                logger.LogError($"Could not connect the {kind}: {e.Message}", LogCategory.Equipment);
                return false;
            }
        }

        /// <summary>
        /// Clears each device reference even when its disconnect fails. It raises the disconnected
        /// event for every kind but the mount, whether or not a device was connected.
        /// </summary>
        public void Disconnect(EquipmentKind kind)
        {
            switch (kind)
            {
                case EquipmentKind.Mount:
                    mount.Disconnect();
                    return;
                case EquipmentKind.Camera:
                    try
                    {
                        Camera?.Disconnect();
                    }
                    catch (Exception e)
                    {
                        logger.LogError($"Could not disconnect the {kind}: {e.Message}", LogCategory.Equipment);
                    }

                    Camera = null;
                    break;
                case EquipmentKind.Dome:
                    dome?.Dispose();
                    dome = null;
                    break;
                default:
                    ObservingConditions?.Dispose();
                    ObservingConditions = null;
                    break;
            }

            eventRegistry.CreateEvent(new EquipmentConnectedDisconnectedEvent(kind + "Disconnected"));
        }

        /// <summary>
        /// SGP and NINA share HostProgramCamera, with the app-wide server address and the profile's
        /// model for that program. Any other camera type uses the ASCOM driver id held in
        /// AscomCameraModel.
        /// </summary>
        private static ICamera CreateCamera(IProfile profile) => profile.CameraType switch
        {
            CameraSoftwareSupported.SGP => new HostProgramCamera(AppSettings.SGPServerAddress, profile.SGPCameraModel),
            CameraSoftwareSupported.NINA => new HostProgramCamera(AppSettings.NINAServerAddress, profile.NINACameraModel),
            _ => new AscomCamera(profile.AscomCameraModel)
        };

        private void FollowMount(MountPositionEvent e)
        {
            // Copied to a local so a Disconnect that clears the field during this call cannot turn
            // the reference null between the check and the slew.
            var current = dome;
            if (current == null)
            {
                return;
            }

            current.SlewToAzimuth(DomeGeometry.GetDomeAzimuth(e.Az, e.El));
            // The event carries the azimuth the dome reports after the slew call, not the computed
            // one.
            eventRegistry.CreateEvent(new DomePositionEvent(current.Azimuth));
        }
    }
}
