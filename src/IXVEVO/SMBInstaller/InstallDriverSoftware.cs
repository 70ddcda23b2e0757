/*
 * Installs software for the printer selected in the shared app data: a print driver through the
 * PrintScanDoctor library, and scan and fax software by running downloaded setup programs and then
 * watching the installer process each one starts. During each install a background loop estimates
 * progress from elapsed time and publishes DownloadUSSMessage percentages on the event aggregator,
 * with a final 100 when the watched step ends (for the print driver, only on success). Results and
 * failure texts are written back to the shared app data as InstalledPrintQueueName and
 * DriverFailureResponse. DownloadUSS or DownloadUFD must run before the matching scan or fax
 * install, because they set the setup path and the package size those installs read. The lookup
 * methods search installed print queues by display name, UUID or device id.
 */
using Caliburn.Micro;
using IXVEVO.AppData;
using IXVEVO.Common.Contracts;
using IXVEVO.SMBInstaller.Contracts;
using Hp.PrintScanDoctor;
using Hp.PrintScanDoctor.Enums;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;


namespace IXVEVO.SMBInstaller
{
    /// <summary>
    /// Holds setup paths and a package size between the download and install calls, so the same
    /// instance must serve both; printer details are read from IAppInstanceData.SelectedPrinter
    /// each time a method runs.
    /// </summary>
    public class InstallDriverSoftware : IInstallDriverSoftware
    {
        // for logging, a unique name in our application for this source file/class
        private static readonly Logger _log = LogManager.GetLogger("EasyStart.InstallPrintDriver");
        /// <summary>
        /// Shared state holding the selected printer, the selected packages and the results this
        /// class writes back, such as InstalledPrintQueueName and DriverFailureResponse.
        /// </summary>
        private readonly IAppInstanceData _appInstanceData;
        private readonly ISoftwareDownloadManager _softwareDownloadManager;
        private readonly IConfigManager _configManager;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Package size in bytes, written by whichever of DownloadUSS or DownloadUFD ran last and
        /// used by both installers as the base of their simulated progress; for example a 150 MB
        /// package gives 157,286,400.
        /// </summary>
        private long _totalPackageSize;
        private long _currentInstalledSize;
        private int _installSpeed = 102400;
        /// <summary>
        /// Full path of the downloaded scan setup program, set by DownloadUSS; while it is still
        /// empty, InstallUSS rejects it and returns -1.
        /// </summary>
        private string appToLaunch = "";
        /// <summary>
        /// Full path of the downloaded fax setup program, set by DownloadUFD and passed to
        /// InstallUFD, which starts it without checking the file first; a start failure there ends
        /// as -1.
        /// </summary>
        private string faxToLaunch = "";

