namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Enumeration of the ways a device can be connected.
    /// </summary>
    public enum DeviceConnectionType
    {
        /// <summary>
        /// Device connected over USB.
        /// </summary>
        Usb = 0,

        /// <summary>
        /// Device connected over the network.
        /// </summary>
        Network = 1,

        /// <summary>
        /// Device connected over WSD.
        /// </summary>
        Wsd = 2
    }
}
