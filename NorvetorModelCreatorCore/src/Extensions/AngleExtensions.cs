/*
 * Converts between degrees and radians as extension methods on double; 180 degrees maps to π
 * radians.
 */
using System;

namespace Norvetor.ModelCreator.Core.Extensions
{
    public static class AngleExtensions
    {
        public static double ToRadians(this double degrees) => degrees * Math.PI / 180;

        public static double ToDegrees(this double radians) => radians * 180 / Math.PI;
    }
}
