
/*
 * Lists how an adapter's address was configured, with each member tied by EnumMember to its JSON
 * string.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum ConfigMethod
    {
        
        /// <summary>
        /// unknown is 0, so a ConfigMethod that is never set reads as unknown rather than as a real
        /// method.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unknown")]
        unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "manual")]
        manual = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "dhcp")]
        dhcp = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "dhcpv6")]
        dhcpv6 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "bootp")]
        bootp = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "autoip")]
        autoip = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "stateless")]
        stateless = 6,
        
        /// <summary>
        /// The @ lets the keyword default serve as a member name, while the JSON string stays plain
        /// default.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "default")]
        @default = 7,
        
    }
}
