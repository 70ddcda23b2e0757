/*
 * Three nested JSON classes read a lifetime count: LifetimeCounters holds printUsage, which holds
 * impressions, which holds total. Under DisallowNull each property may be absent but not null.
 */
namespace HPUIODataProvider.Model.DeviceUsage
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Impressions
    {
        /// <summary>
        /// Total is an int, so a JSON body without total leaves it at 0, the same as a real count
        /// of zero. A missing printUsage or impressions leaves that object null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Total { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class PrintUsage
    {
        [Newtonsoft.Json.JsonPropertyAttribute("impressions", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Impressions Impressions { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class LifetimeCounters
    {
        [Newtonsoft.Json.JsonPropertyAttribute("printUsage", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PrintUsage PrintUsage { get; set; }
    }
}
