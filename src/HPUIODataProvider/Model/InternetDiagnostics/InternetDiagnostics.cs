/*
 * Reads an internet diagnostics result as two free strings, state and failureReason. Neither is
 * checked against a list, and either stays null when its key is absent.
 */
namespace HPUIODataProvider.Model.InternetDiagnostics
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class InternetDiagnostics
    {
        [Newtonsoft.Json.JsonPropertyAttribute("state", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string State { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("failureReason", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FailureReason { get; set; }
    }
}
