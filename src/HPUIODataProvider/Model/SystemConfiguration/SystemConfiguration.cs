/*
 * Describes a device's configuration record for Newtonsoft.Json as a flat set of text fields plus
 * two enum members, DeviceLanguage and CountryRegion, that StringEnumConverter reads and writes by
 * name. Every member uses Required.DisallowNull with NullValueHandling.Ignore, so keys may be
 * absent but not explicitly null when read, and null strings are omitted when written.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace HPUIODataProvider.Model.SystemConfiguration
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class SystemConfiguration
    {
        [Newtonsoft.Json.JsonPropertyAttribute("version", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Version { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("assetNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AssetNumber { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("companyName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CompanyName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("companyContact", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CompanyContact { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("deviceLocation", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceLocation { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("deviceDescription", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceDescription { get; set; }

        /// <summary>
        /// A language name the enum does not define makes deserialization fail, because
        /// StringEnumConverter accepts only the enum's names or values; an absent key leaves the
        /// enum default.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("deviceLanguage", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DeviceLanguage DeviceLanguage { get; set; }

        /// <summary>
        /// CountryRegion follows the same rules, so a new region name has to exist in the enum
        /// before it can be read.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("countryRegion", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CountryRegion CountryRegion { get; set; }
    }
}
