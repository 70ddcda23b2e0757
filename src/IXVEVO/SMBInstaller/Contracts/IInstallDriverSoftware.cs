using System.Threading.Tasks;

namespace IXVEVO.SMBInstaller.Contracts
{
    /// <summary>
    /// Only the print install is asynchronous and must be awaited, while the scan and fax installs
    /// finish before returning their result, so implementers must keep these return types for
    /// callers to rely on.
    /// </summary>
    public interface IInstallDriverSoftware
    {
        /// <summary>
        /// Installs the software using the following steps
        /// Install importdriver file (implorder.exe)
        /// Install the print driver using the following steps
        ///     Retrieve the device model and URI 
        ///     Download the UFD using the print driver URI 
        ///     Install the UFD driver
        ///     Configure the print que and rename as necessary
        /// </summary>
        Task<bool> InstallPrintDriverSoftware();

        /// <summary>
        /// Installs the scan driver software using the following steps
        ///     Locate the scan driver that is stored locally - embedded in a zip file
        ///     Install the driver silently
        ///     NOTE:  The driver includes some required .dlls
        ///     which ship with the Windows10 SOs and some that do not.
        ///     When the application uses
        ///     the scan driver, it is expected the required .dlls are available.
        ///     NOTE:  This driver is IP only not UR/ UFD
        /// 
        /// This driver installs either a regular driver or a secure driver
        /// If the driver installs successfully the method returns true 
        /// otherwise it returns false and the caller must determine what
        /// to do. The DownloadDriverSystemTray will tell the user to open the
        /// IXVEVO Support app and download the driver
        /// </summary>
        bool InstallScanDriverSoftware();

        /// <summary>
        /// Installs the Fax driver software using the following steps
        ///     Get the port number from the Manifest file
        ///     Locate the correct driver file
        ///     Install the driver
        ///     NOTE:  The driver includes some required .dlls
        ///     which ship with the Windows10 SOs and some that do not.
        ///     When the application uses
        ///     the Fax driver, it is expected the required .dlls are available.
        /// NOTE:  This driver is IP driver only not UR/ UFD
        /// If the driver installs successfully the method returns true 
        /// otherwise it returns false and the caller must determine what
        /// to do. The DownloadDriverSystemTray will tell the user to open the
        /// IXVEVO Support app and download the driver
        /// </summary>
        bool InstallFaxDriverSoftware();
        bool IsPrintQueueInstalled();
        /// <summary>
        /// Both download methods return void, so a caller gets no success result from the return
        /// value and can only see a failure if an exception is thrown.
        /// </summary>
        void DownloadUSS();
        void DownloadUFD();
        bool IsPrintQueueAlreadyInstalled();
        bool CheckUSBPrintQueueWin10();
        bool RetryUSSDeviceInstallationFailure();
        /// <summary>
        /// The count is a plain int, so implementers decide whether zero or a negative value means
        /// something.
        /// </summary>
        int PrintTestPageCount();
    }
}
