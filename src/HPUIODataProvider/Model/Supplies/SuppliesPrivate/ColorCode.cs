
/*
 * Lists 21 supply color codes, numbered 0 to 20, each with its wire string. Most are single
 * letters, seven are two-letter codes, and CMY, KCM and CMYK combine several letters.
 */
namespace HPUIODataProvider.Model.Supplies.SuppliesPrivate
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// colorcode
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum ColorCode
    {
        
        /// <summary>
        /// B is 0, so a color code that is never set reads as B.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "B")]
        B = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "C")]
        C = 1,
        
        /// <summary>
        /// The wire strings follow no single case rule. dg, lc, lg and lm are all lowercase, and mK
        /// and pK begin in lowercase. The serialized text therefore differs from the member name
        /// for Dg, Lc, Lg, Lm, MK and PK.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "dg")]
        Dg = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "E")]
        E = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "G")]
        G = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "GN")]
        GN = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "K")]
        K = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "lc")]
        Lc = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "lg")]
        Lg = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "lm")]
        Lm = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "M")]
        M = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "mK")]
        MK = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "O")]
        O = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "pK")]
        PK = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "R")]
        R = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "V")]
        V = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Y")]
        Y = 16,
        
        /// <summary>
        /// CMY, KCM and CMYK are whole members, not combined flags. The enum has no Flags attribute
        /// and its values are sequential, so OR-ing single letters never produces them.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "CMY")]
        CMY = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "KCM")]
        KCM = 18,
        
        /// <summary>
        /// S (19) lies between KCM (18) and CMYK (20), so the combined codes do not form a
        /// contiguous numeric range.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "S")]
        S = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "CMYK")]
        CMYK = 20,
        
    }
}
