/*
 * Models a per-colour supply assessment for Newtonsoft.Json. The SupplyAssessment root carries a
 * version, an insertion count, a set identifier and a SupplyStates object, and the keys K, C, M
 * and Y of that object each map to a class of the same name. The four colour classes have
 * identical members, including a nested LaserDetailInfo shared by all of them, so a change to one
 * colour shape is not picked up by the other three. Root and SupplyStates members use
 * Required.Default, whereas every colour and LaserDetailInfo member uses Required.DisallowNull.
 * Integer members read as zero when their key is absent.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace HPUIODataProvider.Model.SupplyAssessment
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class C
    {
        /// <summary>
        /// ColorCode is a plain string rather than an enum, so any text is accepted when read; the
        /// SupplyStates key, not this value, decides which class an entry lands in.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("colorCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ColorCode { get; set; }

        /// <summary>
        /// Pct10LevelRemaining and PctLevelRemaining are int, so an absent key reads as 0, the same
        /// as a reported 0, and a number outside the Int32 range fails deserialization; no narrower
        /// range is enforced here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("pct10LevelRemaining", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Pct10LevelRemaining { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyModelType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplyModelType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyModelId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplyModelId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("pctLevelRemaining", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PctLevelRemaining { get; set; }

        /// <summary>
        /// TotalImpressionCount is an Int32, so a count above 2,147,483,647 in the JSON fails to
        /// deserialize rather than wrapping.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("totalImpressionCount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TotalImpressionCount { get; set; }

        /// <summary>
        /// IsRefill and FirstInsertedBelowThreshold are typed as strings, not bool, so the
        /// serializer does no boolean parsing and any check on them compares text.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isRefill", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IsRefill { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("firstInsertedBelowThreshold", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstInsertedBelowThreshold { get; set; }

        /// <summary>
        /// Region here is an int while LaserDetailInfo.RegionCode is a string; the two are read
        /// independently and nothing in these types ties them together.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("region", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Region { get; set; }

        /// <summary>
        /// LaserDetailInfo is a reference member: when the key is missing it stays null, so code
        /// reading its fields must check it first, while an explicit JSON null is rejected.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("laserDetailInfo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LaserDetailInfo LaserDetailInfo { get; set; }
    }

    /// <summary>
    /// K has exactly the members of C, M and Y, with the same JSON names and rules; SupplyStates
    /// stores it under the key K.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class K
    {
        [Newtonsoft.Json.JsonPropertyAttribute("colorCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ColorCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("pct10LevelRemaining", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Pct10LevelRemaining { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyModelType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplyModelType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyModelId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplyModelId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("pctLevelRemaining", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PctLevelRemaining { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("totalImpressionCount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TotalImpressionCount { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isRefill", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IsRefill { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("firstInsertedBelowThreshold", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstInsertedBelowThreshold { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("region", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Region { get; set; }

        /// <summary>
        /// Each colour class points at the single LaserDetailInfo type, so a change to that class
        /// affects all four colours at once.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("laserDetailInfo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LaserDetailInfo LaserDetailInfo { get; set; }
    }

    /// <summary>
    /// LaserDetailInfo holds mostly string members; only RawPlr is numeric, so it is the only field
    /// that reads as 0 when absent instead of null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class LaserDetailInfo
    {
        [Newtonsoft.Json.JsonPropertyAttribute("rawPlr", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int RawPlr { get; set; }

        /// <summary>
        /// Model and ModelLife are strings, so any numeric content in ModelLife is not parsed here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("model", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Model { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("modelLife", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ModelLife { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("regionCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RegionCode { get; set; }

        /// <summary>
        /// ManufactureDate is a string rather than DateTime, so this type enforces no date format
        /// on its text.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("manufactureDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ManufactureDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("serialNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// UsedBit and CartridgePolicy are strings too, so any flag or code they carry is left for
        /// the reader of the object to interpret.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("usedBit", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UsedBit { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("cartridgePolicy", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CartridgePolicy { get; set; }

        /// <summary>
        /// The C# name EMB differs in case from its JSON key emb; JsonProperty maps them
        /// explicitly, so renaming the C# property does not change the wire format.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("emb", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EMB { get; set; }
    }

    /// <summary>
    /// M repeats the C member set unchanged and sits under key M in SupplyStates.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class M
    {
        [Newtonsoft.Json.JsonPropertyAttribute("colorCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ColorCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("pct10LevelRemaining", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Pct10LevelRemaining { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyModelType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplyModelType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyModelId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplyModelId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("pctLevelRemaining", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PctLevelRemaining { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("totalImpressionCount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TotalImpressionCount { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isRefill", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IsRefill { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("firstInsertedBelowThreshold", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstInsertedBelowThreshold { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("region", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Region { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("laserDetailInfo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LaserDetailInfo LaserDetailInfo { get; set; }
    }

    /// <summary>
    /// Unlike the colour classes, these root members use Required.Default, so the reference members
    /// may be missing or explicitly null; SupplyInsertionCount, an int, may be missing, but a JSON
    /// null still cannot be stored in it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class SupplyAssessment
    {
        [Newtonsoft.Json.JsonPropertyAttribute("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Version { get; set; }

        /// <summary>
        /// SupplyStates is null when its key is absent or null, so code reaching K, C, M or Y must
        /// check both levels.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("supplyStates", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SupplyStates SupplyStates { get; set; }

        /// <summary>
        /// SupplyInsertionCount reads as 0 when absent, so a zero does not show whether the count
        /// was reported.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("supplyInsertionCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int SupplyInsertionCount { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplySetId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplySetId { get; set; }
    }

    /// <summary>
    /// Each colour is optional: an absent or null key leaves that property null, so a payload
    /// reporting only K yields null C, M and Y.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class SupplyStates
    {
        /// <summary>
        /// Newtonsoft.Json falls back to a case-insensitive match when no exact key matches, so a
        /// lower-case k would also bind here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("K", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public K K { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("C", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public C C { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("M", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public M M { get; set; }

        /// <summary>
        /// Writing with NullValueHandling.Ignore drops null colours, so a round trip keeps only the
        /// colours that were present.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Y", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Y Y { get; set; }
    }

    /// <summary>
    /// Y matches C, K and M member for member and is stored under key Y.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    internal class Y
    {
        [Newtonsoft.Json.JsonPropertyAttribute("colorCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ColorCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("pct10LevelRemaining", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Pct10LevelRemaining { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyModelType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplyModelType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("supplyModelId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupplyModelId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("pctLevelRemaining", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PctLevelRemaining { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("totalImpressionCount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int TotalImpressionCount { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isRefill", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IsRefill { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("firstInsertedBelowThreshold", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstInsertedBelowThreshold { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("region", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Region { get; set; }

        /// <summary>
        /// As in the other colour classes, a missing laserDetailInfo key leaves this property null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("laserDetailInfo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LaserDetailInfo LaserDetailInfo { get; set; }
    }
}
