/*
 * Describes a network adapter configuration resource as nested data classes.
 * IoAdapterConfiguration and TempPayload_NetworkSettings each hold one wifi0s and one eth0s
 * object, and those nest ipv4, ipv6, DNS server and address objects. wifi0s and wifi1s declare the
 * same properties. eth0s and eth1s also match, except that only eth0s carries an identity member.
 * None of the classes hold behaviour; they only carry values between the code that fills them and
 * the code that reads them.
 */
using System.Collections.Generic;

namespace CDMBaseObjects
{
    /// <summary>
    /// Member order sets the values eth0 = 0, eth1 = 1, wifi0 = 2 and wifi1 = 3, so an unassigned
    /// adapterName reads as eth0.
    /// </summary>
    public enum adapterName
    {
        eth0,
        eth1,
        wifi0,
        wifi1
    }
    /// <summary>
    /// wiredEthernet is 0, so an unassigned adapterType reads as wired Ethernet, even on the wifi0s
    /// and wifi1s classes.
    /// </summary>
    public enum adapterType
    {
        wiredEthernet,
        wifiStation,
        wifiAccessPoint
    }

    // version:3.5.14
    public partial class IoAdapterConfiguration
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// Only the wifi0 and eth0 adapters have slots here, so wifi1s and eth1s objects cannot be
        /// held by this root object.
        /// </summary>
        public wifi0s wifi0 { get; set; }
        public eth0s eth0 { get; set; }
    }

    public partial class wifi0s
    {
        public string version { get; set; }
        /// <summary>
        /// Nothing ties this value to the property that holds the object, so a wifi0s instance can
        /// carry any adapterName, including eth0.
        /// </summary>
        public adapterName adapterName { get; set; }
        public adapterType adapterType { get; set; }
        public bool enabled { get; set; }
        public string macAddress { get; set; }
        public wifiStationConfig wifiStationConfig { get; set; }
        /// <summary>
        /// connectionState is a free string, unlike adapterName and adapterType, so its values are
        /// not checked by type.
        /// </summary>
        public string connectionState { get; set; }
        public ipv4 ipv4 { get; set; }
        public ipv6 ipv6 { get; set; }
    }

    public partial class eth0s
    {
        public string version { get; set; }
        public adapterName adapterName { get; set; }
        public adapterType adapterType { get; set; }
        public string connectionState { get; set; }
        public bool enabled { get; set; }
        public ipv4 ipv4 { get; set; }
        public ipv6 ipv6 { get; set; }
        public string macAddress { get; set; }
        /// <summary>
        /// The domain name sits two levels deep (identity.domainName.name), and any level can be
        /// null until it is assigned.
        /// </summary>
        public Identity identity { get; set; }
    }

    public partial class wifi1s
    {
        public string version { get; set; }
        public adapterName adapterName { get; set; }
        public adapterType adapterType { get; set; }
        public bool enabled { get; set; }
        public string macAddress { get; set; }
        public wifiStationConfig wifiStationConfig { get; set; }
        public string connectionState { get; set; }
        public ipv4 ipv4 { get; set; }
        public ipv6 ipv6 { get; set; }
    }

    public partial class eth1s
    {
        public string version { get; set; }
        public adapterName adapterName { get; set; }
        public adapterType adapterType { get; set; }
        public string connectionState { get; set; }
        public bool enabled { get; set; }
        public ipv4 ipv4 { get; set; }
        public ipv6 ipv6 { get; set; }
        public string macAddress { get; set; }
    }

    public partial class Identity
    {
        public DomainName domainName { get; set; }
    }

    public partial class DomainName
    {
        public string name { get; set; }
    }

    public partial class wifiStationConfig
    {
        /// <summary>
        /// band is a plain string, not the Band enum from the capabilities payload, so no enum
        /// mapping applies to it.
        /// </summary>
        public string band { get; set; }
        public WirelessNetwork wirelessNetwork { get; set; }
    }

    public partial class ipv4
    {
        public bool enabled { get; set; }
        public address address { get; set; }
        /// <summary>
        /// ipv4 holds a single address, while ipv6 holds a list. Both carry their DNS server pair
        /// under the property name dnsServer.
        /// </summary>
        public dnsServers dnsServer { get; set; }
    }

    public partial class WirelessNetwork
    {
        public string ssid { get; set; }
    }

    public partial class ipv6
    {
        public bool enabled { get; set; }
        /// <summary>
        /// The list starts as null until it is assigned, so check it for null before iterating.
        /// </summary>
        public List<ipv6Address> addresses { get; set; }

        public dnsServers dnsServer { get; set; }
    }

    public partial class address
    {
        public string ip { get; set; }
        public string gateway { get; set; }
        public string configuredBy { get; set; }
        public string subnet { get; set; }
        public string requestedConfigMethod { get; set; }
    }

    public partial class ipv6Address
    {
        public string address { get; set; }
    }

    public partial class dnsServers
    {
        public string preferredDnsConfigMethod { get; set; }
        /// <summary>
        /// primary and secondary each pair an address with its own configMethod, separate from
        /// preferredDnsConfigMethod on the parent.
        /// </summary>
        public PrimarySecondaryvalue primary { get; set; }
        public PrimarySecondaryvalue secondary { get; set; }
    }
    public partial class PrimarySecondaryvalue
    {
        public string address { get; set; }
        public string configMethod { get; set; }
    }

    #region TempPayload_NetworkSettings

    //to write back network settings
    public partial class TempPayload_NetworkSettings
    {
        /// <summary>
        /// Uses the same wifi0s and eth0s types as IoAdapterConfiguration, so adapter objects read
        /// from one can be assigned to the other. It has no version property.
        /// </summary>
        public wifi0s wifi0 { get; set; }
        public eth0s eth0 { get; set; }
    }

    #endregion

}
/// <summary>
/// Used by Get network settings API after printer connects to a network.
/// ipv4 object is listed if the printer has a wired connection to a network.
/// both ipv4 and ipv6 object are listed if printer is connected to a wireless network.
/// </summary>
