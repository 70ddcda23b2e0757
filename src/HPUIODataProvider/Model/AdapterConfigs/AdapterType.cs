
/*
 * Lists the kinds of adapter: wired Ethernet, Wi-Fi access point or station, USB host or device,
 * BLE and unknown. Each kind has a camel-case wire string taken from its EnumMember value.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum AdapterType
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "wiredEthernet")]
        wiredEthernet = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "wifiAccessPoint")]
        wifiAccessPoint = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "wifiStation")]
        wifiStation = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "usbHost")]
        usbHost = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "usbDevice")]
        usbDevice = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ble")]
        ble = 5,
        
        /// <summary>
        /// unknown is the last member, with the value 6 rather than 0, so a default or unset
        /// AdapterType reads as wiredEthernet, not unknown.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unknown")]
        unknown = 6,
        
    }
}
