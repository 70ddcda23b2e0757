namespace HPUIODataProvider.Model.Alerts {
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Alert {
        
        [JsonProperty("id", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public double Id { get; set; }
        
        [JsonProperty("category", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Category { get; set; }
        
        [JsonProperty("instanceId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string InstanceId { get; set; }
        
        [JsonProperty("sequenceNum", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public int SequenceNum { get; set; }
        
        [JsonProperty("dateTime", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public System.DateTime DateTime { get; set; }
        
        [JsonProperty("severity", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Severity { get; set; }
        
        [JsonProperty("priority", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public int Priority { get; set; }
        
        [JsonProperty("stringId", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public int StringId { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Alerts {
        
        [JsonProperty("version", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public string Version { get; set; }
        
        [JsonProperty("alerts", Required=Newtonsoft.Json.Required.DisallowNull, NullValueHandling=NullValueHandling.Ignore)]
        public System.Collections.Generic.List<Alert> alerts { get; set; }
    }
}
