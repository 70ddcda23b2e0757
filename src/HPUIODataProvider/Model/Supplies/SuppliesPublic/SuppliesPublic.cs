/*
 * Maps a supplies report onto Newtonsoft.Json types: a SuppliesPublic root holds a version string
 * and a collection of SuppliesList entries, one per supply item. Each entry mixes free-form
 * strings with enum members that StringEnumConverter reads and writes by name. StateReasons is a
 * Collection whose elements go through the same converter. Every member uses Required.DisallowNull
 * with NullValueHandling.Ignore, so a key may be missing but not explicitly null when read, and
 * null reference members are dropped when written.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace HPUIODataProvider.Model.Supplies.SuppliesPublic
{
    using System = global::System;

    /// <summary>
    /// Declared separately from the class of the same name in the SuppliesPrivate namespace;
    /// SuppliesList binds to this one because it shares its namespace.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class StateReasons : global::System.Collections.ObjectModel.Collection<Anonymous>
    {
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class SuppliesList
    {
        [Newtonsoft.Json.JsonPropertyAttribute("itemId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ItemId { get; set; }

        /// <summary>
        /// Enum members such as SupplyType are never null, so they are always written; when the key
        /// is absent on read they keep the enum's default value, which cannot be told apart from
        /// that value sent explicitly.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("supplyType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SupplyType SupplyType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyColorCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ColorCode SupplyColorCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("productNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductNumber { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyState", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SupplyState SupplyState { get; set; }

        /// <summary>
        /// ItemConverterType applies StringEnumConverter to each element of the array rather than
        /// to the collection itself, so every reason is read and written by name.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("stateReasons", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public StateReasons StateReasons { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supportedSelectabilityNumbers", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupportedSelectabilityNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isTrial", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public IsTrial IsTrial { get; set; }

        /// <summary>
        /// IsSetup reuses the IsTrial enum type, so both flags accept the same set of names.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isSetup", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public IsTrial IsSetup { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("selectabilityNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SelectabilityNumber { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("selectabilitySubBrand", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SelectabilitySubBrand { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("brand", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Brand { get; set; }

        /// <summary>
        /// PercentLifeDisplay and WarrantyExpired are strings, so the serializer passes their text
        /// through without numeric or boolean parsing; any conversion is left to the code that
        /// reads them.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("percentLifeDisplay", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PercentLifeDisplay { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("warrantyExpired", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WarrantyExpired { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("iconHint", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public IconHint IconHint { get; set; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class SuppliesPublic
    {
        [Newtonsoft.Json.JsonPropertyAttribute("version", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Version { get; set; }

        /// <summary>
        /// The list may be absent, which leaves the property null, so code iterating it must check
        /// for null first; an empty JSON array yields an empty collection.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("suppliesList", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<SuppliesList> SuppliesList { get; set; }
    }
}
