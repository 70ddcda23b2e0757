/*
 * Tests drive InstallDriverSoftware through its print-driver install, its print-queue checks, its
 * package downloads and its scan installer. They use small in-test implementations of the
 * app-data, download-manager and config contracts. Each test instance builds its own installer on
 * fresh AppData and DownloadManager objects, plus an EventAggregator whose Progress subscriber
 * records every DownloadUSSMessage percentage, so a test can check that 100 was reached or that
 * updates stopped. Queues added through PrintScanDoctor.AddPrintQueue outlive the test, which is
 * why names and ids come from a new Guid. One test reads private fields by reflection, and another
 * writes an executable shell script into a relative Downloads folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Hp.PrintScanDoctor;
using IXVEVO.AppData;
using IXVEVO.Common.Contracts;
using IXVEVO.SMBInstaller;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs S1 to S4 of InstallDriverSoftware on the PrintScanDoctor and Caliburn.Micro stand-ins.
    /// The stand-in's print queues are static: each test uses names and UUIDs of its own.
    /// </summary>
    public class SmbInstallerTests
    {
        /// <summary>
        /// Settable holder that the installer reads its selected printer and packages from and
        /// writes the installed queue name and failure text into; tests change its inputs directly
        /// between calls on the same installer.
        /// </summary>
        private class AppData : IAppInstanceData
        {
            public Printer SelectedPrinter { get; set; }
            public string InstalledPrintQueueName { get; set; }
            public string DriverFailureResponse { get; set; }
            public SoftwarePackage SelectedUSSPackageForDownload { get; set; }
            public SoftwarePackage SelectedUFDPackageForDownload { get; set; }
        }

        /// <summary>
        /// Records each package the installer asks for instead of fetching it.
        /// </summary>
        private class DownloadManager : ISoftwareDownloadManager
        {
            public readonly List<SoftwarePackage> Started = new List<SoftwarePackage>();
            public string DownloadsPath => "Downloads";
            public void StartPackageDownload(SoftwarePackage package) { Started.Add(package); }
            /// <summary>
            /// Keeps the text after the last '/': "uss/ScanSetup.exe" gives "ScanSetup.exe"; with
            /// no '/', LastIndexOf is -1 and Substring(0) returns the whole uri.
            /// </summary>
            public string ParseFileNameFromUri(string uri) { return uri.Substring(uri.LastIndexOf('/') + 1); }
        }

        /// <summary>
        /// Empty implementation, passed to the installer's constructor.
        /// </summary>
        private class ConfigManager : IConfigManager { }

        /// <summary>
        /// Collects percentages in arrival order; a ConcurrentQueue because the install's progress
        /// task publishes while the test thread reads Count and Contains.
        /// </summary>
        private class Progress : IHandle<DownloadUSSMessage>
        {
            public readonly ConcurrentQueue<int> Values = new ConcurrentQueue<int>();
            public void Handle(DownloadUSSMessage message) { Values.Enqueue(message.ProgressPercentage); }
        }

        private readonly AppData _data = new AppData();
        private readonly DownloadManager _downloads = new DownloadManager();
        private readonly Progress _progress = new Progress();
        private readonly InstallDriverSoftware _installer;

        /// <summary>
        /// xUnit builds a new instance for every Fact, so each test gets its own data, download
        /// list, progress queue and installer; the subscriber is attached before the installer can
        /// publish anything.
        /// </summary>
        public SmbInstallerTests()
        {
            var aggregator = new EventAggregator();
            aggregator.Subscribe(_progress);
            _installer = new InstallDriverSoftware(_data, _downloads, new ConfigManager(), aggregator);
        }

        // The install's progress task has stopped: after the message in flight, no more come.
        private void AssertProgressStops(int periodMilliseconds)
        {
            // The first wait (period plus a 300 ms margin) lets a message already in flight land
            // before counting; the second equal wait must add nothing, e.g. a 1000 ms period means
            // two 1.3 s waits, about 2.6 s in all.
            Thread.Sleep(periodMilliseconds + 300);
            int count = _progress.Values.Count;
            Thread.Sleep(periodMilliseconds + 300);
            Assert.Equal(count, _progress.Values.Count);
        }

        [Fact]
        public async Task S1_NetworkPrinter_InstallsQueueForFormattedUuid_OrGivesFailureText()
        {
            // Guid "N" format gives 32 hex digits with no dashes.
            _data.SelectedPrinter = new Printer { IpAddress = "127.0.0.1", Uuid = Guid.NewGuid().ToString("N") };
            Assert.True(await _installer.InstallPrintDriverSoftware());
            Assert.Equal("IXVEVO Printer (127.0.0.1)", _data.InstalledPrintQueueName);
            Assert.Contains(100, _progress.Values);
            Assert.True(_installer.IsPrintQueueAlreadyInstalled()); // the queue's container id is the dashed UUID

            // Installed again: the printer's queue exists, so the install counts as done and adds no queue.
            Assert.True(await _installer.InstallPrintDriverSoftware());
            Assert.Equal("IXVEVO Printer (127.0.0.1)", _data.InstalledPrintQueueName);
            // Parsing with "N" and formatting with the default "D" turns the 32 digits into the
            // 8-4-4-4-12 form that ContainerID holds; Assert.Single proves the second install
            // added no queue.
            string uuid = Guid.ParseExact(_data.SelectedPrinter.Uuid, "N").ToString();
            Assert.Single(new PrintScanDoctor().GetInstalledPrintQueues(true, true, true, true, true), q => q.ContainerID == uuid);

            // Dashed and 36 characters long but not hex: the install returns false with a failure
            // text instead of throwing, and the progress it started must end.
            _data.SelectedPrinter.Uuid = "zzzzzzzz-zzzz-zzzz-zzzz-zzzzzzzzzzzz";
            Assert.False(await _installer.InstallPrintDriverSoftware());
            Assert.Equal("[FailedInvalidUUID]", _data.DriverFailureResponse);
            AssertProgressStops(1000);

            // A short id reaches the caller as an ArgumentException rather than a false result.
            _data.SelectedPrinter.Uuid = "1234";
            await Assert.ThrowsAsync<ArgumentException>(() => _installer.InstallPrintDriverSoftware());
        }

        [Fact]
        public async Task S1_UsbPrinter_StagesDriverByProductNumber_AndRecordsItsQueue()
        {
            var name = "USB printer " + Guid.NewGuid();
            PrintScanDoctor.AddPrintQueue(new PrintQueue { FriendlyName = name + " (copy 1)" });
            _data.SelectedPrinter = new Printer { IsUsbPrinter = true, ProductNumber = "4WF66A", DisplayName = name };
            Assert.True(await _installer.InstallPrintDriverSoftware());
            Assert.Equal(name + " (copy 1)", _data.InstalledPrintQueueName);
            Assert.Contains(100, _progress.Values);

            // Without a product number the USB path fails with its input-parameter text.
            _data.SelectedPrinter.ProductNumber = "";
            Assert.False(await _installer.InstallPrintDriverSoftware());
            Assert.Equal("[FailedInvalidInputParameters]", _data.DriverFailureResponse);
        }

        [Fact]
        public void S2_QueueChecks_FindInstalledQueuesOnly()
        {
            var id = Guid.NewGuid().ToString();
            PrintScanDoctor.AddPrintQueue(new PrintQueue { FriendlyName = "Office " + id, ContainerID = id, CompatibleIDs = "USB\\" + id, DriverName = "IXVEVO Universal Printing PCL 6", JobsCount = 3 });
            // Has no container id and uses a different driver, so it can only be found through its
            // name or device id.
            PrintScanDoctor.AddPrintQueue(new PrintQueue { FriendlyName = "Ipp " + id, CompatibleIDs = "USB\\IPP" + id, DriverName = "Microsoft IPP Class Driver" });

            // The Uuid is given without dashes while the queue's ContainerID has them.
            _data.SelectedPrinter = new Printer { Uuid = id.Replace("-", ""), DisplayName = "Office " + id, DeviceId = "USB\\" + id };
            Assert.True(_installer.IsPrintQueueAlreadyInstalled());
            Assert.Equal("Office " + id, _data.InstalledPrintQueueName);
            Assert.True(_installer.IsPrintQueueInstalled());
            // The count comes from the matched queue's JobsCount, 3 here.
            Assert.Equal(3, _installer.PrintTestPageCount());
            Assert.True(_installer.CheckUSBPrintQueueWin10());

            // "IPP " here against "Ipp " on the queue: the lookup ignores case.
            _data.SelectedPrinter = new Printer { IsUsbPrinter = true, DisplayName = "IPP " + id, DeviceId = "USB\\IPP" + id };
            Assert.True(_installer.IsPrintQueueAlreadyInstalled()); // by display name, any case
            Assert.False(_installer.CheckUSBPrintQueueWin10());     // installed, but not with the universal driver

            _data.SelectedPrinter = new Printer { Uuid = Guid.NewGuid().ToString("N"), DisplayName = "Missing " + id, DeviceId = "USB\\missing" };
            // Points the recorded queue name at a queue that does not exist, so the checks that
            // use it find nothing and the page count falls back to 0.
            _data.InstalledPrintQueueName = "Missing " + id;
            Assert.False(_installer.IsPrintQueueAlreadyInstalled());
            Assert.False(_installer.IsPrintQueueInstalled());
            Assert.Equal(0, _installer.PrintTestPageCount());
            Assert.False(_installer.CheckUSBPrintQueueWin10());
        }

        [Fact]
        public void S3_Downloads_AskForSelectedPackage_AndLaunchFromDownloadsPath()
        {
            // Reads a private instance string field by name; if the field is missing, GetField
            // returns null and GetValue throws NullReferenceException.
            string LaunchPath(string field) => (string)typeof(InstallDriverSoftware).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_installer);

            _installer.DownloadUSS();
            _installer.DownloadUFD();
            Assert.Empty(_downloads.Started); // nothing selected

            _data.SelectedUSSPackageForDownload = new SoftwarePackage { DownloadUri = "uss/ScanSetup.exe", SizeMb = 40 };
            _data.SelectedUFDPackageForDownload = new SoftwarePackage { DownloadUri = "ufd/FaxSetup.exe", SizeMb = 12 };
            _installer.DownloadUSS();
            _installer.DownloadUFD();
            // Packages are started in call order, and each only once.
            Assert.Equal(new[] { _data.SelectedUSSPackageForDownload, _data.SelectedUFDPackageForDownload }, _downloads.Started);
            // The launch path is DownloadsPath combined with the file name parsed from the package
            // uri.
            Assert.Equal(Path.Combine("Downloads", "ScanSetup.exe"), LaunchPath("appToLaunch"));
            Assert.Equal(Path.Combine("Downloads", "FaxSetup.exe"), LaunchPath("faxToLaunch"));
        }

        [Fact]
        public void S4_ScanInstallers_WithoutInstaller_ReturnFalse()
        {
            _data.SelectedPrinter = new Printer { IpAddress = "127.0.0.1" };
            Assert.False(_installer.InstallScanDriverSoftware()); // nothing downloaded

            _data.SelectedUSSPackageForDownload = new SoftwarePackage { DownloadUri = "uss/ScanSetup.exe" };
            _installer.DownloadUSS();
            Assert.False(_installer.InstallScanDriverSoftware()); // installer missing
            Assert.False(_installer.RetryUSSDeviceInstallationFailure()); // DeviceSetup.exe not installed

            // A setup program that exits without starting the scan installer.
            string setup = Path.Combine("Downloads", "ScanSetup.exe");
            // A relative path, so it resolves against the process's current directory, like the
            // DownloadsPath the installer uses.
            Directory.CreateDirectory("Downloads");
            File.WriteAllText(setup, "#!/bin/sh\nexit 0\n");
            // The execute bit lets the script run as a program on Unix; File.SetUnixFileMode is
            // not supported on Windows.
            File.SetUnixFileMode(setup, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            // Runs on the thread pool so that a hanging install fails the 20-second wait instead
            // of blocking the test.
            Task<bool> scan = Task.Run(() => _installer.InstallScanDriverSoftware());
            Assert.True(scan.Wait(TimeSpan.FromSeconds(20)));
            Assert.False(scan.Result);
            AssertProgressStops(2000);
            // Removed so that later scan tests again find no installer.
            File.Delete(setup);
        }
    }
}
