// The example: names a printer (an address such as 127.0.0.1:5443, or usb:<pid> with an optional user and password
// for the printer's CDM token) and prints what the library reads from it.
using System;
using Caliburn.Micro;
using CDMTelemetry;
using JarvisDataCollectionEventName = HP.Jarvis.DataCollection.JarvisDataCollectionEventName;
using HP.Jarvis.EventService;
using HP.Jarvis.Logger;
using HPUIODataProvider;
using HPUIODataProvider.Services;
using IXVEVO.AppData;
using IXVEVO.Common.Contracts;
using IXVEVO.SMBInstaller;
using Newtonsoft.Json;

class Program
{
    static void Main(string[] args)
    {
        string printer = args.Length > 0 ? args[0] : "127.0.0.1:5443";
        // A CDM token is requested only for a USB printer given both a user and a password (at
        // least three arguments); otherwise this step is skipped without a message.
        if (printer.StartsWith("usb:") && args.Length > 2)
        {
            UIOResponse token = new CDMOauth2Token().CreateCDMToken(printer.Substring(4), HPDevice.SelectedPrinterConnectivity.Usb, args[1], args[2]);
            Console.WriteLine("CDM token: [" + token.Uri + " " + token.ResponseCode + " " + token.ResponseStatus + "]");
        }
        var factory = new HPDeviceFactory();
        // The prefix picks the connectivity: USB ids lose the "usb:" part, while network addresses
        // go through whole, port included.
        HPDevice.DeviceType type = printer.StartsWith("usb:")
            ? factory.GetDeviceType(printer.Substring(4), HPDevice.SelectedPrinterConnectivity.Usb)
            : factory.GetDeviceType(printer);
        Console.WriteLine("Device type: " + type);
        // None means no printer answered, so the program exits with code 1 before any query is
        // sent.
        if (type == HPDevice.DeviceType.None)
        {
            Console.WriteLine("No printer answered at " + printer + ".");
            Environment.Exit(1);
        }

        var product = new ProductConfigDetails();
        // Each query returns a UIOResponse describing the request and fills its out parameter with
        // the result; Show prints both even when the call failed, in which case the result may
        // serialize as "null".
        Show("Firmware version", product.GetFWVersion(out string fwVersion), fwVersion);
        Show("Product", product.GetProductInfo(out ProductInformation info), info);
        Show("Born-on date", product.GetBornOnDate(out string bornOn), bornOn);
        Show("Device warranty", product.GetDeviceWarrantyStatus(out string warranty), warranty);

        var supplies = new ConsumableConfigDetails();
        Show("Supplies status", supplies.GetSuppliesStatus(out var suppliesStatus), suppliesStatus);
        Show("Ink level", supplies.GetInkLevel(out var inkLevel), inkLevel);
        Show("Supply warranty", supplies.GetSupplyWarrantyStatus(out var supplyWarranty), supplyWarranty);
        Show("Pepto data", supplies.GetPeptoData(out var pepto), pepto);
        Show("Total impressions", supplies.GetTotalImpressionsCount(out string impressions), impressions);

        var adapters = new AdaptersInfo();
        Show("Adapter types", adapters.GetAdapterType(out var adapterTypes), adapterTypes);
        Show("Active adapter", adapters.GetActiveAdapterDetails(out var activeAdapter), activeAdapter);
        Show("Active network IP", adapters.GetActiveNetworkIP(out string activeIp), activeIp);
        Show("Host name", adapters.GetHostName(out string hostName), hostName);
        Show("IPv4 settings", adapters.GetIPv4Settings(out var ipv4), ipv4);
        Show("IPv6 settings", adapters.GetIPv6Settings(out var ipv6), ipv6);
        Show("IP version support", adapters.GetIPVersionSupport(out var ipVersions), ipVersions);
        Show("IPv6 link-local address", adapters.GetIpV6LinkLocalAddress(out var linkLocal), linkLocal);
        Show("Frequency bands", adapters.GetFrequencyBandSupport(out var bands), bands);

        var wifi = new WiFiDetails();
        Show("Active Wi-Fi", wifi.GetActiveWiFiDetails(out var activeWifi), activeWifi);
        Show("Supported Wi-Fi profiles", wifi.GetSupportedWiFiProfiles(out var profiles), profiles);

        Show("Internet connection", new NetworkServices().GetInternetConnectionStatus(out var internet), internet);
        var devManagement = new DevManagement();
        Show("Proxy config", devManagement.GetProxyConfigSupport(out var proxy), proxy);
        // IsLedmSupported returns its answer directly rather than a UIOResponse, so it is printed
        // without Show.
        Console.WriteLine("LEDM supported: " + devManagement.IsLedmSupported());
        Show("Firmware update config", new FirmwareUpdateDetails().GetFirmwareUpdateConfig(out var fwConfig), fwConfig);

        // The print driver for this printer, its progress and the queue it installed (or the failure).
        var appData = new AppData { SelectedPrinter = new Printer { IsUsbPrinter = printer.StartsWith("usb:"),
            IpAddress = printer.Split(':')[0], Uuid = info?.DeviceUuid, ProductNumber = info?.ProductNumber, DisplayName = info?.MakeAndModel } };
        // ProgressWriter is subscribed before the installer exists, so any DownloadUSSMessage
        // published on this aggregator is written to the console as a percentage.
        var events = new EventAggregator();
        events.Subscribe(new ProgressWriter());
        var installer = new InstallDriverSoftware(appData, null, null, events);
        // Result blocks until the install task finishes; the queue name or failure text is then
        // read back from the same AppData instance the installer was given.
        Console.WriteLine(installer.InstallPrintDriverSoftware().Result
            ? "Installed print queue: " + appData.InstalledPrintQueueName
            : "Driver install failed: " + appData.DriverFailureResponse);

        // Telemetry: one click event, as a subscriber receives it.
        DataCollection telemetry = DataCollector.Instance;
        // The first argument is a fresh GUID, so no two runs share it.
        telemetry.Initialize(Guid.NewGuid().ToString(), "ingress-client", "valve-client", "desktop", "EasyStart", null, "HP Easy Start", LogHelperSingleton.Instance);
        // The handler is registered before the click event below is raised, filtered by the
        // CdmEvent name and this collector's publisher id, and prints each received eventData as
        // JSON.
        Subscriber.Create().Subscribe(JarvisDataCollectionEventName.CdmEvent, telemetry.Publisher.id,
            received => Console.WriteLine("Telemetry event: " + JsonConvert.SerializeObject(received.eventData)));
        telemetry.ClickEventAction(ClickEvent.ScanTile);
    }

    /// <summary>
    /// Prints one line per query: the serialized result, then the response's Uri, code and status
    /// in brackets.
    /// </summary>
    static void Show(string job, UIOResponse response, object result)
    {
        Console.WriteLine(job + ": " + JsonConvert.SerializeObject(result)
            + "  [" + response.Uri + " " + response.ResponseCode + " " + response.ResponseStatus + "]");
    }

    /// <summary>
    /// Plain auto-properties shared between Main and the installer; Main never sets the two
    /// SoftwarePackage properties, so they stay null unless another holder writes them.
    /// </summary>
    class AppData : IAppInstanceData
    {
        public Printer SelectedPrinter { get; set; }
        public string InstalledPrintQueueName { get; set; }
        public string DriverFailureResponse { get; set; }
        public SoftwarePackage SelectedUSSPackageForDownload { get; set; }
        public SoftwarePackage SelectedUFDPackageForDownload { get; set; }
    }

    class ProgressWriter : IHandle<DownloadUSSMessage>
    {
        /// <summary>
        /// Writes each progress message as a percentage on its own line.
        /// </summary>
        public void Handle(DownloadUSSMessage message) { Console.WriteLine("Install progress: " + message.ProgressPercentage + "%"); }
    }
}
