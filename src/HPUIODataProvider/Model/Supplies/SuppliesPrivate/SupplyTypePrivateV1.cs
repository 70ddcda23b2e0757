namespace HPUIODataProvider.Model.Supplies.SuppliesPrivate
{
    using System = global::System;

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
    }
}
