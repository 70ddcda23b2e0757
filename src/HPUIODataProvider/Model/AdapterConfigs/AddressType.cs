
/*
 * Lists how an address was obtained, dhcpv6, linkLocal, manual or stateless, each with its
 * serialized string.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum AddressType
    {
        
        /// <summary>
        /// dhcpv6 is 0, so an AddressType that is never assigned holds dhcpv6.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "dhcpv6")]
        dhcpv6 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "linkLocal")]
        linkLocal = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "manual")]
        manual = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "stateless")]
        stateless = 3,
        
    }
}
