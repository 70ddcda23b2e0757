
/*
 * Lists the two network adapter modes, each tied by EnumMember to its JSON string; infrastructure
 * is 0 and so the default value.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum CommunicationMode
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "infrastructure")]
        infrastructure = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "adHoc")]
        adHoc = 1,
        
    }
}
