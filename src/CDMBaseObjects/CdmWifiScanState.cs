using System.Collections.Generic;
using IXVEVO.SmbCommunication;


namespace CDMBaseObjects
{
    /// <summary>
    /// readyToScan is 0, so a new CDMWifiScanCapabilities reports readyToScan until state is read
    /// in.
    /// </summary>
    public enum WifiScanState
    {
        readyToScan,
        cancelProcessing,
        scanProcessing
    }

    /// <summary>
    /// lastScanResult on CDMWifiScanCapabilities is a string, so this enum is not bound to it;
    /// NotSet keeps its capital N when matching by name.
    /// </summary>
    public enum WifiLastScanResult
    {
        NotSet,
        completed,
        cancelled,
        timeout
    }

    public partial class CDMWifiScanCapabilities
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// This resource indicates the current state of the Scan process. state must be one of
        /// readyToScan
        ///      Printer is ready to support a Scan for Available Wireless networks API
        /// cancelProcessing
        ///      Printer is in the process of cancelling a Scan for Available Wireless Networks API request
        /// scanProcessing
        ///      Printer is in the process of performing a Scan for Available Wireless Networks API request
        /// </summary>
        public WifiScanState state { get; set; }
        /// <summary>
        /// The type of Scan that was performed to generate the list of Available Wifi Networks  for this Printer. 
        /// The value is indeterminate if a Scan has not yet been performed on this Printer.
        /// </summary>
        public string scanType { get; set; }
        /// <summary>
        /// The amount of Time that has passed since the last Wireless Network Scan performed on this Printer has completed. 
        /// This time span will not go beyond the last 24 hours.  The value is indeterminate if a Scan has not yet been performed on this Printer.
        /// </summary>
        public string timeSinceLastScan { get; set; }
        /// <summary>
        /// The result of the last criteria met to end the last Wireless Network Scan performed on this Printer. 
        /// The value is indeterminate if a Scan has not yet been performed on this Printer.
        /// TimeOut means that all discovered SSIDs were found before the desired timeout.  
        /// ReceivedAll has three meanings
        /// 1) that all SSIDs found were found within the desired timeout
        /// 2) that no SSIDs were found all the way through the desired timeout, or 
        /// 3) the cancelAvailableWirelessNetworkScan API was received before the procedure completed. 
        /// </summary>
        public string lastScanResult { get; set; }
        /// <summary>
        /// List of links for the clients to perform the next available valid function
        /// </summary>
        public List<ScanCDMLinkss> links { get; set; }

    }

    public partial class ScanCDMLinkss
    {
        /// <summary>
        /// ScanCDMLinkss has the same members as CDMLinks but is a separate type, so a value of one
        /// can't be assigned to the other.
        /// </summary>
        public string rel { get; set; }
        public string href { get; set; }
        public List<CDMHints> hints { get; set; }
    }
}
