/*
 * Four enums name the parts of a telemetry event: the control clicked, the card shown, the kind of
 * UI action and the event category. None of them sets numbers or attributes.
 */
namespace CDMTelemetry
{
    // The member names become event strings (ToString), so they match the CDM telemetry names.
    public enum ClickEvent
    {
        /// <summary>
        /// Members are numbered from 0 in order, so Unknown is the default value. Inserting a
        /// member shifts the numbers of every later one wherever a number, rather than the name, is
        /// kept.
        /// </summary>
        Unknown,
        AddPrinter,
        InstantInkTile,
        SuppliesTile,
        PrintablesTile,
        ShortcutsTile,
        SoftFaxTile,
        PrintPhotosTile,
        PrintDocumentsTile,
        ScanTile,
        HelpTile,
        SettingsTile,
        SmartClickTile,
        ScanPrintButton,
        PrintButton,
        PaasCard,
        OrderDetails,
        CompleteSetup,
        FeatureUnavailable,
        FeatureUnavailableOk,
        DynamicSupplyTile,
        DynamicSupplyTileDisplayed,
        GetSupportButton,
        GetSupportDiagnoseAndFix,
        GetSupportMorehelp,
        CloudScansTile,
        ODErrorScreen,
        ODErrorExitSetupButton
    }

    public enum CardType
    {
        Unknown,
        Paas,
        AddPrinter
    }

    public enum SimpleUiAction
    {
        ScreenDisplayed,
        ModuleDisplayed,
        ModalWindowDisplayed,
        ControlDisplayed,
        ControlButtonClicked,
        ControlTileClicked,
        ControlHyperLinkClicked
    }

    /// <summary>
    /// These members are lower camel case, unlike the other enums, and their text keeps that
    /// casing.
    /// </summary>
    public enum CDMTelemetryEventCategory
    {
        simpleUi,
        scanAcquireTask,
        classicLedm,
        printBasicTask,
        imageAcquireTask,
        printerDiscoveryList,
        hpcLoginSummary,
        printQueueInfo,
        smartTaskSummary,
        simpleTask,
        deviceSetupSummary
    }
}
