/*
 * Gives the string constants that event messages are compared against. The equipment ones match
 * what EquipmentController builds from an EquipmentKind name plus Connected or Disconnected. The
 * lower-case run words are what ModelRunner puts in its ModelRunEvent and log lines. ProfileEvents
 * holds the two messages ProfileManager sends.
 */
namespace Norvetor.ModelCreator.Core.Eventing
{
    /// <summary>
    ///     The messages the events carry, one vocabulary for senders and readers.
    /// </summary>
    public static class EventMessages
    {
        public const string CameraConnected = "CameraConnected";
        public const string CameraDisconnected = "CameraDisconnected";
        public const string MountConnected = "MountConnected";
        public const string MountDisconnected = "MountDisconnected";
        public const string DomeConnected = "DomeConnected";
        public const string DomeDisconnected = "DomeDisconnected";
        public const string ObsCondConnected = "ObsCondConnected";
        public const string ObsCondDisconnected = "ObsCondDisconnected";

        public const string Running = "running";
        public const string Paused = "paused";
        public const string Continued = "continued";
        public const string Failed = "failed";
        public const string Completed = "completed";

        public const string ModelChanged = "ModelChanged";
    }

    public static class MessageConstants
    {
        /// <summary>
        /// Holds the same text as MountDisconnected.
        /// </summary>
        public const string Mount = EventMessages.MountDisconnected;
        /// <summary>
        /// DomePositionEvent always carries this message.
        /// </summary>
        public const string Location = "Location";
    }

    public static class ProfileEvents
    {
        public const string SET_ACTIVE_PROFILE = "SetActiveProfile";
        public const string UPDATE = "update";
    }
}
