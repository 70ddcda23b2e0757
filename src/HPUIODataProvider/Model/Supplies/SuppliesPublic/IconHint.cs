
/*
 * Names which icon a supply should show, with each member tied by EnumMember to its JSON string.
 */
namespace HPUIODataProvider.Model.Supplies.SuppliesPublic
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum IconHint
    {
        
        /// <summary>
        /// none is 0, so an unset hint reads as none rather than as a cartridge state.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "none")]
        none = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "cartridgeVeryLow")]
        cartridgeVeryLow = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "cartridgeLow")]
        cartridgeLow = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "cartridgeMissing")]
        cartridgeMissing = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "cartridgeError")]
        cartridgeError = 4,
        
    }
}
