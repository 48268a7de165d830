/*
 * Starts and stops beacon monitoring for an id, major and minor, and raises OnBeaconChanged with a
 * BeaconNotification.
 */
using System;
using PelmeRex.PCL.Models;

namespace PelmeRex.PCL.Services
{
    public interface IBeaconManager
    {
        event EventHandler<BeaconNotification> OnBeaconChanged;
        bool IsRunning { get; }
        void Start(string id, int major, int minor);
        void Stop();
        bool BluethootEnabled { get; }
    }
}
