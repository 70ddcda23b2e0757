using System.Runtime.Serialization;

namespace HPUIODataProvider.Model.SystemConfiguration
{
    /// <summary>
    /// Device language
    /// </summary>
    /// <remarks>
    /// ["ar", "bg", "ca", "cs", "da", "de", "el", "en", "en-EU", "es", "et", "eu", "fi", "fr", "fr-CA",
    /// "he", "hr", "hu", "id", "it", "ja", "jk", "ko", "lv", "lt", "ms", "nb", "nl", "nn", "no",
    /// "pl", "pt", "ro", "ru", "sk", "sl", "sv", "th", "tr", "uk", "zh-TW", "zh-CN"]
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum DeviceLanguage
    {
        /// <summary>
        /// Arabic
        /// </summary>
        [EnumMember(Value = "ar")]
        Ar = 0,

        /// <summary>
        /// Bulgarian
        /// </summary>
        [EnumMember(Value = "bg")]
        Bg = 1,

        /// <summary>
        /// Catalan
        /// </summary>
        [EnumMember(Value = "ca")]
        Ca = 2,

        /// <summary>
        /// Czech
        /// </summary>
        [EnumMember(Value = "cs")]
        Cs = 3,

        /// <summary>
        /// Danish
        /// </summary>
        [EnumMember(Value = "da")]
        Da = 4,

        /// <summary>
        /// German
        /// </summary>
        [EnumMember(Value = "de")]
        De = 5,

        /// <summary>
        /// Greek
        /// </summary>
        [EnumMember(Value = "el")]
        El = 6,

        /// <summary>
        /// English
        /// </summary>
        [EnumMember(Value = "en")]
        En = 7,

        /// <summary>
        /// English-Europe
        /// </summary>
        [EnumMember(Value = "en-EU")]
        EnEU = 8,

        /// <summary>
        /// Spanish
        /// </summary>
        [EnumMember(Value = "es")]
        Es = 9,

        /// <summary>
        /// Estonian
        /// </summary>
        [EnumMember(Value = "et")]
        Et = 10,

        /// <summary>
        /// Basque
        /// </summary>
        [EnumMember(Value = "eu")]
        Eu = 11,

        /// <summary>
        /// Finnish
        /// </summary>
        [EnumMember(Value = "fi")]
        Fi = 12,

        /// <summary>
        /// French
        /// </summary>
        [EnumMember(Value = "fr")]
        Fr = 13,

        /// <summary>
        /// French-Canada
        /// </summary>
        [EnumMember(Value = "fr-CA")]
        FrCA = 14,

        /// <summary>
        /// Hebrew
        /// </summary>
        [EnumMember(Value = "he")]
        He = 15,

        /// <summary>
        /// Croatian
        /// </summary>
        [EnumMember(Value = "hr")]
        Hr = 16,

        /// <summary>
        /// Hungarian
        /// </summary>
        [EnumMember(Value = "hu")]
        Hu = 17,

        /// <summary>
        /// Indonesian
        /// </summary>
        [EnumMember(Value = "id")]
        Id = 18,

        /// <summary>
        /// Italian
        /// </summary>
        [EnumMember(Value = "it")]
        It = 19,

        /// <summary>
        /// Japanese
        /// </summary>
        [EnumMember(Value = "ja")]
        Ja = 20,

        [EnumMember(Value = "jk")]
        Jk = 21,

        /// <summary>
        /// Korean
        /// </summary>
        [EnumMember(Value = "ko")]
        Ko = 22,

        /// <summary>
        /// Latvian
        /// </summary>
        [EnumMember(Value = "lv")]
        Lv = 23,

        /// <summary>
        /// Lithuanian
        /// </summary>
        [EnumMember(Value = "lt")]
        Lt = 24,

        /// <summary>
        /// Malay
        /// </summary>
        [EnumMember(Value = "ms")]
        Ms = 25,

        /// <summary>
        /// Norwegian (Bokmål)
        /// </summary>
        [EnumMember(Value = "nb")]
        Nb = 26,

        /// <summary>
        /// Dutch - Flemish
        /// </summary>
        [EnumMember(Value = "nl")]
        Nl = 27,

        /// <summary>
        /// Norwegian (Nynorsk)
        /// </summary>
        [EnumMember(Value = "nn")]
        Nn = 28,

        /// <summary>
        /// Norwegian
        /// </summary>
        [EnumMember(Value = "no")]
        No = 29,

        /// <summary>
        /// Polish
        /// </summary>
        [EnumMember(Value = "pl")]
        Pl = 30,

        /// <summary>
        /// Portuguese
        /// </summary>
        [EnumMember(Value = "pt")]
        Pt = 31,

        /// <summary>
        /// Romanian
        /// </summary>
        [EnumMember(Value = "ro")]
        Ro = 32,

        /// <summary>
        /// Russian
        /// </summary>
        [EnumMember(Value = "ru")]
        Ru = 33,

        /// <summary>
        /// Slovak
        /// </summary>
        [EnumMember(Value = "sk")]
        Sk = 34,

        /// <summary>
        /// Slovenian
        /// </summary>
        [EnumMember(Value = "sl")]
        Sl = 35,

        /// <summary>
        /// Swedish
        /// </summary>
        [EnumMember(Value = "sv")]
        Sv = 36,

        /// <summary>
        /// Thai
        /// </summary>
        [EnumMember(Value = "th")]
        Th = 37,

        /// <summary>
        /// Turkish
        /// </summary>
        [EnumMember(Value = "tr")]
        Tr = 38,

        /// <summary>
        /// Ukrainian
        /// </summary>
        [EnumMember(Value = "uk")]
        Uk = 39,

        /// <summary>
        /// Chinese-Taiwan
        /// </summary>
        [EnumMember(Value = "zh-TW")]
        ZhTW = 40,

        /// <summary>
        /// Chinese-China
        /// </summary>
        [EnumMember(Value = "zh-CN")]
        ZhCN = 41,
    }
}
