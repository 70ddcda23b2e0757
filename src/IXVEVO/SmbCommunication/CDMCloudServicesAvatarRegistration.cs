using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace IXVEVO.SmbCommunication
{
    /// <summary>
    /// CDM Cloud Services Avatar Registration resource -/cdm/cloudServices/avatarRegistration
    /// </summary>
    public class CDMCloudServicesAvatarRegistration
    {
        /// <summary>
        /// REQUIRED
        /// Version of the resource file.
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// REQUIRED
        /// Setting and inactive device printers
        /// Default Value for CPI: false
        /// </summary>
        public bool cloudServicesEnabled { get; set; }

        /// <summary>
        /// OPTIONAL
        /// Needed For IXVEVO Printers and to display the device in certain ux and to send additional data to Cloud
        /// </summary>
        public string platformIdentifier { get; set; }  

        /// <summary>
        /// REQUIRED
        /// Device Printer Enable/Disable state; this will tell the setup why device printer is disabled.
        /// For CPI this will value should be "Disabled_By_Embedded_UI"
        /// </summary>
        [JsonProperty("cloudServicesReason", ItemConverterType = typeof(StringEnumConverter))]
        public CDMCloudServicesReason cloudServicesReason { get; set; }

        /// <summary>
        /// OPTIONAL
        /// List of app level APIs that are supported for this resource file and also displayed on UX.
        /// Only for IXVEVO design avatar
        /// </summary>
        public List<CDMLinks> links { get; set; }

        /// <summary>
        /// OPTIONAL
        /// Wifi transition data, Required only when Avatar needs to support device printer re-register & Avatar claim flow.
        /// </summary>
        public CDMCloudServicesRegistration registration { get; set; }

    }

    /// <summary>
    /// Sent as the registration member of the avatar registration resource. Its two nullable fields
    /// carry NullValueHandling.Ignore, so when left null their keys are left out of the JSON rather
    /// than written as null. The other members follow the serializer's own null handling.
    /// </summary>
    public class CDMCloudServicesRegistration
    {
        /// <summary>
        /// REQUIRED
        /// This value will provide the registration state like registered, Registering & Deregistered
        /// Default value for CPI device : Deregistered
        /// </summary>
        [JsonProperty("registrationState", ItemConverterType = typeof(StringEnumConverter))]
        public CDMCloudServicesRegistrationState registrationState { get; set; }

        /// <summary>
        /// OPTIONAL
        /// This value will provide why the device is transitioning to registration or why device in current state
        /// CurrentLocale_Changed - Device transition to reregistration because of locale change
        /// AVATAR_CLAIM - device transition to Registering state after claim
        /// We can ignore the value mostly, Optional value.
        /// </summary>
        [JsonProperty("registrationStateReason", ItemConverterType = typeof(StringEnumConverter), NullValueHandling = NullValueHandling.Ignore)]
        public CDMCloudServicesRegistrationStateReason? registrationStateReason { get; set; }

        /// <summary>
        /// OPTIONAL
        /// This value is dedicated to provide step info during Avatar wifi transition. mostly optional
        /// Provide different step to enable avatar UX like claim wait screen placing,
        /// In general if none provided media_connected will be consider default.
        /// </summary>
        [JsonProperty("registrationStepCompleted", ItemConverterType = typeof(StringEnumConverter), NullValueHandling = NullValueHandling.Ignore)]
        public CDMCloudServicesRegistrationStepCompleted? registrationStepCompleted { get; set; }

        /// <summary>
        /// Default Value for CPI: Deregistered
        /// This value will provide the signalling state like Connected, Connecting, Connected
        /// </summary>
        [JsonProperty("signalingConnectionState", ItemConverterType = typeof(StringEnumConverter))]
        public CDMCloudServicesRegistrationSignalingConnectionState signalingConnectionState { get; set; }

        /// <summary>
        /// Claim link.
        /// This will provide claim link required for AVATAR_CLAIM and HPConnect to claim device.
        /// </summary>
        public List<CDMLinks> links { get; set; }
    }

    /// <summary>
    /// API To Cloud/Client -/cdm/cloudServices/newRegistration/
    /// </summary>
    public class CDMCloudServicesNewRegistrationPayload
    {
        /// <summary>
        /// REQUIRED
        /// Version of the resource file.
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// REQUIRED, PelePI
        /// This value is to provide app level info why setup initiated registration.
        /// </summary>
        public string registrationTriggeredBy { get; set; }

    }

    /// <summary>
    /// Used both for the resource's app level links and for the claim links under registration.
    /// With no JsonProperty given, Newtonsoft uses member names as written, so these lowercase
    /// names are the JSON keys, and renaming one changes the wire format.
    /// </summary>
    public class CDMLinks
    {
        public string rel { get; set; }
        public string href { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until set, and a received link without hints leaves
        /// it null. Readers should check it before enumerating.
        /// </summary>
        public List<CDMHints> hints { get; set; }
    }

    public class CDMHints
    {
        /// <summary>
        /// Kept as a free string, with no check limiting it to known HTTP verbs or to a casing.
        /// </summary>
        public string method { get; set; }
    }
}
