/*
 * Bit flags for connected equipment; each value is a distinct power of two, so they combine with
 * OR.
 */
using System;

namespace Norvetor.ModelCreator.CommandLine
{
	[Flags]
	internal enum EquipmentConnectionValues
	{
		CameraConnected = 1,
		MountConnected = 2,
		DomeConnected = 4,
		ObsCondConnected = 8
	}
}
