/*
 * Declares Newtonsoft.Json data shapes for link records. Each Link carries an address or address
 * template, a state, a state reason, an encoding type and a list of Hints, and each Hints holds a
 * single enum Method. Enum members are read and written as their names through
 * StringEnumConverter, and null reference members are left out when writing. Links and
 * StateReasons are plain Collection subclasses, so a JSON array maps straight onto them.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace HPUIODataProvider.Model.Supplies.SuppliesPrivate
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Hints
    {
        /// <summary>
        /// A missing method key leaves the enum at its default value; DisallowNull only rejects an
        /// explicit JSON null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("method", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public HintsMethod Method { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Link
    {
        /// <summary>
        /// Rel is the one member here with Required.Default, so unlike the others it may arrive as
        /// an explicit JSON null without an error.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("rel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Rel { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("href", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Href { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("hrefTemplate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HrefTemplate { get; set; }

        /// <summary>
        /// State and StateReason are value types, so NullValueHandling.Ignore never omits them on
        /// write, and an absent key reads as the enum default.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("state", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public LinkState State { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("stateReason", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public LinkStateReason StateReason { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("enctype", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Enctype { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("hints", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<Hints> Hints { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Links : global::System.Collections.ObjectModel.Collection<Link>
    {
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class StateReasons : global::System.Collections.ObjectModel.Collection<Anonymous>
    {
    }
}
