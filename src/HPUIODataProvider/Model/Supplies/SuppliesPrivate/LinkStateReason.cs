
/*
 * Repeats the adapter LinkStateReason members and strings as a separate type in the supplies
 * namespace. none is 0, the default, and values of the two types convert only by cast.
 */
namespace HPUIODataProvider.Model.Supplies.SuppliesPrivate
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum LinkStateReason
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "none")]
        none = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "disabledByAdmin")]
        disabledByAdmin = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "disabledByConfig")]
        disabledByConfig = 2,
        
    }
}
