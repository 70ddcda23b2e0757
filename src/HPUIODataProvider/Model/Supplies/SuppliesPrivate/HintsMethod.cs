
/*
 * Gives the supplies model its own copy of the five request methods, numbered 0 to 4 with
 * lowercase wire strings. It is a type separate from the same-named enums in the other namespaces.
 */
namespace HPUIODataProvider.Model.Supplies.SuppliesPrivate
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// HTTP request method used to invoke this resource.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum HintsMethod
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "get")]
        Get = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "put")]
        Put = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "patch")]
        Patch = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "post")]
        Post = 3,
        
        /// <summary>
        /// The wire strings are lowercase, such as "delete". HTTP method tokens are case-sensitive
        /// and normally uppercase, so these strings are not request methods as they stand.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "delete")]
        Delete = 4,
        
    }
}
