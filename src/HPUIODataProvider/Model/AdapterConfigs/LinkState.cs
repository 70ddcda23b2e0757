
/*
 * Gives an adapter link's two states, enabled and disabled, with their JSON strings; enabled is 0
 * and so the default.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum LinkState
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "enabled")]
        enabled = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "disabled")]
        disabled = 1,
        
    }
}
