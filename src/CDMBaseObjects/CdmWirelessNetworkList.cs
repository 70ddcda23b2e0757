/*
 * Describes a list of wireless networks. Each entry carries ssid and bssid strings, compatibility
 * and WPS flags, a wpaVersion, an encryption type and an authentication mode.
 */
using System.Collections.Generic;

namespace CDMBaseObjects
{
    public partial class NetworkConfigCDM
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// The list starts as null until it is assigned.
        /// </summary>
        public List<wifiNetworkList> wifiNetworkList { get; set; }
    }

    public partial class wifiNetworkList
    {
        public string ssid { get; set; }
        public string bssid { get; set; }
        public bool compatibility { get; set; }
        public wpaVersion wpaVersion { get; set; }
        public encryptionTypes encryptionType { get; set; }
        public authenticationMode authenticationMode { get; set; }
        public bool wpsSupport { get; set; }
    }

    /// <summary>
    /// none is 0, so an unassigned encryptionType reads as no encryption.
    /// </summary>
    public enum encryptionTypes
    {
        none,
        wep,
        tkip,
        aes,
        aesOrTkip
    }

    /// <summary>
    /// open is 0, so an unassigned authenticationMode reads as open.
    /// </summary>
    public enum authenticationMode
    {
        open,
        openThenShared,
        wpaPersonal,
        wpaEnterprise,
        wepEnterprise
    }

}
