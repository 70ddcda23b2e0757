namespace IXVEVO.AppData
{
    /// <summary>
    /// The application's data for this run: the printer the user selected, the packages chosen
    /// for download and what the driver installation recorded.
    /// </summary>
    public interface IAppInstanceData
    {
        Printer SelectedPrinter { get; }
        /// <summary>
        /// Set from the queue that was created or found. IsPrintQueueInstalled matches installed
        /// queue names against it.
        /// </summary>
        string InstalledPrintQueueName { get; set; }
        string DriverFailureResponse { get; set; }
        /// <summary>
        /// Null when nothing was chosen, and then no download starts.
        /// </summary>
        SoftwarePackage SelectedUSSPackageForDownload { get; }
        SoftwarePackage SelectedUFDPackageForDownload { get; }
    }
}
