/*
 * Converts degrees to radians: 180 gives π, and 90 gives π/2.
 */
using System;

namespace PelmeRex.PCL.ExtensionMethods
{
    internal static class DoubleExtensions
    {
        internal static double ToRadians(this double degrees)
        {
            return degrees * Math.PI / 180d;
        }
    }
}
