/*
 * Bit flags for location service kinds; background is zero, setting no bit.
 */
using System;

namespace PelmeRex.PCL
{
	[Flags]
	internal enum LocationServiceType
	{
		POIBackGround = 0,
		PersonalTracker = 1 << 0,
		POI = 1 << 1,
	}
}
