namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Geofence types.
    /// </summary>
    public enum GeofenceType
    {
        /// <summary>
        /// Only to leave.
        /// </summary>
        Out = 1,
        /// <summary>
        /// Only to enter.
        /// </summary>
        In = 2,
        /// <summary>
        /// Leave and enter
        /// </summary>
        Both = 3
    }
}
