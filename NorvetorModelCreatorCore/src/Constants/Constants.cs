/*
 * Gives instrument names that reuse event message texts, so Mount equals the mount-disconnected
 * message, plus one equipment colour.
 */
using Norvetor.ModelCreator.Core.Eventing;

namespace Norvetor.ModelCreator.Core.Constants
{
    public static class InstrumentNames
    {
        public const string Dome = EventMessages.DomeConnected;
        public const string Mount = EventMessages.MountDisconnected;
    }

    public static class EquipmentColors
    {
        public const string Telrad = "#60FF0000";
    }
}
