// Stand-in for the enums of the maker's driver installer Hp.PrintScanDoctor (the members the product names).
namespace Hp.PrintScanDoctor.Enums
{
    public enum StackType
    {
        WebPack
    }

    public enum PsdrResult
    {
        Success,
        Failed,
        PrinterDriverUpdateNotRequired,
        FailedInvalidInputParameters,
        FailedInvalidIPaddress,
        FailedInvalidUUID,
        FailedToCreatePrintQueue,
        FailedToDiscoverPrinter,
        FailedInternalError,
        FailedOperationTimedout,
        FailedDriverOnlyPackageNotAvailable,
        FailedToDownloadDriver,
        FailedFTPDriverVersionIsLower,
        DriverAlreadyUptoDate,
        FailedToExtractDriverArchive,
        FailedToStageDriver
    }
}
