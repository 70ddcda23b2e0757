using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
   /// <summary>
   /// A member missing from the JSON stays null, since no initializer is set; addresses and the
   /// UUID are held as text and are not parsed or validated here.
   /// </summary>
   public class CDMAWCPrinterDiscovery
    {
        // version of the resource file
        public string version { get; set; }
        /// <summary>
        /// The Dns hostname to access the Printer on the network.
        /// </summary>
        public string mDNSHostAndDomainName { get; set; }
        /// <summary>
        /// The IPv4 address that is assigned to the Printer after it is connected to the network.
        /// </summary>
        public string ipv4Address { get; set; }
        /// <summary>
        /// The IPv6 address that is assigned to the Printer after it is connected to the network.
        /// </summary>
        public string ipv6Address { get; set; }
        /// <summary>
        /// The UUID of the Printer
        /// </summary>
        public string deviceUuid { get; set; }
    }
}
