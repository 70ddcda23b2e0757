
/*
 * Lists the units a supply life value can be measured in, such as pixels, dots, impressions,
 * cycles, pages, percent, volume and mass, each with its wire string.
 */
namespace HPUIODataProvider.Model.Supplies.SuppliesPrivate
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Unit Of Measure
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum LifeUnit
    {
        
        /// <summary>
        /// Pixels is 0, so a life value whose unit was never set reads as pixels.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "pixels")]
        Pixels = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "milligrams")]
        Milligrams = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "dots")]
        Dots = 2,
        
        /// <summary>
        /// Scaled units sit next to their base units as separate members, such as Dots (2) and
        /// ThousandsOfDots (3), or Impressions (4) and HundredImpressions (5). Two life values are
        /// directly comparable only when their unit members are the same.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "thousandsOfDots")]
        ThousandsOfDots = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "impressions")]
        Impressions = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "hundredImpressions")]
        HundredImpressions = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "cycles")]
        Cycles = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "pages")]
        Pages = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "percent")]
        Percent = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "milliliters")]
        Milliliters = 9,
        
        /// <summary>
        /// Microliters (10) is the last member, so a unit added after it leaves every existing
        /// number unchanged.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "microliters")]
        Microliters = 10,
        
    }
}
