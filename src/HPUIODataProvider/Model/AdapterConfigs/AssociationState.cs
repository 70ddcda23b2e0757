
/*
 * Lists the stages of wireless association, from not configured through disabled and three failure
 * states to associating and associated.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum AssociationState
    {
        
        /// <summary>
        /// Member names are Pascal case, but the EnumMember strings are camel case, such as
        /// notConfigured. The serialized text therefore differs from ToString().
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "notConfigured")]
        NotConfigured = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "disabled")]
        Disabled = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "noCompatibleNetwork")]
        NoCompatibleNetwork = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "invalidPassPhrase")]
        InvalidPassPhrase = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "otherError")]
        OtherError = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "associating")]
        Associating = 5,
        
        /// <summary>
        /// Associated is the highest value, 6, and NotConfigured at 0 is what an unset state reads
        /// as.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "associated")]
        Associated = 6,
        
    }
}