        /// <summary>
        /// Only stores the injected services; no work happens until a method is called.
        /// </summary>
        public InstallDriverSoftware(IAppInstanceData appInstanceData, ISoftwareDownloadManager softwareDownloadManager, IConfigManager configManager, IEventAggregator eventAggregator)
        {
            _appInstanceData = appInstanceData;
            _softwareDownloadManager = softwareDownloadManager;
            _configManager = configManager;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Installs the driver software.
        /// </summary>
        /// <returns>True if the installation is successful, false otherwise</returns>
        public async Task<bool> InstallPrintDriverSoftware()
        {
            // Opt-in is off and the app stack type is WebPack for this instance only; the other
            // PrintScanDoctor instances in this class use the parameterless constructor.
            var config = new PsdrConfigSettings()
            {
                userOptInValue = false,
                hpSmartAppStackType = StackType.WebPack
            };
            var printScan = new Hp.PrintScanDoctor.PrintScanDoctor(config);
            var installreq = new PsdrInstallRequest();
            // Network printers are described to the library by IP address and hyphenated UUID; for
            // USB printers the request stays empty because the USB branch below does not use it.
            if (!_appInstanceData.SelectedPrinter.IsUsbPrinter)
            {
                var deviceIP = _appInstanceData.SelectedPrinter.IpAddress.ToString();
                installreq.IpAddress = deviceIP;
                // FormatUuid throws on a null, empty or wrong-length UUID, and that exception
                // leaves this method before the progress task has been started.
                var uuid = FormatUuid(_appInstanceData.SelectedPrinter.Uuid);
                _log.Debug("The UUID of the device is " + uuid);
                installreq.UUId = uuid;
            }


            // The estimate the progress loop scales against; 120 seconds elapsed shows 50%.
            double estimatedInstallationTimeInSeconds = 240;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // installCompleted and progress are captured by the progress task below; setting
            // installCompleted to true, on success or in the finally block, is what ends its loop.
            bool installCompleted = false;
            int progress = 0;

            // Start a task to simulate progress
            Task.Run(() =>
            {

                // The loop publishes once per second: elapsed/240 × 100, capped at 96 (reached at
                // 230.4 s), then one more point every 30 seconds up to 99, so 100 only comes from
                // the success paths.
                int maxSimulatedProgress = 96;
                int incrementInterval = 30; // 30 seconds


                // Set once when the task starts, so the first step past 96 happens in the same
                // pass that first reaches 96, since more than 30 seconds have already passed;
                // later steps wait the full 30 seconds.
                DateTime lastIncrementTime = DateTime.Now;

                while (!installCompleted)
                {
                    double elapsedSeconds = stopwatch.Elapsed.TotalSeconds;
                    // Once progress reaches 96 this recalculation is skipped, so it cannot
                    // overwrite the slower increments below.
                    if (progress < maxSimulatedProgress)
                    {
                        progress = (int)((elapsedSeconds / estimatedInstallationTimeInSeconds) * 100);
                        progress = Math.Min(progress, maxSimulatedProgress);
                    }

                    if (progress >= maxSimulatedProgress)
                    {
                        // Calculate time since last increment
                        double timeSinceLastIncrement = (DateTime.Now - lastIncrementTime).TotalSeconds;

                        if (timeSinceLastIncrement >= incrementInterval)
                        {
                            // Increment progress
                            progress = Math.Min(progress + 1, 99);

                            // Update last increment time
                            lastIncrementTime = DateTime.Now;
                        }
                    }

                    // A value is published on every pass, even when it has not changed since the
                    // last one.
                    var message = new DownloadUSSMessage();
                    message.ProgressPercentage = progress;
                    _eventAggregator.PublishOnUIThread(message);

                    Thread.Sleep(1000);
                }
            });


            try
            {
                // USB printers only get their driver downloaded and staged by product number; no
                // print queue is created in this branch.
                if (_appInstanceData.SelectedPrinter.IsUsbPrinter)
                {
                    _log.Debug("This is a USB printer and desktop needs to hook up with InstallPrinterConnection API");
                    PsdrResult result = PsdrResult.Failed;

                    // The blocking library call runs on a pool thread so the await frees the
                    // caller's thread; result starts as Failed and is replaced by the call's
                    // outcome.
                    await Task.Run(() =>
                    {
                        result = printScan.DownloadAndStageDriver(_appInstanceData.SelectedPrinter.ProductNumber);
                    });
                    // Its return value is not used; when a queue whose friendly name contains the
                    // printer's display name exists, the call stores that name in
                    // InstalledPrintQueueName.
                    IsPrintQueueAlreadyInstalled();
                    if (result.Equals(PsdrResult.Success))
                    {
                        _log.Debug("Driver installation is successful. Response is " + result.ToString());
                        // Ends the progress loop at its next check, before the final 100 is
                        // published.
                        installCompleted = true;
                        var progressmessage = new DownloadUSSMessage();
                        progressmessage.ProgressPercentage = 100;
                        _eventAggregator.PublishOnUIThread(progressmessage);

                        return true;
                    }
                    // The failure text is the result's name in brackets, kept in the shared app
                    // data for later display.
                    _appInstanceData.DriverFailureResponse = GetPsdrResultMessage(result);
                    _log.Debug("Driver installation is failed.Response is " + result.ToString());
                    return false;

                }
                else
                {
                    _log.Debug("This is not a USB printer and in the network");
                    PsdrInstallPrinterResponse response = null;


                    await Task.Run(() =>
                    {
                        // InstallPrinterDevice installs the driver and creates the print queue for
                        // the network device described by installreq.
                        response = printScan.InstallPrinterDevice(installreq);
                    });
                    // The queue name is stored before the result is checked, so it is set on
                    // failure too; IsPrintQueueAlreadyInstalled may overwrite it below.
                    _appInstanceData.InstalledPrintQueueName = response.PrintQueueName;
                    _log.Debug("The Installed Print Queue name is " + response.PrintQueueName);
                    _log.Debug("Response is " + response.Result.ToString());
                    bool isqueueAlreadyInstalled = false;
                    // A failed queue creation is still taken as success when a queue whose
                    // ContainerID equals this printer's formatted UUID already exists.
                    if (response.Result.Equals(PsdrResult.FailedToCreatePrintQueue))
                    {
                        isqueueAlreadyInstalled = IsPrintQueueAlreadyInstalled();

                    }

                    // Success, no update required, and an existing matching queue all count as
                    // installed; every other result is a failure.
                    if (response.Result.Equals(PsdrResult.Success) || response.Result.Equals(PsdrResult.PrinterDriverUpdateNotRequired)||(isqueueAlreadyInstalled==true))
                    {
                        _log.Debug("Driver installation is successful. Response is " + response.Result.ToString());
                        installCompleted = true;
                        var progressmessage = new DownloadUSSMessage();
                        progressmessage.ProgressPercentage = 100;
                        _eventAggregator.PublishOnUIThread(progressmessage);

                        return true;
                    }
                    _appInstanceData.DriverFailureResponse = GetPsdrResultMessage(response.Result);
                    _log.Debug("Driver installation is failed.Response is " + response.Result.ToString());
                    return false;
                }
            }
            finally
            {
                // The install has ended, successful or not: the progress task stops
                installCompleted = true;
            }
        }

        /// <summary>
        /// Starts the scan package download and records where its setup program will be and how
        /// large the package is; when no scan package is selected nothing changes, so appToLaunch
        /// and _totalPackageSize keep their earlier values.
        /// </summary>
        public void DownloadUSS()
        {
            if (_appInstanceData.SelectedUSSPackageForDownload != null)
            {
                _softwareDownloadManager.StartPackageDownload(_appInstanceData.SelectedUSSPackageForDownload);
                // The setup path is the file name taken from the download URI, placed under
                // DownloadsPath; if no name can be parsed, appToLaunch becomes null and InstallUSS
                // later returns -1.
                appToLaunch = _softwareDownloadManager.ParseFileNameFromUri(_appInstanceData.SelectedUSSPackageForDownload.DownloadUri);
                if (appToLaunch != null)
                {
                    appToLaunch = Path.Combine(_softwareDownloadManager.DownloadsPath, appToLaunch);
                }
                // The cast to long comes before the multiplications, so the byte count is computed
                // in 64 bits; this overwrites any size set by DownloadUFD.
                _totalPackageSize = ((long)_appInstanceData.SelectedUSSPackageForDownload.SizeMb) * 1024 * 1024;

            }
        }


        /// <summary>
        /// Same steps as DownloadUSS for the fax package, writing faxToLaunch and the same shared
        /// _totalPackageSize field.
        /// </summary>
        public void DownloadUFD()
        {
            if (_appInstanceData.SelectedUFDPackageForDownload != null)
            {
                _softwareDownloadManager.StartPackageDownload(_appInstanceData.SelectedUFDPackageForDownload);
                faxToLaunch = _softwareDownloadManager.ParseFileNameFromUri(_appInstanceData.SelectedUFDPackageForDownload.DownloadUri);
                if (faxToLaunch != null)
                {
                    faxToLaunch = Path.Combine(_softwareDownloadManager.DownloadsPath, faxToLaunch);
                }
                _totalPackageSize = ((long)_appInstanceData.SelectedUFDPackageForDownload.SizeMb) * 1024 * 1024;
            }


        }


        /// <summary>
        /// Runs the scan setup at appToLaunch, so DownloadUSS must have run and the file must be on
        /// disk; exit code 0 is success, and anything else, including -1 for a setup that could not
        /// be run, is failure.
        /// </summary>
        public bool InstallScanDriverSoftware()
        {
            int installresponse = InstallUSS(appToLaunch);
            if (installresponse == 0)
            {
                _log.Debug("Scan software and driver installation is success." + installresponse.ToString());
                return true;
            }
            _log.Debug("Scan software and driver installation is failed." + installresponse.ToString());
            return false;
        }

        /// <summary>
        /// Runs the fax setup at faxToLaunch; only exit code 0 counts as success.
        /// </summary>
        public bool InstallFaxDriverSoftware()
        {
            var faxInstallResponse = InstallUFD(faxToLaunch);

            if (faxInstallResponse == 0)
            {
                _log.Debug("Fax driver installation is success." + faxInstallResponse.ToString());
                return true;
            }
            _log.Debug("Fax driver installation is failed." + faxInstallResponse.ToString());
            return false;
        }
        /// <summary>
        /// Retries the USS device installation failure.
        /// </summary>
        /// <returns>True if the installation is successful, false otherwise</returns>

        public bool RetryUSSDeviceInstallationFailure()
        {
            // Only exit code 0 counts as success; -1 means DeviceSetup.exe was missing, could not
            // be started or raised an error.
            int scanretryresponse = RetryUSSInstallationFailure();

            if (scanretryresponse == 0)
            {
                _log.Debug("USS device installation is success." + scanretryresponse.ToString());
                return true;
            }
            _log.Debug("USS device installation is failed." + scanretryresponse.ToString());
            return false;

        }

        /// <summary>
        /// Matches by substring: any installed queue whose name contains InstalledPrintQueueName
        /// counts, so that name must have been set by an earlier install or lookup; an empty name
        /// matches the first queue in the list.
        /// </summary>
        public bool IsPrintQueueInstalled()
        {
            // A new PrintScanDoctor is created for each call; nothing is kept between calls.
            var printScan = new Hp.PrintScanDoctor.PrintScanDoctor();

            var list = printScan.GetInstalledPrintQueueNames();

            var prefix = _appInstanceData.InstalledPrintQueueName;
            var result = list.Find(x => x.Contains(prefix));
            if (result != null)
            {
                if (result.Contains(prefix))
                {
                    _log.Debug("The Installed Print Queue name is found" + prefix);
                    return true;
                }
                _log.Debug("The Installed Print Queue name is not found" + prefix);
                return false;

            }
            _log.Debug("The Installed Print Queue name is not found" + prefix);
            return false;
        }

        /// <summary>
        /// Looks for an existing queue for the selected printer. USB printers match when the
        /// queue's friendly name contains the display name, ignoring case; network printers match
        /// when the queue's ContainerID equals the formatted UUID. A match also stores the queue's
        /// friendly name in InstalledPrintQueueName.
        /// </summary>
        public bool IsPrintQueueAlreadyInstalled()
        {
            var printScan = new Hp.PrintScanDoctor.PrintScanDoctor();

            // The queue list is fetched before the null checks below, so the library call runs
            // even when no printer is selected.
            var installedPrintQueueList = printScan.GetInstalledPrintQueues(true, true, true, true, true);
            _log.Debug("AlreadyInstalledPrintQueueList ");
            if (_appInstanceData == null || _appInstanceData.SelectedPrinter == null)
            {
                _log.Debug("_appInstanceData or SelectedPrinter is null");
                return false;
            }
            if (installedPrintQueueList == null || installedPrintQueueList.Count == 0)
            {
                _log.Debug("No installed print queues found");
                return false;
            }

            PrintQueue printQueue = null;
            if (_appInstanceData.SelectedPrinter.IsUsbPrinter)
            {
                var displayName = _appInstanceData.SelectedPrinter.DisplayName;
                // !(IndexOf < 0) is a case-insensitive contains check; for example display name
                // 'Office MFP' matches a queue named 'office mfp (Network)'. Queues without a
                // friendly name are skipped.
                printQueue = installedPrintQueueList.FirstOrDefault(p => p.FriendlyName != null && !(p.FriendlyName.IndexOf(displayName, StringComparison.OrdinalIgnoreCase) < 0));



            }
            else
            {
                // The UUID is first put in the 8-4-4-4-12 hyphenated form; the comparison that
                // follows is an exact, case-sensitive string match, so letter case must also agree
                // with ContainerID.
                var uuid = FormatUuid(_appInstanceData.SelectedPrinter.Uuid);
                _log.Debug("The UUID of the device is " + uuid);
                printQueue = installedPrintQueueList.FirstOrDefault(p => p.ContainerID == uuid);
            }

            if (printQueue != null)
            {
                _appInstanceData.InstalledPrintQueueName = printQueue.FriendlyName;
                _log.Debug("Print Queue has already been created " + printQueue.DriverName);
                return true;
            }
            _log.Debug("Print Queue has not yet been created ");
            return false;
        }

        /// <summary>
        /// Returns the job count of the first queue whose friendly name contains the printer's
        /// display name, ignoring case, 0 when no queue matches, and -1 when the app data, selected
        /// printer or queue list is missing or empty. It matches by name for network printers too,
        /// and records the matched name in InstalledPrintQueueName.
        /// </summary>
        public int PrintTestPageCount()
        {
            int jobscount = 0;
            var printScan = new Hp.PrintScanDoctor.PrintScanDoctor();

            var installedPrintQueueList = printScan.GetInstalledPrintQueues(true, true, true, true, true);
            if (_appInstanceData == null ||_appInstanceData.SelectedPrinter == null)
            {
                _log.Debug("_appInstanceData or SelectedPrinter is null");
                return -1;
            }
            if (installedPrintQueueList == null || installedPrintQueueList.Count == 0)
            {
                _log.Debug("No installed print queues found");
                return -1;
            }

            PrintQueue printQueue = null;
            var displayName = _appInstanceData.SelectedPrinter.DisplayName;
            printQueue = installedPrintQueueList.FirstOrDefault(p => p.FriendlyName != null && !(p.FriendlyName.IndexOf(displayName, StringComparison.OrdinalIgnoreCase) < 0));



            if (printQueue != null)
            {
                _appInstanceData.InstalledPrintQueueName = printQueue.FriendlyName;
                _log.Debug("Print Queue is present " + printQueue.DriverName);
                 jobscount = printQueue.JobsCount;
                return jobscount;
            }
            _log.Debug("Print Queue is not present ");
            return jobscount;
        }

        /// <summary>
        /// Returns true only when a queue whose CompatibleIDs equals the printer's DeviceId exists
        /// and uses the universal PCL 6 driver, compared ignoring case; a matching queue on any
        /// other driver gives false, as does no match.
        /// </summary>
        public bool CheckUSBPrintQueueWin10()
        {
            _log.Debug("This is a Win 10 machine. So need to check whether the queue is installed and it is a UPD one ");
            var printScan = new Hp.PrintScanDoctor.PrintScanDoctor();

            var installedPrintQueueList = printScan.GetInstalledPrintQueues(true, true, true, true, true);
            if (_appInstanceData == null || _appInstanceData.SelectedPrinter == null)
            {
                _log.Debug("_appInstanceData or SelectedPrinter is null");
                return false;
            }
            if (installedPrintQueueList == null || installedPrintQueueList.Count == 0)
            {
                _log.Debug("No installed print queues found");
                return false;
            }

            PrintQueue printQueue = null;
            // Each queue's name, container id and compatible ids are logged before matching.
            foreach (var queue in installedPrintQueueList)
            {
                _log.Debug("Print Queue: " + queue.FriendlyName);
                _log.Debug("Print Queue: " + queue.ContainerID);
                _log.Debug("Print Queue: " + queue.CompatibleIDs);
            }

            var deviceId = _appInstanceData.SelectedPrinter.DeviceId;

            // Exact, case-sensitive comparison of the whole CompatibleIDs string with DeviceId.
            printQueue = installedPrintQueueList.FirstOrDefault(p => p.CompatibleIDs == deviceId);

            if (printQueue != null)
            {
                if (string.Equals(printQueue.DriverName, "IXVEVO Universal Printing PCL 6", StringComparison.OrdinalIgnoreCase))
                {
                    _log.Debug("Print Queue has already been created " + printQueue.DriverName);
                    return true;
                }
                else
                {
                    _log.Debug("Print Queue has already been created but IPP Queue" + printQueue.DriverName);
                    return false;
                }
            }
            _log.Debug("Print Queue has not yet been created ");
            return false;
        }


        /// <summary>
        /// Executes a program that attempts to repair an unsuccessful device installation.
        /// </summary>
        /// <returns>Exit code of the program, or -1 if it could not be run.</returns>
        private int RetryUSSInstallationFailure()
        {
            // Written by the background loop below; the method itself only publishes the final
            // 100.
            int progress = 0;

            // The retry always describes the connection as Network, whatever the printer type.
            string devConnection = "Network";
            string user = Environment.UserName;
            user = Dns.GetHostName() + "\\" + user;
            string clientid = "WinSwSetup20";
            string programFilesFolder = Environment.Is64BitOperatingSystem ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) : Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            // A missing IP address gives null, which the concatenation below turns into an empty
            // quoted value: /DevIpAddress "".
            var ipaddress = _appInstanceData.SelectedPrinter.IpAddress?.ToString();

            // Every value is quoted, so a user name containing spaces stays one argument.
            string parameter = "/DevConnection \"" + devConnection + "\" " +
                "/DevIpAddress \"" + ipaddress?.ToString() + "\" " +
                "/ClientId \"" + clientid + "\" " +
                "/user " + "\"" + user + "\" " +
                "/Client \"SMBInstaller\"";

            try
            {
                // DeviceSetup.exe is expected at a fixed location under the program files folder;
                // if it is absent the ArgumentException below is caught and the method returns -1.
                string executablePath = Path.Combine(programFilesFolder, "IXVEVO", "IXVEVO Scan", "Bin", "DeviceSetup.exe");
                //Validate the path
                if (string.IsNullOrWhiteSpace(executablePath))
                    throw new ArgumentException("Executable path cannot be null or empty.");

                if (!File.Exists(executablePath) || Path.GetExtension(executablePath)?.ToLower() != ".exe")
                    throw new ArgumentException("Invalid executable path.");


                // Start the process
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = executablePath,
                    Arguments = parameter,
                    UseShellExecute = true,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };


                // With UseShellExecute true, Start can return null when no new process is created;
                // that case returns -1 below.
                var process = Process.Start(startInfo);
                try
                {
                    if (process != null)
                    {
                        process.EnableRaisingEvents = true;

                        Stopwatch stopwatch = new Stopwatch();

                        // Start monitoring the device installation progress
                        stopwatch.Start();
                        var estimatedInstallationTimeInSeconds = 240;




                        // Start a task to simulate progress
                        Task.Run(() =>
                        {
                            // Starts at 50 and spreads the remaining 49 points over the 240 s
                            // estimate, publishing every 2 s until the process exits: after 120 s
                            // it shows 50 + 0.5 × 49 = 74.5, truncated to 74, and it never passes
                            // 99.
                            int initialProgress = 50;
                            int endProgress = 99;
                            int progressRange = endProgress - initialProgress;

                            while (!process.HasExited) // Continue while the process is running
                            {
                                double elapsedSeconds = stopwatch.Elapsed.TotalSeconds;
                                progress = (int)(initialProgress + ((elapsedSeconds / estimatedInstallationTimeInSeconds) * progressRange));
                                progress = Math.Min(progress, endProgress);

                                var message = new DownloadUSSMessage();
                                message.ProgressPercentage = progress;
                                _eventAggregator.PublishOnUIThread(message);

                                Thread.Sleep(2000);
                            }
                        });

                        // Wait for the process to exit
                        process.WaitForExit();

                        // Get the exit code
                        int exitCode = process.ExitCode;
                        // Read after WaitForExit, so the exit code is final.
                        _log.Debug($"Process exit code: {exitCode}");


                        // Handle the exit code if necessary
                        _appInstanceData.DriverFailureResponse = GetScanResultMessage(exitCode);

                        // DriverFailureResponse has already been set for every exit code,
                        // including 0, whose text then comes from the system message table; the
                        // final 100 is published whatever the exit code.
                        var progressMessage = new DownloadUSSMessage
                        {
                            ProgressPercentage = 100
                        };
                        _eventAggregator.PublishOnUIThread(progressMessage);
                        _log.Debug("Device Installation complete.");
                        return exitCode;
                    }
                    else
                    {
                        _log.Debug("Failed to start the process.");
                        return -1;
                    }
                }
                finally
                {
                    // The process handle is released on every return path once the process was
                    // started.
                    if (process != null)
                    {
                        process.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including those from the path checks above, is logged and
                // reported as -1; DriverFailureResponse is left unchanged on this path.
                _log.Error("An error occurred: " + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Puts a UUID in the 8-4-4-4-12 hyphenated form: hyphens are removed wherever they are,
        /// exactly 32 characters must remain, and letter case is kept. For example
        /// '0123456789abcdef0123456789abcdef' becomes '01234567-89ab-cdef-0123-456789abcdef'. Null
        /// or empty throws ArgumentNullException; any other length throws ArgumentException.
        /// </summary>
        static string FormatUuid(string uuid)
        {
            _log.Debug("Format the UUID");
            if (string.IsNullOrEmpty(uuid))
                throw new ArgumentNullException(nameof(uuid), "UUID cannot be null or empty.");

            // Remove any hyphens if they exist
            string cleanUuid = uuid.Replace("-", "");

            // Check if the cleaned UUID is exactly 32 characters
            if (cleanUuid.Length != 32)
            {
                throw new ArgumentException("UUID must be a 32-character string after removing dashes.", nameof(uuid));
            }
            return $"{cleanUuid.Substring(0, 8)}-{cleanUuid.Substring(8, 4)}-{cleanUuid.Substring(12, 4)}-{cleanUuid.Substring(16, 4)}-{cleanUuid.Substring(20, 12)}";
        }


        /// <summary>
        /// Runs the scan software setup program and waits for the installer process it starts.
        /// </summary>
        /// <param name="installPath">Path of the setup program.</param>
        /// <returns>Exit code of the installer process, or -1 if it could not be run.</returns>
        private int InstallUSS(string installPath)
        {
            string user = Environment.UserName;
            user = Dns.GetHostName() + "\\" + user;

            var ipaddress = _appInstanceData.SelectedPrinter.IpAddress?.ToString();

            // USB installs pass only the user, client ids and connection type; network installs
            // also pass the IP address unquoted and give DevUuid and SetupDataFile empty values.
            var parameter = _appInstanceData.SelectedPrinter.IsUsbPrinter ? "/user " + "\"" + user + "\""+ " /webpack -Client=SMBInstaller -ClientId=WinSwSetup20 -DevConnection=USB" : (" /user " + "\"" + user + "\""+ " " + " /webpack -Client=SMBInstaller -DevConnection=Network -DevIpAddress=" + ipaddress + " -DevUuid= -ClientId=WinSwSetup20 -SetupDataFile=");
            // secondExitCode is the method's result on the normal path; firstExitCode is only
            // logged by the setup program's Exited handler and does not decide the result.
            int secondExitCode = 0;
            int firstExitCode = 0;
            // Validate the input parameters
            try
            {
                // A null or blank path (no download recorded), a missing file or a file without
                // .exe extension throws here and is caught below as -1.
                if (string.IsNullOrWhiteSpace(installPath))
                    throw new ArgumentException("Executable path cannot be null or empty.");

                if (!File.Exists(installPath) || Path.GetExtension(installPath)?.ToLower() != ".exe")
                    throw new ArgumentException("Invalid executable path.");


                // Start the process
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = installPath,
                    Arguments = parameter,
                    UseShellExecute = true,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                var process = Process.Start(startInfo);
                try
                {
                    if (process != null)
                    {
                        Process secondProcess = null;

                        process.EnableRaisingEvents = true;
                        // EnableRaisingEvents must be set for Exited to fire; the handler only
                        // logs the setup program's own exit code.
                        process.Exited += (sender, e) =>
                        {
                            try
                            {
                                // Attempt to get the exit code
                                firstExitCode = process.ExitCode;
                                // Process completed successfully
                                _log.Debug($"First process exit code: {firstExitCode}");
                            }
                            catch (InvalidOperationException ex)
                            {
                                // Handle any exceptions if necessary
                                _log.Error("Error accessing exit code: " + ex.Message);
                            }



                        };
                        double estimatedInstallationTimeInSeconds = 240;

                        // Simulated progress starts at 51% of the package size and spreads the
                        // other 49% over 240 s: at 120 s it shows 51 + 24.5 = 75.5, truncated to
                        // 75, and 96 is reached after about 220 s.
                        long startingSize = (long)(_totalPackageSize * 0.51);
                        long currentInstalledSize = startingSize;
                        long remainingSize = _totalPackageSize - startingSize;


                        // Calculate the progress increment per second
                        double progressIncrementPerSecond = remainingSize / estimatedInstallationTimeInSeconds;

                        // Start monitoring the device installation progress
                        Stopwatch stopwatch = new Stopwatch();
                        stopwatch.Start();
                        // Set by the installer's Exited handler or when the installer is never
                        // found; it is the only thing that ends the progress loop.
                        bool secondProcessExited = false;
                        int maxSimulatedProgress = 96;

                        // Start a task to simulate progress until the second process starts
                        Task.Run(() =>
                        {
                            int progress = 0;
                            int incrementInterval = 30; // 30 seconds
                            // Started once progress first hits 96; after that, every 30 s on it
                            // adds one point, up to 99, and is restarted.
                            Stopwatch incrementStopwatch = new Stopwatch();

                            while (!secondProcessExited)
                            {
                                double elapsedSeconds = stopwatch.Elapsed.TotalSeconds;
                                currentInstalledSize = (long)(startingSize + (elapsedSeconds * progressIncrementPerSecond));

                                // Clamps at the full size so the computed percentage cannot pass
                                // 100.
                                if (currentInstalledSize > _totalPackageSize)
                                {
                                    currentInstalledSize = _totalPackageSize;
                                    
                                }
                                if (progress < maxSimulatedProgress)
                                {


                                    progress = (int)(((double)currentInstalledSize / _totalPackageSize) * 100);
                                    progress = Math.Min(progress, maxSimulatedProgress);
                                    if (progress == maxSimulatedProgress && !incrementStopwatch.IsRunning)
                                    {
                                        incrementStopwatch.Start();
                                    }
                                }
                                else
                                {
                                    // After reaching maxSimulatedProgress, simulate slower progress
                                    if (incrementStopwatch.Elapsed.TotalSeconds >= incrementInterval && progress < 99 )
                                    {
                                        progress++;
                                        incrementStopwatch.Restart();
                                    }
                                }
                                var message = new DownloadUSSMessage();


                                message.ProgressPercentage = progress;
                                _eventAggregator.PublishOnUIThread(message);

                                Thread.Sleep(2000);
                            }
                        });
                        // Wait until the second process starts, or the first one has exited without starting it
                        bool firstProcessExited = false;
                        // Polls every 500 ms for a running process whose name contains the
                        // installer's name fragment. HasExited is read before the sleep and scan,
                        // so the pass that sees the setup program has exited still scans once
                        // more, catching an installer it started just before exiting.
                        while (secondProcess == null && !firstProcessExited)
                        {
                            firstProcessExited = process.HasExited;
                            Thread.Sleep(500);
                            Process[] allProcesses = Process.GetProcesses();
                            // The first process in the system list whose name contains the
                            // fragment, compared case-sensitively, is taken.
                            secondProcess = allProcesses.FirstOrDefault(p => p.ProcessName.Contains("IXVEVO-DQEX5"));
                        }

                        if (secondProcess != null)
                        {
                            secondProcess.EnableRaisingEvents = true;
                            // Runs when the installer exits: a non-zero code writes its text to
                            // DriverFailureResponse, the flag stops the progress loop, and 100 is
                            // published whatever the exit code.
                            secondProcess.Exited += (sender, e) =>
                            {


                                // Get the exit code
                                secondExitCode = secondProcess.ExitCode;

                                if (secondExitCode != 0)
                                {
                                    _appInstanceData.DriverFailureResponse = GetScanResultMessage(secondExitCode);
                                }
                                _log.Debug($"Second process exit code: {secondExitCode}");
                                secondProcessExited = true; // Indicate that the second process has exited
                                var message = new DownloadUSSMessage();

                                message.ProgressPercentage = 100;
                                _eventAggregator.PublishOnUIThread(message);
                                _log.Debug("Installation complete.");

                            };
                            // Blocks the calling thread until the installer exits; the returned
                            // value is what the Exited handler stored in secondExitCode.
                            secondProcess.WaitForExit();
                            _log.Debug($"Second process exit code: {secondExitCode}");
                            return secondExitCode;
                        }
                        else
                        {
                            // No installer process was seen before the setup program exited, so
                            // the progress loop is stopped and -1 returned, with no final 100 and
                            // no failure text.
                            _log.Debug("Second EXE not found.");
                            secondProcessExited = true;
                            return -1;
                        }
                    }
                    else
                    {
                        _log.Debug("Failed to start the first EXE.");
                        return -1;
                    }
                }
                finally
                {
                    // The setup program's handle is released on every return path.
                    if (process != null)
                    {
                        process.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including the path checks, are logged at Debug level and reported as -1,
                // leaving DriverFailureResponse unchanged.
                _log.Debug("An error occurred: " + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Same flow as InstallUSS for the fax setup, with these differences: the user comes from
        /// the current Windows identity, the path is not checked before starting, progress uses a
        /// 60 s estimate with no hold at 96, failure texts come from GetFaxResultMessage, and a
        /// using block disposes the setup process.
        /// </summary>
        private int InstallUFD(string filepath)
        {
            string user = WindowsIdentity.GetCurrent().Name;

            var ipaddress = _appInstanceData.SelectedPrinter.IpAddress?.ToString();
            int secondExitCode = 0;
            int firstExitCode = 0;
            // The network form adds the unquoted IP address; a null address leaves -DevIpAddress=
            // with no value.
            var parameter = _appInstanceData.SelectedPrinter.IsUsbPrinter ? "   /user \"" + user + "\"   /webpack  -Client=SMBInstaller/HPUFD -ClientId=WinSwSetup20" : ("   /user \"" + user + "\"   /webpack  -Client=SMBInstaller/HPUFD -ClientId=WinSwSetup20 -DevIpAddress=" + ipaddress);


            try
            {

                // Start the process
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = filepath,
                    Arguments = parameter,
                    UseShellExecute = true,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                // Process.Start throws for an empty or missing file, and the catch below turns
                // that into -1.
                using (var process = Process.Start(startInfo))
                {
                    if (process != null)
                    {
                        Process secondProcess = null;

                        process.EnableRaisingEvents = true;
                        process.Exited += (sender, e) =>
                        {

                            try
                            {
                                // Attempt to get the exit code
                                firstExitCode = process.ExitCode;
                                // Process completed successfully
                                _log.Debug($"First process exit code for fax: {firstExitCode}");
                            }
                            catch (InvalidOperationException ex)
                            {
                                // Handle any exceptions if necessary
                                _log.Error("Error accessing exit code for fax installation: " + ex.Message);
                            }
                        };

                        // Variables for progress simulation
                        double estimatedInstallationTimeInSeconds = 60;

                        // At 30 s this shows 51 + 49 × 30/60 = 75.5, truncated to 75; after 60 s
                        // the size clamp holds it at 100 until the installer exits, when 100 is
                        // published again.
                        long startingSize = (long)(_totalPackageSize * 0.51);
                        long currentInstalledSize = startingSize;
                        long remainingSize = _totalPackageSize - startingSize;

                        // Calculate the progress increment per second
                        double progressIncrementPerSecond = remainingSize / estimatedInstallationTimeInSeconds;

                        // Start monitoring the device installation progress
                        Stopwatch stopwatch = new Stopwatch();
                        stopwatch.Start();
                        bool secondProcessExited = false;

                        // Start a task to simulate progress until the second process exits
                        Task.Run(() =>
                        {
                            while (!secondProcessExited)
                            {
                                double elapsedSeconds = stopwatch.Elapsed.TotalSeconds;
                                currentInstalledSize = (long)(startingSize + (elapsedSeconds * progressIncrementPerSecond));

                                if (currentInstalledSize > _totalPackageSize)
                                {
                                    currentInstalledSize = _totalPackageSize;
                                }

                                // There is no 96 cap here, so this loop can itself publish 100.
                                var progress = (int)(((double)currentInstalledSize / _totalPackageSize) * 100);
                                var message = new DownloadUSSMessage();

                                message.ProgressPercentage = progress;
                                _eventAggregator.PublishOnUIThread(message);

                                Thread.Sleep(2000);
                            }
                        });

                        // Wait until the second process starts, or the first one has exited without starting it
                        bool firstProcessExited = false;
                        while (secondProcess == null && !firstProcessExited)
                        {
                            firstProcessExited = process.HasExited;
                            Thread.Sleep(500); // Poll every 500ms
                            Process[] allProcesses = Process.GetProcesses();
                            // Looks for the fax installer by name fragment, with the same 500 ms
                            // polling and exit rule as InstallUSS.
                            secondProcess = allProcesses.FirstOrDefault(p => p.ProcessName.Contains("IXVEVO-UFDInstall"));
                        }

                        if (secondProcess != null)
                        {
                            // Register the exit event handler for the second process
                            secondProcess.EnableRaisingEvents = true;
                            secondProcess.Exited += (sender, e) =>
                            {
                                // A non-zero code is turned into fax failure text after the
                                // progress loop is stopped and 100 is published.
                                secondExitCode = secondProcess.ExitCode;

                                secondProcessExited = true;
                                var message = new DownloadUSSMessage();
                                message.ProgressPercentage = 100;
                                _eventAggregator.PublishOnUIThread(message);
                                _log.Debug($"Second process exit code for fax: {secondExitCode}");
                                if (secondExitCode != 0)
                                {
                                    _appInstanceData.DriverFailureResponse = GetFaxResultMessage(secondExitCode);
                                }
                                _log.Debug("Fax Installation complete.");
                            };

                            // Blocks until the fax installer exits; the returned value is what its
                            // Exited handler stored.
                            secondProcess.WaitForExit();
                            _log.Debug($"Second process exit code for fax: {secondExitCode}");
                            return secondExitCode;
                        }
                        else
                        {
                            _log.Debug("Second EXE not found (fax installation).");
                            secondProcessExited = true;
                            return -1;
                        }
                    }
                    else
                    {
                        _log.Debug("Failed to start the first EXE (fax installation).");
                        return -1;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Debug($"An error occured :" + ex.ToString());
                // The failure text is built from secondExitCode, which is still 0 unless the
                // installer has already exited; 0 maps to 'Unknown result.'.
                _appInstanceData.DriverFailureResponse = GetFaxResultMessage(secondExitCode);
                return -1;
            }
        }

        /// <summary>
        /// Turns a PsdrResult into its name in square brackets for DriverFailureResponse. Values
        /// not listed, such as Success and PrinterDriverUpdateNotRequired, give '[Unknown result]';
        /// both callers reach this only after those success results have already returned.
        /// </summary>
        private string GetPsdrResultMessage(PsdrResult result)
        {

            switch (result)
            {
                case PsdrResult.FailedInvalidInputParameters: return "[FailedInvalidInputParameters]";
                case PsdrResult.FailedInvalidIPaddress: return "[FailedInvalidIPaddress]";
                case PsdrResult.FailedInvalidUUID: return "[FailedInvalidUUID]";
                case PsdrResult.FailedToCreatePrintQueue: return "[FailedToCreatePrintQueue]";
                case PsdrResult.FailedToDiscoverPrinter: return "[FailedToDiscoverPrinter]";
                case PsdrResult.FailedInternalError: return "[FailedInternalError]";
                case PsdrResult.FailedOperationTimedout: return "[FailedOperationTimedout]";
                case PsdrResult.FailedDriverOnlyPackageNotAvailable: return "[FailedDriverOnlyPackageNotAvailable]";
                case PsdrResult.FailedToDownloadDriver: return "[FailedToDownloadDriver]";
                case PsdrResult.FailedFTPDriverVersionIsLower: return "[FailedFTPDriverVersionIsLower]";
                case PsdrResult.DriverAlreadyUptoDate: return "[DriverAlreadyUptoDate]";
                case PsdrResult.FailedToExtractDriverArchive: return "[FailedToExtractDriverArchive]";
                case PsdrResult.FailedToStageDriver: return "[FailedToStageDriver]";
                case PsdrResult.Failed: return "[Failed]";
                default: return "[Unknown result]";
            }
        }

        /// <summary>
        /// Maps the four listed installer exit codes to bracketed labels; every other code,
        /// including 0, gives 'Unknown result.' without brackets.
        /// </summary>
        private string GetFaxResultMessage(int result)
        {
            switch (result)
            {
                case 87: return "[ERROR_INVALID_PARAMETER-87L]";

                case 3: return "[ERROR_PATH_NOT_FOUND-3L]";
                case 642: return "[ERROR_PORT_NOT_SET-642L]";
                case 1603: return "[ERROR_INSTALL_FAILURE-1603L]";
                default: return "Unknown result.";
            }
        }

        /// <summary>
        /// Three installer-specific codes map to fixed labels; any other code is looked up as a
        /// Win32 error and wrapped in brackets, for example '[Unknown error code: 1234]' when the
        /// system has no text for 1234.
        /// </summary>
        private string GetScanResultMessage(int result)
        {
   
            switch (result)
            {
                case 0x4E20:
                    return "[ERROR_NETWORK_DEVICE_NOT_FOUND]";
                case 0x4E21:
                    return "[ERROR_USB_DEVICE_INSTALLATION_FAILED]";
                case 0x4E22:
                    return "[ERROR_NETWORK_DEVICE_INSTALLATION_FAILED]";
                default:
                    var message = GetWin32ErrorMessage(result);

                    return "[" + message + "]";
            }
        }

       /// <summary>
       /// Win32 FormatMessage from kernel32; the caller passes a StringBuilder as the output buffer
       /// and its capacity as nSize.
       /// </summary>
       [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int FormatMessage(int dwFlags, IntPtr lpSource, int dwMessageId, int dwLanguageId, StringBuilder lpBuffer, int nSize, IntPtr Arguments);

        /// <summary>
        /// Returns the system's message text for a Win32 error code in the default language
        /// (language id 0), or 'Unknown error code: N' when FormatMessage writes nothing and
        /// returns 0.
        /// </summary>
        public static string GetWin32ErrorMessage(int errorCode)
        {
            StringBuilder buffer = new StringBuilder(512);
            // The buffer holds up to 512 characters; size is the number of characters written, and
            // 0 means no text was produced.
            int size = FormatMessage(0x00001000 | 0x00000200, IntPtr.Zero, errorCode, 0, buffer, buffer.Capacity, IntPtr.Zero);

            if (size == 0)
            {
                return $"Unknown error code: {errorCode}";
            }

            // Trim removes the line break system messages end with, then TrimEnd drops trailing
            // periods, so 'Access is denied.' followed by a line break becomes 'Access is denied'.
            return buffer.ToString().Trim().TrimEnd('.');
        }


    }


}
