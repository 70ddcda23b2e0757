
/*
 * Holds one wireless network's properties as Newtonsoft.Json reads and writes them, binding each
 * property to a camel-case JSON key. Every property uses Required.DisallowNull. A key may be
 * missing from the input, but an explicit null for it makes deserialization throw.
 * NullValueHandling.Ignore leaves null properties out when writing. Properties marked with
 * StringEnumConverter travel as strings instead of numbers.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    /// <summary>
    /// Being internal, the class is visible only inside its own assembly.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class WirelessNetwork
    {
        /// <summary>
        /// A null Ssid is omitted on write, and "ssid": null in the input is rejected on read. A
        /// missing key leaves the property null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ssid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Ssid { get; set; }
    
        [Newtonsoft.Json.JsonProperty("bssid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Bssid { get; set; }
    
        /// <summary>
        /// StringEnumConverter writes Compatibility as text, using an EnumMember string where the
        /// member has one, and reads it back from that text.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("compatibility", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled Compatibility { get; set; }
    
        [Newtonsoft.Json.JsonProperty("communicationMode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CommunicationMode CommunicationMode { get; set; }
    
        /// <summary>
        /// WpaVersion, EncryptionType and AuthenticationMode take their types from CDMBaseObjects,
        /// so the strings these properties accept are set there.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("wpaVersion", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CDMBaseObjects.wpaVersion WpaVersion { get; set; }
    
        [Newtonsoft.Json.JsonProperty("encryptionType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CDMBaseObjects.encryptionTypes EncryptionType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("authenticationMode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CDMBaseObjects.authenticationMode AuthenticationMode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("wpsSupport", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled WpsSupport { get; set; }
    
        /// <summary>
        /// Channel is an int, so it can never be null and is always written. An unset channel is
        /// written as 0, and "channel": null in the input fails the read.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("channel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Channel { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dfsChannel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled DfsChannel { get; set; }
    
        [Newtonsoft.Json.JsonProperty("activeProfile", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Enabled ActiveProfile { get; set; }
    
        /// <summary>
        /// SignalStrength has no converter attribute, so the serializer's default handling for
        /// SignalStrengths applies to it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("signalStrength", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SignalStrengths SignalStrength { get; set; }
    
    }
}
