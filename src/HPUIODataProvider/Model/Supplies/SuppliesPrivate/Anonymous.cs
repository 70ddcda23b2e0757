
/*
 * Lists 26 supply condition codes, numbered 0 to 25 with no gaps, each tied by EnumMember to a
 * camel-case string. By suffix the members fall into three kinds: Error, Warning and Inform. The
 * kinds are mixed together in the numbering rather than grouped.
 */
namespace HPUIODataProvider.Model.Supplies.SuppliesPrivate
{
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum Anonymous
    {
        
        /// <summary>
        /// InWrongSlotError is 0, so a value that is never set reads as this error. The enum has no
        /// neutral or "none" member.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "inWrongSlotError")]
        InWrongSlotError = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "sehoAtInsertionError")]
        SehoAtInsertionError = 1,
        
        /// <summary>
        /// Each wire string matches its member name letter for letter except for the case of the
        /// first letter. A renamed member must keep its EnumMember Value to stay compatible with
        /// data already serialized.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "incompatibleEror")]
        IncompatibleEror = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "notForwardCompatibleError")]
        NotForwardCompatibleError = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "shaidElectricalFailureError")]
        ShaidElectricalFailureError = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "startUpRoutineFailedError")]
        StartUpRoutineFailedError = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "startUpRoutineFailedAlteredError")]
        StartUpRoutineFailedAlteredError = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "cartridgeFailureError")]
        CartridgeFailureError = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "missingError")]
        MissingError = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "alteredCartridgeUsedForStartUpError")]
        AlteredCartridgeUsedForStartUpError = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "subscrpitonSupplyInstalledEarlyError")]
        SubscrpitonSupplyInstalledEarlyError = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "subscriptionSupplyNotAllowedError")]
        SubscriptionSupplyNotAllowedError = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unauthorizedError")]
        UnauthorizedError = 12,
        
        /// <summary>
        /// UsedNewCartridgeForStartupWarning (13) lies between the errors at 12 and 14, so no
        /// numeric range selects only errors. Classify members one by one.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "usedNewCartridgeForStartupWarning")]
        UsedNewCartridgeForStartupWarning = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "nonHpSupplyError")]
        NonHpSupplyError = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "inkSubNoRtpError")]
        InkSubNoRtpError = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "safeStopError")]
        SafeStopError = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "inReserveModeWarning")]
        InReserveModeWarning = 17,
        
        /// <summary>
        /// LowInform (18) lies between InReserveModeWarning (17) and RefilledInform (19), so the
        /// order of the numbers says nothing about severity.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "lowInform")]
        LowInform = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "refilledInform")]
        RefilledInform = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "maxTrialsReachedError")]
        MaxTrialsReachedError = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "singleCartridgeModeInform")]
        SingleCartridgeModeInform = 21,
        
        /// <summary>
        /// UnknownWarning (22) and UnknownError (23) are separate members, so a check for an
        /// unknown condition has to test both.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unknownWarning")]
        UnknownWarning = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "unknownError")]
        UnknownError = 23,
        
        /// <summary>
        /// VeryLowError (24) and VeryLowWarning (25) are separate members too, so a check for a
        /// very low supply needs both, plus LowInform if low counts as well.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "veryLowError")]
        VeryLowError = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "veryLowWarning")]
        VeryLowWarning = 25,
        
    }
}
