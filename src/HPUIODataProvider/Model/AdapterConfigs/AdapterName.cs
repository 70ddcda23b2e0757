
/*
 * Names the four network adapters, eth0, eth1, wifi0 and wifi1. Through EnumMember, each one
 * serializes as the same lowercase string.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Adapter name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum AdapterName
    {
        
        /// <summary>
        /// eth0 has the value 0, so an adapter name that is never assigned reads as eth0.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "eth0")]
        eth0 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "eth1")]
        eth1 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "wifi0")]
        wifi0 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "wifi1")]
        wifi1 = 3,
        
    }
}
