
/*
 * Lists when DHCPv6 is used (always, routerRequested or never), each tied by EnumMember to its
 * JSON string; always is 0, so an unset value reads as always.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum Dhcpv6Policy
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "always")]
        always = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "routerRequested")]
        routerRequested = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "never")]
        never = 2,
        
    }
}
