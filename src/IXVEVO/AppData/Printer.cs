namespace IXVEVO.AppData
{
    /// <summary>
    /// The printer the user selected: reached over the network (IpAddress, Uuid) or over USB.
    /// </summary>
    public class Printer
    {
        public bool IsUsbPrinter { get; set; }
        /// <summary>
        /// Used only for network printers.
        /// </summary>
        public string IpAddress { get; set; }
        public string Uuid { get; set; }
        public string ProductNumber { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Compared exactly with a queue's CompatibleIDs to find USB queues.
        /// </summary>
        public string DeviceId { get; set; }
    }
}
