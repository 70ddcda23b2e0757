namespace HPUIODataProvider.Model.AdapterConfigs {
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class AdapterConfigs {
        
        [JsonProperty("version", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Version { get; set; }
        
        [JsonProperty("wifi0", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Wifi0 Wifi0 { get; set; }
        
        [JsonProperty("wifi1", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Wifi0 Wifi1 { get; set; }
        
        [JsonProperty("eth0", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Wifi0 Eth0 { get; set; }
        
        [JsonProperty("eth1", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Wifi0 Eth1 { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Address {
        
        [JsonProperty("ip", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string Ip { get; set; }
        
        [JsonProperty("subnet", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string Subnet { get; set; }
        
        [JsonProperty("gateway", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string Gateway { get; set; }
        
        [JsonProperty("requestedConfigMethod", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RequestedConfigMethod RequestedConfigMethod { get; set; }
        
        [JsonProperty("activeConfigMethod", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RequestedConfigMethod ActiveConfigMethod { get; set; }
        
        [JsonProperty("configuredBy", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string ConfiguredBy { get; set; }
        
        [JsonProperty("dhcpLeaseTime", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string DhcpLeaseTime { get; set; }
        
        [JsonProperty("dhcpFqdnRfc4702Compliance", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled DhcpFqdnRfc4702Compliance { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Addresses {
        
        [JsonProperty("address", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string Address { get; set; }
        
        [JsonProperty("prefix", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Prefix { get; set; }
        
        [JsonProperty("prefixLength", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public int PrefixLength { get; set; }
        
        [JsonProperty("addressType")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AddressType AddressType { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Dhcpv6 {
        
        [JsonProperty("enabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled Enabled { get; set; }
        
        [JsonProperty("policy", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Dhcpv6Policy Policy { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class DnsServer {
        
        [JsonProperty("primary", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Primary Primary { get; set; }
        
        [JsonProperty("secondary", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Primary Secondary { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Dot1xAuthConfig {
        
        [JsonProperty("eapLeapEnabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled EapLeapEnabled { get; set; }
        
        [JsonProperty("eapPeapEnabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled EapPeapEnabled { get; set; }
        
        [JsonProperty("eapTlsEnabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled EapTlsEnabled { get; set; }
        
        [JsonProperty("userName", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string UserName { get; set; }
        
        [JsonProperty("password", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Password { get; set; }
        
        [JsonProperty("serverIdentity", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string ServerIdentity { get; set; }
        
        [JsonProperty("exactServerIdMatch", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled ExactServerIdMatch { get; set; }
        
        [JsonProperty("reauthenticate", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled Reauthenticate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class EthConfig {
        
        [JsonProperty("linkConfig", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public LinkConfig LinkConfig { get; set; }
        
        [JsonProperty("linkSpeed", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public LinkSpeed LinkSpeed { get; set; }
        
        [JsonProperty("energyEfficientEthernet", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled EnergyEfficientEthernet { get; set; }
        
        [JsonProperty("dot1xAuthConfig", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Dot1xAuthConfig Dot1xAuthConfig { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Hints {
        
        [JsonProperty("method", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public HintsMethod Method { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Hostname {
        
        [JsonProperty("name", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Name { get; set; }
        
        [JsonProperty("configMethod", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ConfigMethod ConfigMethod { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Identity {
        
        [JsonProperty("hostname", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Hostname Hostname { get; set; }
        
        [JsonProperty("domainName", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Hostname DomainName { get; set; }
        
        [JsonProperty("domainNameV6", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Hostname DomainNameV6 { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Ipv4 {
        
        [JsonProperty("enabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled Enabled { get; set; }
        
        [JsonProperty("address", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Address Address { get; set; }
        
        [JsonProperty("dnsServer", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public DnsServer DnsServer { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Ipv6 {
        
        [JsonProperty("enabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled Enabled { get; set; }
        
        [JsonProperty("dhcpv6", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Dhcpv6 Dhcpv6 { get; set; }
        
        [JsonProperty("stateless", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled Stateless { get; set; }
        
        [JsonProperty("manual", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Manual Manual { get; set; }

        [JsonProperty("addresses", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Addresses> Addresses { get; set; }

        [JsonProperty("dnsServer", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public DnsServer DnsServer { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Link {
        
        [JsonProperty("rel", Required=Newtonsoft.Json.Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string Rel { get; set; }
        
        [JsonProperty("href", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Href { get; set; }
        
        [JsonProperty("hrefTemplate", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string HrefTemplate { get; set; }
        
        [JsonProperty("state", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public LinkState State { get; set; }
        
        [JsonProperty("stateReason", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public LinkStateReason StateReason { get; set; }
        
        [JsonProperty("enctype", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Enctype { get; set; }

        [JsonProperty("hints", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Hints> Hints { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Links: System.Collections.ObjectModel.Collection<Link> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Manual {
        
        [JsonProperty("enabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled Enabled { get; set; }
        
        [JsonProperty("address", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Addresses Address { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Primary {
        
        [JsonProperty("address", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Address { get; set; }
        
        [JsonProperty("configMethod", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ConfigMethod ConfigMethod { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class SignalStrengths {
        
        [JsonProperty("signalStrength", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string SignalStrength { get; set; }
        
        [JsonProperty("dBm", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string DBm { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Wifi0 {
        
        [JsonProperty("version", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Version { get; set; }
        
        [JsonProperty("adapterName", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AdapterName AdapterName { get; set; }
        
        [JsonProperty("adapterType", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AdapterType AdapterType { get; set; }
        
        [JsonProperty("enabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled Enabled { get; set; }
        
        [JsonProperty("adminEnabled", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled AdminEnabled { get; set; }
        
        [JsonProperty("macAddress", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string MacAddress { get; set; }
        
        [JsonProperty("connectionState", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ConnectionState ConnectionState { get; set; }
        
        [JsonProperty("ethConfig", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public EthConfig EthConfig { get; set; }
        
        [JsonProperty("wifiStationConfig", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public WifiStationConfig WifiStationConfig { get; set; }
        
        [JsonProperty("identity", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Identity Identity { get; set; }
        
        [JsonProperty("ipv4", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Ipv4 Ipv4 { get; set; }
        
        [JsonProperty("ipv6", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Ipv6 Ipv6 { get; set; }
        
        [JsonProperty("links", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Links Links { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class WifiStationConfig {
        
        [JsonProperty("band", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CDMBaseObjects.Band Band { get; set; }
        
        [JsonProperty("wirelessNetwork", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public WirelessNetwork WirelessNetwork { get; set; }
        
        [JsonProperty("associationState", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AssociationState AssociationState { get; set; }
        
        [JsonProperty("links", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public Links Links { get; set; }
    }
}
