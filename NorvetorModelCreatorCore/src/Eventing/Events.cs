/*
 * Defines the event types passed through the event registry. Consumers are chosen by type, so each
 * class is its own channel, and the Message string tells the senders' cases apart within it.
 * Several types add data: mount and dome azimuths, the active profile, a camera selection, or a
 * command-line value or flag.
 */
using Norvetor.ModelCreator.Core.EquipmentProfiles;

namespace Norvetor.ModelCreator.Core.Eventing
{
    public abstract class AbstractEvent
    {
        protected AbstractEvent(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    public sealed class AppCustomizationEvent(string message) : AbstractEvent(message);

    public sealed class ChartEvent(string message) : AbstractEvent(message);

    public sealed class LogEvent(string message) : AbstractEvent(message);

    public sealed class ModelRunEvent(string message) : AbstractEvent(message);

    public sealed class MountModelEvent(string message) : AbstractEvent(message);

    public sealed class UpdaterEvent(string message) : AbstractEvent(message);

    public sealed class EquipmentConnectedDisconnectedEvent(string message) : AbstractEvent(message);

    /// <summary>
    /// Az and El are in degrees; DomeGeometry converts them to radians.
    /// </summary>
    public sealed class MountPositionEvent(string message, double az, double el) : AbstractEvent(message)
    {
        public double Az { get; } = az;

        public double El { get; } = el;
    }

    /// <summary>
    /// The message is always Location; only the azimuth varies.
    /// </summary>
    public sealed class DomePositionEvent(double az) : AbstractEvent(MessageConstants.Location)
    {
        public double Az { get; } = az;
    }

    public sealed class ProfileEvent(string message, IProfile activeProfile) : AbstractEvent(message)
    {
        public IProfile ActiveProfile { get; } = activeProfile;
    }

    public sealed class CameraChooseEvent(string message, string existingSelection) : AbstractEvent(message)
    {
        public string ExistingSelection { get; } = existingSelection;
    }

    /// <summary>
    /// Value stays null and Flag false unless the matching constructor sets them.
    /// </summary>
    public sealed class CommandLineOptionsEvent : AbstractEvent
    {
        public CommandLineOptionsEvent(string message) : base(message)
        {
        }

        public CommandLineOptionsEvent(string message, string value) : base(message)
        {
            Value = value;
        }

        public CommandLineOptionsEvent(string message, bool flag) : base(message)
        {
            Flag = flag;
        }

        public string Value { get; }

        public bool Flag { get; }
    }
}
