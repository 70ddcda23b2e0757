using System;
using System.Collections.Generic;
using System.IO;
using HPUIODataProvider;
using HPUIODataProvider.Services;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs P1 to P10 over USB: the USB stand-in, named by HPUIO_USB_PRINTER = "pid:port", writes the product's requests
    /// to the printer stand-in's plain HTTP port. Each USB request waits 2 s in the product's code: the calls are few.
    /// </summary>
    [Collection("Printer")]
    public class UsbPrinterTests
    {
        /// <summary>
        /// The product id, used both in the variable's "pid:port" value and as the id passed to
        /// every USB call; the not-connected test uses "c312" so that nothing matches.
        /// </summary>
        private const string Pid = "c311";
        private const HPDevice.SelectedPrinterConnectivity Usb = HPDevice.SelectedPrinterConnectivity.Usb;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts on the fixture's port
        /// even if an earlier test left the variable on a variant that has since been disposed.
        /// </summary>
        public UsbPrinterTests(PrinterFixture printer)
        {
            PlugIn(printer.HttpPort);
        }

        private static void PlugIn(int httpPort)
        {
            // With a fixture port of 8080, for example, the value becomes "c311:8080".
            Environment.SetEnvironmentVariable("HPUIO_USB_PRINTER", Pid + ":" + httpPort);
        }

        // The sample printer without its discovery tree, plugged in: a CDM printer.
        private static IDisposable StartCdmPrinter()
        {
            // The lambda edits the variant's copy of the data before it is served, and httpPort
            // receives that variant's port. The caller must dispose the returned object, normally
            // with using.
            var printer = PrinterFixture.StartVariant(folder => File.Delete(Path.Combine(folder, "DevMgmt", "DiscoveryTree.xml")), out _, out int httpPort);
            PlugIn(httpPort);
            return printer;
        }

        // Discovery tree first, as over the network: naming services discovery (sample) it is PartialCDM, and such a printer
        // reads LEDM first; without the tree, services discovery makes it CDM.
        [Fact]
        public void P1_UsbDeviceType_FollowsTheDiscoveryResources()
        {
            Assert.Equal(HPDevice.DeviceType.PartialCDM, new HPDeviceFactory().GetDeviceType(Pid, Usb));

            // The asserted Uri is an LEDM resource, which shows the PartialCDM printer answered
            // from its LEDM data here.
            UIOResponse response = new ProductConfigDetails().GetFWVersion(out string fwVersion);

            Assert.Equal("SIP4200_2501A", fwVersion);
            Assert.Equal(("/DevMgmt/ProductConfigDyn.xml", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));

            // Inside this block the variable points at the variant, and after it the next test's
            // constructor points it back.
            using (StartCdmPrinter())
            {
                Assert.Equal(HPDevice.DeviceType.CDM, new HPDeviceFactory().GetDeviceType(Pid, Usb));
            }
        }

        [Fact]
        public void P2_UsbCompletePayload_IsTheResourceAsServed_EmptyOn404()
        {
            var httpUtil = new IOHttpUtil();

            string payload = httpUtil.UsbGetCompletePayload(Pid, "/DevMgmt/ProductConfigDyn.xml", out UIOResponse response);
            string missing = httpUtil.UsbGetCompletePayload(Pid, "/cdm/system/v1/missing", out UIOResponse missingResponse);

            Assert.Equal(File.ReadAllText(Path.Combine(PrinterFixture.SampleData, "DevMgmt", "ProductConfigDyn.xml")), payload);
            Assert.Equal(("/DevMgmt/ProductConfigDyn.xml", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
            // A 404 yields an empty string, whereas the unreachable-device case below yields null.
            Assert.Equal(string.Empty, missing);
            Assert.Equal(("/cdm/system/v1/missing", "404", "NotFound"), (missingResponse.Uri, missingResponse.ResponseCode, missingResponse.ResponseStatus));
        }

        [Fact]
        public void P3ToP9_UsbServices_ReadTheCdmData()
        {
            using var printer = StartCdmPrinter();
            // The device type is read first and its result is discarded, in the same order as P1,
            // where the type is read before the firmware version.
            new HPDeviceFactory().GetDeviceType(Pid, Usb);

            UIOResponse response = new ProductConfigDetails().GetProductInfo(out ProductInformation info);
            new ConsumableConfigDetails().GetInkLevel(out Dictionary<string, string> inkLevel);
            new AdaptersInfo().GetIPv4Settings(out Dictionary<string, string> ipv4);
            new WiFiDetails().GetSupportedWiFiProfiles(out Dictionary<int, SupportedWiFiDetails> wifi);
            new NetworkServices().GetInternetConnectionStatus(out Dictionary<string, string> internet);
            new DevManagement().GetProxyConfigSupport(out Dictionary<string, string> proxy);
            // Only the first and last calls keep their responses, and the other services are
            // checked through their out values alone.
            UIOResponse firmwareResponse = new FirmwareUpdateDetails().GetFirmwareUpdateConfig(out Dictionary<string, string> firmware);

            // The firmware version differs from P1's "SIP4200_2501A", which shows it came from the
            // CDM data rather than the LEDM data.
            Assert.Equal(("4200B", "CN26X9Y8Z7", "5e6f7a8b-9c0d-4e1f-8a2b-3c4d5e6f7a8b", "34200", "SIP4200_2602C"), (info.ProductNumber, info.SerialNumber, info.DeviceUuid, info.ServiceID, info.FWVersion));
            Assert.Equal(("/cdm/system/v1/identity", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
            Assert.Equal(new Dictionary<string, string> { { "K", "58" }, { "CMY", "23" } }, inkLevel);
            Assert.Equal(("wifi0", "10.0.7.42", "255.255.0.0", "dhcpv4"), (ipv4["AdapterName"], ipv4["IPv4Address"], ipv4["SubnetMask"], ipv4["ConfigMethod"]));
            // The 1 is a dictionary key, not a list position.
            Assert.Equal(("StandInNet-5G", "36", "aes", "wpaPersonal"), (wifi[1].SSID, wifi[1].Channel, wifi[1].EncryptionType, wifi[1].AuthenticationMode));
            Assert.Equal(new Dictionary<string, string> { { "State", "connected" }, { "FailureReason", "none" } }, internet);
            Assert.Equal(new Dictionary<string, string> { { "Enabled", "true" }, { "Port", "3128" }, { "Address", "10.0.0.8" } }, proxy);
            Assert.Equal(new Dictionary<string, string> { { "AutoUpdateEnabled", "true" }, { "AutoUpdateEnabledIsEditable", "false" } }, firmware);
            Assert.Equal(("/cdm/firmwareUpdate/v2/configuration", "200", "OK"), (firmwareResponse.Uri, firmwareResponse.ResponseCode, firmwareResponse.ResponseStatus));
        }

        // No WinUSB device has this product id: the code falls back to the raw USB REST path (GetResponseFromRestPath),
        // whose registry lookup finds no device either: 904 and no data.
        [Fact]
        public void UsbPrinterNotConnected_DeviceTypeNone_And904WithoutData()
        {
            Assert.Equal(HPDevice.DeviceType.None, new HPDeviceFactory().GetDeviceType("c312", Usb));

            string payload = new IOHttpUtil().UsbGetCompletePayload("c312", "/cdm/system/v1/identity", out UIOResponse response);

            // Null here, as opposed to P2's empty string, marks a request that never reached a
            // printer.
            Assert.Null(payload);
            Assert.Equal(("/cdm/system/v1/identity", "904", "DeviceCommunicationError"), (response.Uri, response.ResponseCode, response.ResponseStatus));
        }

        // The variant printer answers /cdm/system/v1/identity only to a request carrying its access token.
        [Fact]
        public void P10_UsbToken_WrongPasswordGetsNone_RightPasswordIsCarriedByLaterRequests()
        {
            using (PrinterFixture.StartVariant(folder =>
            {
                string file = Path.Combine(folder, "credentials.json");
                JObject credentials = JObject.Parse(File.ReadAllText(file));
                // Replaces any existing bearer_resources value with a one-element array, so only
                // the identity resource requires the token.
                credentials["bearer_resources"] = new JArray("/cdm/system/v1/identity");
                File.WriteAllText(file, credentials.ToString());
            }, out _, out int httpPort))
            {
                PlugIn(httpPort);
                var token = new CDMOauth2Token();
                var httpUtil = new IOHttpUtil();

                // The order matters: a refused token, then a request that gets 401, then a granted
                // token, then a request on the same IOHttpUtil instance that succeeds. Only a
                // token granted before a request lets that request through.
                UIOResponse refused = token.CreateCDMToken(Pid, Usb, "admin", "Pin-0000");
                httpUtil.UsbGetCompletePayload(Pid, "/cdm/system/v1/identity", out UIOResponse withoutToken);
                UIOResponse granted = token.CreateCDMToken(Pid, Usb, "admin", "Pin-4815");
                string identity = httpUtil.UsbGetCompletePayload(Pid, "/cdm/system/v1/identity", out UIOResponse withToken);

                Assert.Equal(("/cdm/oauth2/v1/token", "401", "Unauthorized"), (refused.Uri, refused.ResponseCode, refused.ResponseStatus));
                Assert.Equal("401", withoutToken.ResponseCode);
                Assert.Equal(("/cdm/oauth2/v1/token", "200", "OK"), (granted.Uri, granted.ResponseCode, granted.ResponseStatus));
                Assert.Equal("200", withToken.ResponseCode);
                Assert.Contains("\"serialNumber\": \"CN26X9Y8Z7\"", identity);
            }
        }
    }
}
