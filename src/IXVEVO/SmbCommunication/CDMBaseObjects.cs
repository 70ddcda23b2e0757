/*
 * Declares enumerations for cloud-services registration status and a Wi-Fi security version. The
 * first namespace's five enums carry StringEnumConverter, so Json.NET reads and writes them as
 * their EnumMember text instead of as numbers.
 */
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IXVEVO.SmbCommunication
{
    /// <summary>
    /// StringEnumConverter uses the EnumMember Value as the JSON text, so renaming a C# member
    /// keeps the JSON the same, but editing a Value string changes it.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CDMCloudServicesReason
    {
        [EnumMember(Value = "firmwareUpdateRequired")]
        firmwareUpdateRequired,
        [EnumMember(Value = "optInDisabled")]
        optInDisabled
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CDMCloudServicesRegistrationSignalingConnectionState
    {
        [EnumMember(Value = "connected")]
        connected,
        [EnumMember(Value = "disconnected")]
        disconnected
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CDMCloudServicesRegistrationState
    {
        [EnumMember(Value = "registering")]
        registering,
        [EnumMember(Value = "retrying")]
        retrying,
        [EnumMember(Value = "registered")]
        registered
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CDMCloudServicesRegistrationStateReason
    {
        [EnumMember(Value = "networkError")]
        networkError,
        [EnumMember(Value = "protocolError")]
        protocolError,
        [EnumMember(Value = "internalError")]
        internalError,
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CDMCloudServicesRegistrationStepCompleted
    {
        [EnumMember(Value = "identification")]
        identification,
        [EnumMember(Value = "connectivityConfig")]
        connectivityConfig,
        [EnumMember(Value = "capabilitiesUpload")]
        capabilitiesUpload
    }
}

namespace CDMBaseObjects
{
    /// <summary>
    /// With no converter, Json.NET writes these as integers in declaration order (none = 0 through
    /// wpa2OrWpa3 = 6), so inserting or reordering members changes serialized values.
    /// </summary>
    public enum wpaVersion { none, wpa, wpa2, wpa3 ,  wpaOrWpa2 , auto , wpa2OrWpa3 }
}
