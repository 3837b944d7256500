/*
 * Wraps an ASCOM Telescope driver behind IMount and reads the mount's pointing model back as plain
 * objects. Connect opens the driver, starts a one-second timer that posts position events to the
 * event registry, and posts a connected event. Disconnect stops the timer, releases the driver and
 * posts a disconnected event. Alignment, model-count and save requests go to the mount as raw
 * command strings through CommandString, and GetModelInformation turns the replies into a
 * ModelInformation. Az, El, SlewToAltAz, ClearAlignment and SetAlignment use the telescope field
 * with no check, so they need Connect to have run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using ASCOM.DriverAccess;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Extensions;
using Norvetor.ModelCreator.Core.Utilities;

namespace Norvetor.ModelCreator.Core.MountControl
{
    /// <summary>
    /// One point of the mount's model: its RMS error and the angle of that error, with the error
    /// also split into chart coordinates.
    /// </summary>
    public sealed class ModelPointInformation
    {
        public int PointNumber { get; init; }

        public double PointRMS { get; init; }

        public double ErrorAngle { get; init; }

        /// <summary>
        /// The angle is measured from the Y axis, so for an RMS of 2 at 90 degrees XPos is 2 and
        /// YPos is 0, and at 0 degrees XPos is 0 and YPos is 2.
        /// </summary>
        public double XPos => PointRMS * Math.Sin(ErrorAngle.ToRadians());

        public double YPos => PointRMS * Math.Cos(ErrorAngle.ToRadians());
    }

    /// <summary>
    ///     The pointing model as the mount reports it.
    /// </summary>
    public sealed class ModelInformation
    {
        public ModelInformation(List<ModelPointInformation> points)
        {
            // The list is wrapped in a NotifyingProperty so that a new list can be assigned to
            // Value later.
            ModelPoints = new NotifyingProperty<List<ModelPointInformation>> { Value = points };
        }

        public NotifyingProperty<List<ModelPointInformation>> ModelPoints { get; }

        /// <summary>
        /// MinBy and MaxBy return null on an empty list of this reference type rather than
        /// throwing.
        /// </summary>
        public ModelPointInformation BestPoint => ModelPoints.Value.MinBy(p => p.PointRMS);

        public ModelPointInformation WorstPoint => ModelPoints.Value.MaxBy(p => p.PointRMS);

        /// <summary>
        /// Min and Max over the coordinates throw on an empty list. GetModelInformation never
        /// builds one, because it returns null when the mount reports zero points.
        /// </summary>
        public double XPosMin => ModelPoints.Value.Min(p => p.XPos);

        public double XPosMax => ModelPoints.Value.Max(p => p.XPos);

        public double YPosMin => ModelPoints.Value.Min(p => p.YPos);

        public double YPosMax => ModelPoints.Value.Max(p => p.YPos);
    }

    public interface IMount
    {
        bool IsConnected { get; }

        double Az { get; }

        double El { get; }

        void Connect(string driverId);

        void Disconnect();

        bool Is10MicronMountConnected();

        bool CanManageModels();

        void SlewToAltAz(double az, double el);

        void ClearAlignment();

        void SetAlignment(IEnumerable<(double Az, double El, double SolvedAz, double SolvedEl)> points);

        ModelInformation GetModelInformation();

        bool SaveModel(string name);
    }

    /// <summary>
    ///     The profile's ASCOM telescope; while connected it reports its position every second.
    /// </summary>
    public sealed class Mount : IMount
    {
        private readonly IEventRegistry eventRegistry;
        /// <summary>
        /// Created by Connect and disposed by Disconnect.
        /// </summary>
        private Timer positionTimer;
        private Telescope telescope;

        public Mount(IEventRegistry eventRegistry)
        {
            this.eventRegistry = eventRegistry;
        }

        /// <summary>
        /// This is false both before Connect and after Disconnect has set the field to null, and it
        /// never throws.
        /// </summary>
        public bool IsConnected => telescope?.Connected == true;

        public double Az => telescope.Azimuth;

        public double El => telescope.Altitude;

        public void Connect(string driverId)
        {
            // The initializer connects the driver before the timer exists, so the first tick
            // already sees a connected telescope.
            telescope = new Telescope(driverId) { Connected = true };
            // A due time of 0 fires the first tick at once, then every 1000 ms on a thread-pool
            // thread.
            positionTimer = new Timer(_ => SendPosition(), null, 0, 1000);
            eventRegistry.CreateEvent(new EquipmentConnectedDisconnectedEvent(EventMessages.MountConnected));
        }

        public void Disconnect()
        {
            // The timer is stopped first. The field is then set to null, so any tick already
            // running finds IsConnected false and posts nothing.
            positionTimer?.Dispose();
            telescope?.Dispose();
            telescope = null;
            eventRegistry.CreateEvent(new EquipmentConnectedDisconnectedEvent(EventMessages.MountDisconnected));
        }

        /// <summary>
        /// Returns false without sending anything when not connected. Otherwise it sends :GVP# and
        /// matches the reply's start with case ignored.
        /// </summary>
        public bool Is10MicronMountConnected() =>
            IsConnected && telescope.CommandString(":GVP#", false).StartsWith("10micron", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Model management is offered only when the mount answers as that make.
        /// </summary>
        public bool CanManageModels() => Is10MicronMountConnected();

        public void SlewToAltAz(double az, double el)
        {
            telescope.SlewToAltAz(az, el);
            // This posts a position right after the driver's slew call returns, without waiting
            // for the next timer tick.
            SendPosition();
        }

        public void ClearAlignment() => telescope.CommandString(":delalig#", false);

        public void SetAlignment(IEnumerable<(double Az, double El, double SolvedAz, double SolvedEl)> points)
        {
            // The order matters: :newalig# opens a new alignment, each point is sent, and
            // :endalig# closes it. The model-changed event is posted only after the close.
            telescope.CommandString(":newalig#", false);
            foreach (var p in points)
            {
                // The invariant culture keeps '.' as the decimal mark. For example, a point of
                // 180.5, 45 solved at 180.6, 45.1 is sent as :newalpt180.5,45,180.6,45.1#.
                telescope.CommandString(string.Format(CultureInfo.InvariantCulture, ":newalpt{0},{1},{2},{3}#", p.Az, p.El, p.SolvedAz, p.SolvedEl), false);
            }

            telescope.CommandString(":endalig#", false);
            eventRegistry.CreateEvent(new MountModelEvent(EventMessages.ModelChanged));
        }

        public ModelInformation GetModelInformation()
        {
            if (!IsConnected)
            {
                // Callers get null, not an empty model, when there is no mount.
                return null;
            }

            // The reply ends in '#', which is trimmed before parsing, so "3#" gives 3. A reply
            // that is not a number makes int.Parse throw.
            var count = int.Parse(telescope.CommandString(":getalst#", false).TrimEnd('#'));
            if (count == 0)
            {
                return null;
            }

            // The mount numbers points from 1 in :getaliN#, while PointNumber is stored from 0: n
            // = 1 becomes PointNumber 0. Of each comma-separated reply, field 2 is the RMS and
            // field 3 is the error angle.
            return new ModelInformation(Enumerable.Range(1, count).Select(n =>
            {
                var values = telescope.CommandString($":getali{n}#", false).TrimEnd('#').Split(',');
                return new ModelPointInformation
                {
                    PointNumber = n - 1,
                    PointRMS = double.Parse(values[2], CultureInfo.InvariantCulture),
                    ErrorAngle = double.Parse(values[3], CultureInfo.InvariantCulture)
                };
            }).ToList());
        }

        /// <summary>
        /// The name follows :modelsv0 in the command. The result is true only when connected and
        /// the reply is exactly "1#".
        /// </summary>
        public bool SaveModel(string name) => IsConnected && telescope.CommandString($":modelsv0{name}#", false) == "1#";

        /// <summary>
        /// Called both from the timer thread and from SlewToAltAz. The IsConnected check keeps
        /// ticks that come after Disconnect from touching the driver.
        /// </summary>
        private void SendPosition()
        {
            if (IsConnected)
            {
                eventRegistry.CreateEvent(new MountPositionEvent(MessageConstants.Location, telescope.Azimuth, telescope.Altitude));
            }
        }
    }
}
