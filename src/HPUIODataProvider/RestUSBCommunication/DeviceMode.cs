namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Enumeration of the device I/O modes.
    /// </summary>
    public enum DeviceMode
    {
        /// <summary>
        /// Non-overlapped I/O.
        /// </summary>
        NonOverlapped = 0,

        /// <summary>
        /// Overlapped I/O.
        /// </summary>
        Overlapped = 1
    }
}
