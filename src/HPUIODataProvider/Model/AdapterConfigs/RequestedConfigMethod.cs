
/*
 * Gives each requested addressing method, autoip, bootp, dhcpv4 or manual, a number and a wire
 * string, with unknown at 0.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Primary addressing method used to request an address assignment.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum RequestedConfigMethod
    {
        
        /// <summary>
        /// Because unknown is 0, an unset requested method reads as unknown rather than as a real
        /// method.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unknown")]
        unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "autoip")]
        autoip = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "bootp")]
        bootp = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "dhcpv4")]
        dhcpv4 = 3,
        
        /// <summary>
        /// manual is 4 here but 2 in AddressType, so values cannot be cast between these two enums.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "manual")]
        manual = 4,
        
    }
}
