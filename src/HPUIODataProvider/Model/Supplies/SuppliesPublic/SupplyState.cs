
/*
 * Grades a supply's state from ok through inform, warning and error, with each member tied by
 * EnumMember to its JSON string.
 */
namespace HPUIODataProvider.Model.Supplies.SuppliesPublic
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum SupplyState
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ok")]
        ok = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "inform")]
        inform = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "warning")]
        warning = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "error")]
        error = 3,
        
        /// <summary>
        /// unknown is 4 rather than 0, so an unset SupplyState reads as ok, not unknown.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unknown")]
        unknown = 4,
        
    }
}
