/*
 * Drives the library's device classes over HTTPS against the test printer server. Each test checks
 * a getter's values and the Uri, code and status of the response it reports. Most tests use the
 * shared sample printer, which its discovery resources make PartialCDM. The others start a variant
 * whose data folder a lambda changes, to make it LEDM, CDM or None, or to remove or alter one
 * resource. The detail classes are built without an address, so every test using them first calls
 * GetDeviceType on the printer's address and drops the result; their later calls rely on what that
 * call leaves behind. Where the LEDM and CDM sample files hold different values, the asserted
 * value shows which protocol a getter read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using HPUIODataProvider;
using HPUIODataProvider.Model.Supplies.SuppliesPublic;
using HPUIODataProvider.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs P1 to P9 over HTTPS against the printer stand-in (sample data or a changed copy), called the way a caller does.
    /// </summary>
    [Collection("Printer")]
    public class NetworkPrinterTests
    {
        /// <summary>
        /// Shared printer from the "Printer" collection fixture; its Address is passed as is to the
        /// library.
        /// </summary>
        private readonly PrinterFixture _printer;

        public NetworkPrinterTests(PrinterFixture printer)
        {
            _printer = printer;
        }

        [Fact]
        public void P1_SamplePrinter_IsPartialCdm()
        {
            // Only the detection result is checked, so no detail class depends on this call.
            Assert.Equal(HPDevice.DeviceType.PartialCDM, new HPDeviceFactory().GetDeviceType(_printer.Address));
        }

        [Fact]
        public void P2_CompletePayload_IsTheResourceAsServed()
        {
            // GetCompletePayload takes the address itself, so it needs no prior GetDeviceType
            // call. It returns the body as text, here identity.json exactly as served in chunks.
            string payload = new IOHttpUtil().GetCompletePayload(_printer.Address, "/cdm/system/v1/identity", out UIOResponse response);

            Assert.Equal(File.ReadAllText(Path.Combine(PrinterFixture.SampleData, "cdm", "system", "v1", "identity.json")), payload);
            Assert.Equal(("/cdm/system/v1/identity", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
            // The process-wide validation callback must be set by now, or this invocation throws.
            // It is expected to answer false for a certificate reported with
            // RemoteCertificateChainErrors.
            Assert.False(ServicePointManager.ServerCertificateValidationCallback(null, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
        }

        [Fact]
        public void P3_Product_ComesFromLedmProductConfig()
        {
            new HPDeviceFactory().GetDeviceType(_printer.Address);
            var product = new ProductConfigDetails();

            // All four getters read the LEDM ProductConfigDyn.xml, as the response Uri shows. On
            // this PartialCDM printer that file is used while it exists (compare
            // PartialCdm_WhereLedmLacksTheData_ReadsCdm).
            UIOResponse response = product.GetProductInfo(out ProductInformation info);
            product.GetFWVersion(out string fwVersion);
            product.GetBornOnDate(out string bornOn);
            product.GetDeviceWarrantyStatus(out string warranty);

            Assert.Equal(("4200A", "CN25A1B2C3", "1c852a4d-b800-1f08-abcd-0123456789ab", "31045", "Germany", "Stand-In Printer 4200 series", "SIP4200_2501A"),
                (info.ProductNumber, info.SerialNumber, info.DeviceUuid, info.ServiceID, info.CountryAndRegionName, info.MakeAndModel, info.FWVersion));
            Assert.Equal(("/DevMgmt/ProductConfigDyn.xml", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
            Assert.Equal("SIP4200_2501A", fwVersion);
            // Worked through the service id rule: 31045 / 1000 = 31, and 31 + 1990 gives the year
            // built here. 31045 % 1000 = 45, and day 45 of that year is month 2, day 14. The
            // strings compare as DateTime.ToString text in the current culture.
            Assert.Equal(new DateTime(2021, 2, 14).ToString(), bornOn);
            // 406 days after that born-on date lie long before today, so the warranty reads
            // expired.
            Assert.Equal("expired", warranty);
        }

        [Fact]
        public void P4_Supplies_ComeFromLedmConsumablesAndUsage()
        {
            new HPDeviceFactory().GetDeviceType(_printer.Address);
            var supplies = new ConsumableConfigDetails();

            // Status, ink level, warranty and Pepto data are keyed by the supply names of the LEDM
            // file, K and CMY. A CDM printer gives C, K, M and Y instead (see
            // CdmPrinter_NeverReadsLedm).
            supplies.GetSuppliesStatus(out Dictionary<string, string> status);
            supplies.GetInkLevel(out Dictionary<string, string> inkLevel);
            supplies.GetSupplyWarrantyStatus(out Dictionary<string, string> warranty);
            supplies.GetPeptoData(out Dictionary<string, PeptoData> pepto);
            // Only this last response is kept: impressions come from ProductUsageDyn.xml, a
            // separate LEDM resource from the consumables.
            UIOResponse response = supplies.GetTotalImpressionsCount(out string impressions);

            Assert.Equal(new Dictionary<string, string> { { "K", "IXVEVO" }, { "CMY", "IXVEVO" } }, status);
            Assert.Equal(new Dictionary<string, string> { { "K", "64" }, { "CMY", "37" } }, inkLevel);
            // LEDM warranty text is valid or expired, where the CDM data gives false or true (see
            // PartialCdm_WhereLedmLacksTheData_ReadsCdm).
            Assert.Equal(new Dictionary<string, string> { { "K", "valid" }, { "CMY", "expired" } }, warranty);
            Assert.Equal(("LK0064A1", "64", "ok", "false"), (pepto["K"].SerialNumber, pepto["K"].ConsumablePercentageLevelRemaining, pepto["K"].ConsumableState, pepto["K"].IsRefilled));
            Assert.Equal(("LC0037B2", "37", "low", "true"), (pepto["CMY"].SerialNumber, pepto["CMY"].ConsumablePercentageLevelRemaining, pepto["CMY"].ConsumableState, pepto["CMY"].IsRefilled));
            Assert.Equal("4321", impressions);
            Assert.Equal(("/DevMgmt/ProductUsageDyn.xml", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
            // With StringEnumConverter the member serializes as the lower-case text none, not as
            // its member name.
            Assert.Equal("\"none\"", JsonConvert.SerializeObject(Anonymous.None, new StringEnumConverter())); // a CDM supply's state reason
        }

        [Fact]
        public void P5_Adapters_ComeFromLedmIoMgmtThenAdapterConfigs()
        {
            new HPDeviceFactory().GetDeviceType(_printer.Address);
            var adapters = new AdaptersInfo();

            // The getters mix sources on this PartialCDM printer, as the two kept responses show.
            // GetActiveAdapterDetails reports the CDM adapterConfigs resource, while
            // GetIPVersionSupport reports the LEDM Wifi0 Protocols resource.
            adapters.GetAdapterType(out Dictionary<string, string> types);
            UIOResponse response = adapters.GetActiveAdapterDetails(out AdapterConfigDetails active);
            adapters.GetActiveNetworkIP(out string activeIp);
            adapters.GetHostName(out string hostName);
            adapters.GetIPv4Settings(out Dictionary<string, string> ipv4);
            adapters.GetIPv6Settings(out Dictionary<string, string> ipv6);
            UIOResponse versionResponse = adapters.GetIPVersionSupport(out List<string> ipVersions);
            adapters.GetIpV6LinkLocalAddress(out Dictionary<string, string> linkLocal);
            adapters.GetFrequencyBandSupport(out List<string> bands);

            // The types keep the LEDM values Ethernet and Wifi; on a CDM printer they become
            // wiredEthernet and wifiStation.
            Assert.Equal(new Dictionary<string, string> { { "Eth0", "Ethernet" }, { "Wifi0", "Wifi" } }, types);
            Assert.Equal(("wifi0", "a0b1c2d3e4f5", "connected", "wifiStation", "-52"), (active.AdapterName, active.MacAddress, active.ConnectionState, active.AdapterType, active.DBM));
            Assert.Equal(("/cdm/ioConfig/v2/adapterConfigs", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
            // The active IP and the IPv4 settings hold different addresses in the sample data, so
            // these asserts show that the two getters read different resources.
            Assert.Equal(("10.0.7.42", "STANDIN4200"), (activeIp, hostName));
            Assert.Equal(("192.168.1.42", "255.255.255.0", "192.168.1.1", "DHCP"), (ipv4["IPv4Address"], ipv4["SubnetMask"], ipv4["DefaultGateway"], ipv4["ConfigMethod"]));
            Assert.Equal(("fe80::1a2b:3cff:fe4d:5e6f", "64", "LINK_LOCAL"), (ipv6["IPv6Address"], ipv6["IPAddressPrefixLength"], ipv6["IPConfigMethod"])); // the first of two addresses
            Assert.Equal(new[] { "ipv4", "ipv6" }, ipVersions);
            Assert.Equal("/IoMgmt/Adapters/Wifi0/Protocols", versionResponse.Uri);
            Assert.Equal(new Dictionary<string, string> { { "WiFi0_IPv6LinkLocalAddress", "fe80::1a2b:3cff:fe4d:5e6f" } }, linkLocal); // Wifi1, Eth0, Eth1: 404
            Assert.Equal(new[] { "2.4GHz", "5GHz" }, bands);
        }

        [Fact]
        public void P6_WiFi_ActiveAndScannedNetworksFromLedm()
        {
            new HPDeviceFactory().GetDeviceType(_printer.Address);
            var wifi = new WiFiDetails();

            // Active details come as named strings. The scanned networks are keyed by number, 1
            // and 2 for the two networks in the sample.
            wifi.GetActiveWiFiDetails(out Dictionary<string, string> active);
            UIOResponse response = wifi.GetSupportedWiFiProfiles(out Dictionary<int, SupportedWiFiDetails> profiles);

            // There is no SignalStrength key here, unlike the CDM variant's active WiFi details,
            // which add one.
            Assert.Equal(new Dictionary<string, string> { { "SSID", "StandInNet-24" }, { "BSSID", "a0b1c2001121" }, { "Channel", "6" }, { "FrequencyBand", "2.4GHz" } }, active);
            Assert.Equal(new[] { 1, 2 }, profiles.Keys);
            Assert.Equal(("StandInNet-5G", "36", "aes", "wpa2PSK", "4"), (profiles[1].SSID, profiles[1].Channel, profiles[1].EncryptionType, profiles[1].AuthenticationMode, profiles[1].SignalStrength));
            Assert.Equal(("NeighbourNet", "true"), (profiles[2].SSID, profiles[2].WpsSupport));
            Assert.Equal(("/IoMgmt/Adapters/Wifi0/WifiNetworks", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
        }

        [Fact]
        public void P7_InternetCheck_ComesFromLedmIccStatus()
        {
            new HPDeviceFactory().GetDeviceType(_printer.Address);

            // The state and failure reason come from the LEDM ICCStatus resource. Its path has no
            // extension, so the server answers it from ICCStatus.xml.
            UIOResponse response = new NetworkServices().GetInternetConnectionStatus(out Dictionary<string, string> status);

            Assert.Equal(new Dictionary<string, string> { { "State", "connected" }, { "FailureReason", "none" } }, status);
            Assert.Equal(("/Utilities/ICCStatus", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
        }

        [Fact]
        public void P8_Proxy_ComesFromProxyConfig_AndPartialCdmSupportsLedm()
        {
            new HPDeviceFactory().GetDeviceType(_printer.Address);
            var devManagement = new DevManagement();

            // Proxy settings come from the CDM proxyConfig resource even though this printer also
            // reports LEDM support, the same mix of sources as P5.
            UIOResponse response = devManagement.GetProxyConfigSupport(out Dictionary<string, string> proxy);

            Assert.Equal(new Dictionary<string, string> { { "Enabled", "true" }, { "Port", "3128" }, { "Address", "10.0.0.8" } }, proxy);
            Assert.Equal(("/cdm/network/v1/proxyConfig", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
            Assert.True(devManagement.IsLedmSupported());
        }

        [Fact]
        public void P9_FirmwareUpdateConfig_ComesFromLedmFirmwareUpdateDyn()
        {
            new HPDeviceFactory().GetDeviceType(_printer.Address);

            UIOResponse response = new FirmwareUpdateDetails().GetFirmwareUpdateConfig(out Dictionary<string, string> config);

            Assert.Equal(new Dictionary<string, string> { { "AutomaticCheck", "enabled" }, { "AutomaticUpdate", "disabled" } }, config);
            // The file is served from the FirmwareUpdate folder, one of the four LEDM path
            // prefixes the server answers.
            Assert.Equal(("/FirmwareUpdate/FirmwareUpdateDyn.xml", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
        }

        // Device type: DiscoveryTree.xml naming /cdm/servicesDiscovery is PartialCDM (P1), without that name LEDM,
        // no DiscoveryTree.xml but services discovery CDM, neither None.
        [Theory]
        [InlineData("ledm", HPDevice.DeviceType.LEDM)]
        [InlineData("cdm", HPDevice.DeviceType.CDM)]
        [InlineData("none", HPDevice.DeviceType.None)]
        public void DeviceType_FollowsTheDiscoveryResources(string variant, HPDevice.DeviceType expected)
        {
            // For ledm, the lambda renames the tree's discovery entry so it no longer names
            // servicesDiscovery. For cdm and none, the else branch deletes the tree. For none,
            // servicesDiscovery.json is deleted as well, so both discovery resources are gone.
            using (PrinterFixture.StartVariant(folder =>
            {
                string tree = Path.Combine(folder, "DevMgmt", "DiscoveryTree.xml");
                if (variant == "ledm")
                {
                    File.WriteAllText(tree, File.ReadAllText(tree).Replace("/cdm/servicesDiscovery", "/DevMgmt/ProductConfigDyn.xml"));
                }
                else
                {
                    File.Delete(tree);
                }
                if (variant == "none")
                {
                    File.Delete(Path.Combine(folder, "cdm", "servicesDiscovery.json"));
                }
            }, out string address, out _))
            {
                // A fresh HPDeviceFactory probes the variant's own address; the shared sample
                // printer is untouched.
                Assert.Equal(expected, new HPDeviceFactory().GetDeviceType(address));
            }
        }

        [Fact]
        public void PartialCdm_WhereLedmLacksTheData_ReadsCdm()
        {
            // Removes the three LEDM files behind product, consumable and usage data. The tree
            // still names servicesDiscovery, so the printer stays PartialCDM and those getters
            // must turn to CDM.
            using (PrinterFixture.StartVariant(folder =>
            {
                File.Delete(Path.Combine(folder, "DevMgmt", "ProductConfigDyn.xml"));
                File.Delete(Path.Combine(folder, "DevMgmt", "ConsumableConfigDyn.xml"));
                File.Delete(Path.Combine(folder, "DevMgmt", "ProductUsageDyn.xml"));
            }, out string address, out _))
            {
                new HPDeviceFactory().GetDeviceType(address);
                var supplies = new ConsumableConfigDetails();

                UIOResponse response = new ProductConfigDetails().GetProductInfo(out ProductInformation info);
                supplies.GetInkLevel(out Dictionary<string, string> inkLevel);
                supplies.GetSupplyWarrantyStatus(out Dictionary<string, string> warranty);
                supplies.GetTotalImpressionsCount(out string impressions);

                // Every value differs from the LEDM sample (4200A, 64 and 37, valid and expired,
                // 4321), so a stale LEDM read would fail here.
                Assert.Equal(("4200B", "CN26X9Y8Z7", "SIP4200_2602C", "Stand-In Printer 4200e series"), (info.ProductNumber, info.SerialNumber, info.FWVersion, info.MakeAndModel));
                Assert.Equal(("/cdm/system/v1/identity", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
                Assert.Equal(new Dictionary<string, string> { { "K", "58" }, { "CMY", "23" } }, inkLevel);
                Assert.Equal(new Dictionary<string, string> { { "K", "false" }, { "CMY", "true" } }, warranty);
                Assert.Equal("8765", impressions);
            }
        }

        [Fact]
        public void CdmPrinter_NeverReadsLedm()
        {
            // Deleting DiscoveryTree.xml alone makes the printer CDM, as in the theory above.
            // Every other LEDM file stays in place, so a getter that read LEDM would return the
            // sample LEDM values instead of the CDM ones asserted below.
            using (PrinterFixture.StartVariant(folder => File.Delete(Path.Combine(folder, "DevMgmt", "DiscoveryTree.xml")), out string address, out _))
            {
                new HPDeviceFactory().GetDeviceType(address);
                var product = new ProductConfigDetails();
                var adapters = new AdaptersInfo();

                product.GetFWVersion(out string fwVersion);
                product.GetBornOnDate(out string bornOn);
                adapters.GetIPv4Settings(out Dictionary<string, string> ipv4);
                adapters.GetFrequencyBandSupport(out List<string> bands);
                adapters.GetAdapterType(out Dictionary<string, string> types);
                adapters.GetIpV6LinkLocalAddress(out Dictionary<string, string> linkLocal);
                new WiFiDetails().GetActiveWiFiDetails(out Dictionary<string, string> activeWifi);
                new ConsumableConfigDetails().GetPeptoData(out Dictionary<string, PeptoData> pepto);

                // IsLedmSupported is false for CDM, the reverse of P8.
                Assert.False(new DevManagement().IsLedmSupported());
                Assert.Equal("SIP4200_2602C", fwVersion);
                // The ServiceID 31045 is still in the LEDM file, so the LEDM born-on rule would
                // give the date of P3; the date asserted here differs from it.
                Assert.Equal(new DateTime(2024, 7, 18).ToString(), bornOn);
                Assert.Equal(("wifi0", "10.0.7.42", "255.255.0.0", "dhcpv4"), (ipv4["AdapterName"], ipv4["IPv4Address"], ipv4["SubnetMask"], ipv4["ConfigMethod"]));
                // Band and adapter names keep CDM's own values, such as _5GHz and wiredEthernet,
                // not the LEDM 2.4GHz, 5GHz, Ethernet and Wifi.
                Assert.Equal(new[] { "_5GHz" }, bands);
                Assert.Equal(new Dictionary<string, string> { { "Eth0", "wiredEthernet" }, { "Wifi0", "wifiStation" } }, types);
                Assert.Equal(new Dictionary<string, string> { { "WiFi0_IPv6LinkLocalAddress", "fe80::a2b1:c2ff:fed3:e4f5" } }, linkLocal);
                Assert.Equal(new Dictionary<string, string> { { "SSID", "StandInNet-5G" }, { "BSSID", "a0b1c2001122" }, { "Channel", "36" }, { "FrequencyBand", "_5GHz" }, { "SignalStrength", "4" } }, activeWifi);
                // CDM lists four supplies, enumerated in the order C, K, M, Y; the LEDM data gave
                // two, K and CMY.
                Assert.Equal(new[] { "C", "K", "M", "Y" }, pepto.Keys);
                Assert.Equal(("CK0058D4", "58", "ok", "false"), (pepto["K"].SerialNumber, pepto["K"].ConsumablePercentageLevelRemaining, pepto["K"].ConsumableState, pepto["K"].IsRefilled));
            }
        }

        [Fact]
        public void LedmPrinter_NeverReadsCdm_EvenWhenItsLedmResourceIsMissing()
        {
            // Renaming the tree's discovery entry makes the printer LEDM. Removing
            // ConsumableConfigDyn.xml takes away the consumable data, while servicesDiscovery.json
            // and the CDM files are still served.
            using (PrinterFixture.StartVariant(folder =>
            {
                string tree = Path.Combine(folder, "DevMgmt", "DiscoveryTree.xml");
                File.WriteAllText(tree, File.ReadAllText(tree).Replace("/cdm/servicesDiscovery", "/DevMgmt/ProductConfigDyn.xml"));
                File.Delete(Path.Combine(folder, "DevMgmt", "ConsumableConfigDyn.xml"));
            }, out string address, out _))
            {
                new HPDeviceFactory().GetDeviceType(address);

                UIOResponse inkResponse = new ConsumableConfigDetails().GetInkLevel(out Dictionary<string, string> inkLevel);
                UIOResponse fwResponse = new FirmwareUpdateDetails().GetFirmwareUpdateConfig(out Dictionary<string, string> config);

                Assert.True(new DevManagement().IsLedmSupported());
                // There is no fallback to CDM, whose ink levels are 58 and 23. The getter returns
                // an empty dictionary and reports the LEDM path with 404 and status InvalidXml.
                Assert.Empty(inkLevel);
                Assert.Equal(("/DevMgmt/ConsumableConfigDyn.xml", "404", "InvalidXml"), (inkResponse.Uri, inkResponse.ResponseCode, inkResponse.ResponseStatus));
                // Other LEDM resources are unaffected by the one missing file.
                Assert.Equal(new Dictionary<string, string> { { "AutomaticCheck", "enabled" }, { "AutomaticUpdate", "disabled" } }, config);
                Assert.Equal(("/FirmwareUpdate/FirmwareUpdateDyn.xml", "200", "OK"), (fwResponse.Uri, fwResponse.ResponseCode, fwResponse.ResponseStatus));
            }
        }

        [Fact]
        public void MissingResource_PayloadSays404NotFound()
        {
            // The server answers 404 for the nonexistent missing.json. The payload is then an
            // error text, not an empty string or an exception.
            string payload = new IOHttpUtil().GetCompletePayload(_printer.Address, "/cdm/system/v1/missing", out UIOResponse response);

            Assert.StartsWith("ERROR:", payload);
            // The status text is NotFound here, whereas the LEDM getter in the previous test
            // reports InvalidXml for the same 404 code.
            Assert.Equal(("/cdm/system/v1/missing", "404", "NotFound"), (response.Uri, response.ResponseCode, response.ResponseStatus));
        }

        // Born-on date: year = service id / 1000 + 1990, day of that year = service id % 1000; the warranty lasts 406 days.
        [Fact]
        public void BornOnDateAndWarranty_FollowTheServiceId()
        {
            // Made 100 days before today, which is inside the 406-day warranty, so the status must
            // be active.
            DateTime made = DateTime.Today.AddDays(-100);
            // Inverts the rule. For a made day in year 1990 + 35 at day 60, the id is 35 * 1000 +
            // 60 = 35060. Day of year never exceeds 366, so it fits in the last three digits.
            string serviceId = ((made.Year - 1990) * 1000 + made.DayOfYear).ToString();
            using (PrinterFixture.StartVariant(folder =>
            {
                string config = Path.Combine(folder, "DevMgmt", "ProductConfigDyn.xml");
                // The search text must match the sample element exactly. If it does not, the id
                // stays 31045 and the born-on assert fails.
                File.WriteAllText(config, File.ReadAllText(config).Replace("<dd:ServiceID>31045<", "<dd:ServiceID>" + serviceId + "<"));
            }, out string address, out _))
            {
                new HPDeviceFactory().GetDeviceType(address);
                var product = new ProductConfigDetails();

                product.GetBornOnDate(out string bornOn);
                UIOResponse response = product.GetDeviceWarrantyStatus(out string warranty);

                // DateTime.Today has midnight as its time of day, so both sides format the same
                // date and time in the current culture.
                Assert.Equal(made.ToString(), bornOn);
                Assert.Equal("active", warranty);
                Assert.Equal(("/DevMgmt/ProductConfigDyn.xml", "200", "OK"), (response.Uri, response.ResponseCode, response.ResponseStatus));
            }
        }
    }
}
