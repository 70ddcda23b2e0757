
/*
 * Gives each logical connection state an adapter can report a fixed number and a camel-case wire
 * string, running from unknown at 0 to notConfigured at 9.
 */
namespace HPUIODataProvider.Model.AdapterConfigs
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Describes the current logical connection state of an adapter.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum ConnectionState
    {
        
        /// <summary>
        /// unknown is 0, so a ConnectionState that is never set reads as unknown.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unknown")]
        unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "associating")]
        associating = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "acquiringAddress")]
        acquiringAddress = 2,
        
        /// <summary>
        /// connected, connectedLocal and connectedInternet are separate members with the values 3
        /// to 5. A test for any connected state must check all three, not just connected.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "connected")]
        connected = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "connectedLocal")]
        connectedLocal = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "connectedInternet")]
        connectedInternet = 5,
        
        /// <summary>
        /// disabled, disconnected, off and notConfigured come after the connected states, with the
        /// values 6 to 9. A numeric test such as value &gt;= connected therefore also matches them.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "disabled")]
        disabled = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "disconnected")]
        disconnected = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "off")]
        off = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "notConfigured")]
        notConfigured = 9,
        
    }
}
