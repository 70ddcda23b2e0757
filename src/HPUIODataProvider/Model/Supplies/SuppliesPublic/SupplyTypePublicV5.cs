namespace HPUIODataProvider.Model.Supplies.SuppliesPublic
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum Anonymous
    {
        [System.Runtime.Serialization.EnumMember(Value = "inWrongSlotError")]
        InWrongSlotError = 0,

        [System.Runtime.Serialization.EnumMember(Value = "sehoAtInsertionError")]
        SehoAtInsertionError = 1,

        [System.Runtime.Serialization.EnumMember(Value = "incompatibleEror")]
        IncompatibleEror = 2,

        [System.Runtime.Serialization.EnumMember(Value = "notForwardCompatibleError")]
        NotForwardCompatibleError = 3,

        [System.Runtime.Serialization.EnumMember(Value = "shaidElectricalFailureError")]
        ShaidElectricalFailureError = 4,

        [System.Runtime.Serialization.EnumMember(Value = "startUpRoutineFailedError")]
        StartUpRoutineFailedError = 5,

        [System.Runtime.Serialization.EnumMember(Value = "startUpRoutineFailedAlteredError")]
        StartUpRoutineFailedAlteredError = 6,

        [System.Runtime.Serialization.EnumMember(Value = "cartridgeFailureError")]
        CartridgeFailureError = 7,

        [System.Runtime.Serialization.EnumMember(Value = "missingError")]
        MissingError = 8,

        [System.Runtime.Serialization.EnumMember(Value = "alteredCartridgeUsedForStartUpError")]
        AlteredCartridgeUsedForStartUpError = 9,

        [System.Runtime.Serialization.EnumMember(Value = "subscrpitonSupplyInstalledEarlyError")]
        SubscrpitonSupplyInstalledEarlyError = 10,

        [System.Runtime.Serialization.EnumMember(Value = "subscriptionSupplyNotAllowedError")]
        SubscriptionSupplyNotAllowedError = 11,

        [System.Runtime.Serialization.EnumMember(Value = "unauthorizedError")]
        UnauthorizedError = 12,

        [System.Runtime.Serialization.EnumMember(Value = "usedNewCartridgeForStartupWarning")]
        UsedNewCartridgeForStartupWarning = 13,

        [System.Runtime.Serialization.EnumMember(Value = "nonHpSupplyError")]
        NonHpSupplyError = 14,

        [System.Runtime.Serialization.EnumMember(Value = "inkSubNoRtpError")]
        InkSubNoRtpError = 15,

        [System.Runtime.Serialization.EnumMember(Value = "safeStopError")]
        SafeStopError = 16,

        [System.Runtime.Serialization.EnumMember(Value = "inReserveModeWarning")]
        InReserveModeWarning = 17,

        [System.Runtime.Serialization.EnumMember(Value = "lowInform")]
        LowInform = 18,

        [System.Runtime.Serialization.EnumMember(Value = "refilledInform")]
        RefilledInform = 19,

        [System.Runtime.Serialization.EnumMember(Value = "maxTrialsReachedError")]
        MaxTrialsReachedError = 20,

        [System.Runtime.Serialization.EnumMember(Value = "singleCartridgeModeInform")]
        SingleCartridgeModeInform = 21,

        [System.Runtime.Serialization.EnumMember(Value = "unknownWarning")]
        UnknownWarning = 22,

        [System.Runtime.Serialization.EnumMember(Value = "unknownError")]
        UnknownError = 23,

        [System.Runtime.Serialization.EnumMember(Value = "veryLowError")]
        VeryLowError = 24,

        [System.Runtime.Serialization.EnumMember(Value = "veryLowWarning")]
        VeryLowWarning = 25,

        [System.Runtime.Serialization.EnumMember(Value = "none")]
        None = 26,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum ColorCode
    {
        [System.Runtime.Serialization.EnumMember(Value = "B")]
        B = 0,

        [System.Runtime.Serialization.EnumMember(Value = "C")]
        C = 1,

        [System.Runtime.Serialization.EnumMember(Value = "dg")]
        Dg = 2,

        [System.Runtime.Serialization.EnumMember(Value = "E")]
        E = 3,

        [System.Runtime.Serialization.EnumMember(Value = "G")]
        G = 4,

        [System.Runtime.Serialization.EnumMember(Value = "GN")]
        GN = 5,

        [System.Runtime.Serialization.EnumMember(Value = "K")]
        K = 6,

        [System.Runtime.Serialization.EnumMember(Value = "lc")]
        Lc = 7,

        [System.Runtime.Serialization.EnumMember(Value = "lg")]
        Lg = 8,

        [System.Runtime.Serialization.EnumMember(Value = "lm")]
        Lm = 9,

        [System.Runtime.Serialization.EnumMember(Value = "M")]
        M = 10,

        [System.Runtime.Serialization.EnumMember(Value = "mK")]
        MK = 11,

        [System.Runtime.Serialization.EnumMember(Value = "O")]
        O = 12,

        [System.Runtime.Serialization.EnumMember(Value = "pK")]
        PK = 13,

        [System.Runtime.Serialization.EnumMember(Value = "R")]
        R = 14,

        [System.Runtime.Serialization.EnumMember(Value = "V")]
        V = 15,

        [System.Runtime.Serialization.EnumMember(Value = "Y")]
        Y = 16,

        [System.Runtime.Serialization.EnumMember(Value = "CMY")]
        CMY = 17,

        [System.Runtime.Serialization.EnumMember(Value = "KCM")]
        KCM = 18,

        [System.Runtime.Serialization.EnumMember(Value = "S")]
        S = 19,

        [System.Runtime.Serialization.EnumMember(Value = "CMYK")]
        CMYK = 20,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.26.0 (Newtonsoft.Json v9.0.0.0)")]
    public enum SupplyType
    {
        [System.Runtime.Serialization.EnumMember(Value = "inkCartridge")]
        InkCartridge = 0,

        [System.Runtime.Serialization.EnumMember(Value = "tonerCartridge")]
        TonerCartridge = 1,

        [System.Runtime.Serialization.EnumMember(Value = "printHead")]
        PrintHead = 2,

        [System.Runtime.Serialization.EnumMember(Value = "inkCollectionUnit")]
        InkCollectionUnit = 3,

        [System.Runtime.Serialization.EnumMember(Value = "preventativeMaintenanceKit")]
        PreventativeMaintenanceKit = 4,

        [System.Runtime.Serialization.EnumMember(Value = "maintenanceCartridge")]
        MaintenanceCartridge = 5,

        [System.Runtime.Serialization.EnumMember(Value = "imageTransferBelt")]
        ImageTransferBelt = 6,

        [System.Runtime.Serialization.EnumMember(Value = "fuser")]
        Fuser = 7,

        [System.Runtime.Serialization.EnumMember(Value = "developer")]
        Developer = 8,

        [System.Runtime.Serialization.EnumMember(Value = "imageDrum")]
        ImageDrum = 9,

        [System.Runtime.Serialization.EnumMember(Value = "mpForwardRoller")]
        MpForwardRoller = 10,

        [System.Runtime.Serialization.EnumMember(Value = "mpPickupRoller")]
        MpPickupRoller = 11,

        [System.Runtime.Serialization.EnumMember(Value = "trayPickupRoller")]
        TrayPickupRoller = 12,

        [System.Runtime.Serialization.EnumMember(Value = "forwardRoller")]
        ForwardRoller = 13,

        [System.Runtime.Serialization.EnumMember(Value = "seperationRoller")]
        SeperationRoller = 14,

        [System.Runtime.Serialization.EnumMember(Value = "adfPickupRoller")]
        AdfPickupRoller = 15,

        [System.Runtime.Serialization.EnumMember(Value = "adfReverseRoller")]
        AdfReverseRoller = 16,

        [System.Runtime.Serialization.EnumMember(Value = "staples")]
        Staples = 17,

        [System.Runtime.Serialization.EnumMember(Value = "transferRoller")]
        TransferRoller = 18,

        [System.Runtime.Serialization.EnumMember(Value = "paperTransferBelt")]
        PaperTransferBelt = 19,

        [System.Runtime.Serialization.EnumMember(Value = "tonerCollectionUnit")]
        TonerCollectionUnit = 20,

        [System.Runtime.Serialization.EnumMember(Value = "ptbTcu")]
        PtbTcu = 21,

        [System.Runtime.Serialization.EnumMember(Value = "imageTransferKit")]
        ImageTransferKit = 22,
    }
}
