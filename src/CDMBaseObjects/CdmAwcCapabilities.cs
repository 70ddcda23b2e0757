using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

using CDMBaseObjects;

namespace CDMBaseObjects
{
    /// <summary>
    /// StringEnumConverter with EnumMember writes the text "2.4GHz" and "5GHz"; the leading
    /// underscore is there because a C# identifier can't start with a digit or contain a dot.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Band
    {
        [EnumMember(Value = "2.4GHz")]
        _2_4GHz,
        [EnumMember(Value = "5GHz")]
        _5GHz
    }

    /// <summary>
    /// The wire text comes from each EnumMember Value, so renaming a member alone leaves JSON
    /// unchanged, while changing a Value changes it.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum UserAuthenticationMethods
    {
        [EnumMember(Value = "pushbutton")]
        pushbutton,
        [EnumMember(Value = "pin")]
        pin,
        [EnumMember(Value = "adminPassword")]
        adminPassword
    }

    // AWC capabilities
    public partial class CDMAWCCapabilities
    {
        /// <summary>
        /// Version of the resource file.
        /// </summary>
        [JsonProperty("version")]
        public string version { get; set; }
        /// <summary>
        /// Represents the radio frequencies that are supported, IEEE802.11b not supported by One Time Setup
        /// </summary>
        [JsonProperty("supportedBands")]
        public ObservableCollection<Band> supportedBands { get; set; }
        /// <summary>
        /// Specific push button class used by this device include: “two-line4” is basic class using 2-line LCD as notification of PB status; 
        /// “two-line4WithOKButton” indicates 2-line LCD and OK button are both available for 802.11 OTS process, as notification and user action of PB status
        /// </summary>
        [JsonProperty("secureConfigPushbuttonClass")]
        public string secureConfigPushbuttonClass { get; set; }
        /// <summary>
        /// Specifies whether Setup token integration is supported by the printer
        /// </summary>
        [JsonProperty("tokenSupported")]
        public bool tokenSupported { get; set; }
        /// <summary>
        /// Specifies a comma separated ordered list of UI authN methods that a client MUST support
        /// </summary>
        [JsonProperty("supportedUserAuthenticationMethods", ItemConverterType = typeof(StringEnumConverter))]
        public ObservableCollection<UserAuthenticationMethods> supportedUserAuthenticationMethod { get; set; }
        /// <summary>
        /// Pin Label  location on the printer. Must be one of none, back, front, left, right, top, bottom, cartridgeAccessArea or documentation.
        /// </summary>
        [JsonProperty("pinLabelLocation")]
        public string pinLabelLocation { get; set; }

        /// <summary>
        /// this field is required to map to PC3: SecureConfigPushButton class
        /// </summary>
        public int secureConfigPushbuttonClassValue { get; set; }
    }

    /// <summary>
    /// Explicit numbers 1 to 9 leave 0 undefined, so an unset secureConfigPushbuttonClassValue
    /// matches no member. PushButtonClassType lists the same names from 0 in another order
    /// (lowEndLaser is 1 here and 2 there), so convert between them by name, never by casting.
    /// </summary>
    public enum PushbuttonClassType
    {
        lowEndLaser = 1,
        essential = 2,
        casual = 3,
        productive = 4,
        proSelect = 5,
        workflow = 6,
        superLowEndLaser = 7,
        superLowEndLaserMfp = 8,
        twoLineWithOK = 9
    }

}
