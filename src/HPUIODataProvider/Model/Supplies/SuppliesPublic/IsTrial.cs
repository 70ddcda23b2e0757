
/*
 * A trial flag as an enum whose JSON strings are true and false; @true is 0, so an unset value
 * reads as true, not false.
 */
namespace HPUIODataProvider.Model.Supplies.SuppliesPublic
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum IsTrial
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "true")]
        @true = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "false")]
        @false = 1,
        
    }
}
