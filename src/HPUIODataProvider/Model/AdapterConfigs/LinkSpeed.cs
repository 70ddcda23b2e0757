
/*
 * Lists the speed and duplex that a link reports, with unknown for a link whose speed is not
 * known.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum LinkSpeed
    {
        
        /// <summary>
        /// Because unknown takes 0, each speed here is one above the LinkConfig member of the same
        /// name. For example, link1000full is 5 here and 4 in LinkConfig, so convert between the
        /// two by name, not by number.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unknown")]
        unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "link10half")]
        link10half = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "link10full")]
        link10full = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "link100half")]
        link100half = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "link100full")]
        link100full = 4,
        
        /// <summary>
        /// There is no automatic member, so a LinkConfig of automatic has no matching LinkSpeed.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "link1000full")]
        link1000full = 5,
        
    }
}
