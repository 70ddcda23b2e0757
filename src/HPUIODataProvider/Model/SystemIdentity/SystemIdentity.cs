/*
 * Two classes read a device's identity JSON. SystemIdentity holds six string fields and a
 * makeAndModel object, and MakeAndModel holds that object's single name. Each key may be absent,
 * which leaves its property null, but under DisallowNull no value may be JSON null.
 */
namespace HPUIODataProvider.Model.SystemIdentity
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class MakeAndModel
    {
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class SystemIdentity
    {
        /// <summary>
        /// Every field stays a string as sent, so versions and numbers are neither parsed nor
        /// checked.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("firmwareVersion", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirmwareVersion { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("serialNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SerialNumber { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("serviceId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("productNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductNumber { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("deviceUuid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceUuid { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("countryRegion", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CountryRegion { get; set; }

        /// <summary>
        /// The model name sits one level down, so {"makeAndModel":{"name":"X"}} yields
        /// MakeAndModel.Name "X". Without that key MakeAndModel is null and must be checked before
        /// Name is read.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("makeAndModel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MakeAndModel MakeAndModel { get; set; }
    }
}
