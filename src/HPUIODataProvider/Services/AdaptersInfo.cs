/*
 * Reads network adapter information from a printer. For most queries it tries an XML-based LEDM
 * page first and falls back to the JSON CDM adapter-config resource when that gives nothing. Each
 * public Get method clears the static HttpRequestResponse fields and calls a LEDM helper. If that
 * result is null or empty, it calls the matching CDM helper. It then copies HttpRequestResponse's
 * Uri, code and status into the UIOResponse it returns, while the data itself goes out through an
 * out parameter. LEDM helpers skip devices whose HPDevice.Type is CDM. Every CDM helper calls
 * GetAdapterconfigs, so each CDM lookup issues its own request and deserializes a fresh
 * AdapterConfigs. At every level, exceptions are logged by message and rethrown.
 */
using Hp.Bridge.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml;
using HPUIODataProvider.Model.AdapterConfigs;

namespace HPUIODataProvider.Services
{
    /// <summary>
    /// Each instance owns its own IOHttpUtil, but the logger and the HttpRequestResponse status
    /// fields are static. The status a public method reports is whatever those shared fields hold
    /// between that method's reset and its final read, so one query should finish before the next
    /// begins.
    /// </summary>
    public class AdaptersInfo
    {
        #region Private Members

        /// <summary>
        /// The logger
        /// </summary>
        static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;
        /// <summary>
        /// Set from HPDevice.IP in the constructor when that is non-empty, and otherwise left null.
        /// Every request in this class passes HPDevice.IP directly rather than this field.
        /// </summary>
        public string _ip;

        /// <summary>
        /// LEDM adapters page. GetAdapterNameLEDM, GetAdapterTypeLEDM, GetConnectionStateLEDM,
        /// GetSignalStrengthLEDM and GetAdapterDetailsLEDM each request and parse it separately;
        /// nothing is shared between them.
        /// </summary>
        private const string LEDM_ELEMENT_IOMGMT_ADAPTERS = "/IoMgmt/Adapters";

        /// <summary>
        /// CDM resource read by GetAdapterconfigs. Its JSON body is deserialized into
        /// AdapterConfigs, which every CDM helper in this class reads.
        /// </summary>
        private const string IO_ADAPTER_CONFIGS = "/cdm/ioConfig/v2/adapterConfigs";
		
        /// <summary>
        /// VSA codes exist here only as a Wifi0 path, so GetVsaCodeLEDM never reports codes for any
        /// other adapter.
        /// </summary>
        private const string IOMGMT_ADAPTERS_VSACODES = "/IoMgmt/Adapters/Wifi0/VsaCodes.xml";
        /// <summary>
        /// Per-adapter protocol pages. The IPv4, IPv6 and IP-version LEDM helpers read only this
        /// Wifi0 page; GetIpV6LinkLocalAddressLEDM reads all four.
        /// </summary>
        private const string IOMGMT_ADAPTERS_WIFI0_PROTOCOLS = "/IoMgmt/Adapters/Wifi0/Protocols";
        private const string IOMGMT_ADAPTERS_WIFI1_PROTOCOLS = "/IoMgmt/Adapters/Wifi1/Protocols";
        private const string IOMGMT_ADAPTERS_ETH0_PROTOCOLS = "/IoMgmt/Adapters/eth0/Protocols";
        private const string IOMGMT_ADAPTERS_ETH1_PROTOCOLS = "/IoMgmt/Adapters/eth1/Protocols";
		
        /// <summary>
        /// Capability page searched by GetFrequencyBandSupportLEDM for iocap:FrequencyBandSupport
        /// elements.
        /// </summary>
        private const string IOMGMT_IOMGMTCAP = "/IoMgmt/IoMgmtCap.xml";
        
        /// <summary>
        /// Used for both transports and for LEDM and CDM alike: UsbHttpGetAsync with HPDevice.PID,
        /// or ReadCdmServiceData with HPDevice.IP.
        /// </summary>
        private IOHttpUtil httpUtil = new IOHttpUtil();
        
        #endregion
        #region Contructor
        /// <summary>
        /// Leaves _ip null when HPDevice.IP is null or empty. httpUtil is already created by its
        /// field initializer before this body runs.
        /// </summary>
        public AdaptersInfo()
        {
            if (!string.IsNullOrEmpty(HPDevice.IP))
            {
                _ip = HPDevice.IP;
            }
        }

        #endregion

        /// <summary>
        /// Returns adapter names through the out parameter. LEDM gives each name keyed by itself.
        /// When that result is null or empty, CDM gives names keyed Eth0, Eth1, Wifi0 and Wifi1.
        /// Unlike GetAdapterType, this fallback runs whatever the device type, so an LEDM device
        /// with an empty adapters page still triggers a CDM request.
        /// </summary>
        private UIOResponse GetAdapterName(out Dictionary<string, string> adapterNames)
        {
            // Starts with every field null. The values are filled only from HttpRequestResponse
            // after the lookups, never from the helpers' return values.
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            // Clearing the static status first means the UIOResponse below carries only what this
            // call's helpers leave behind. Without this, a Uri or code from an earlier query would
            // be reported as if it came from this one.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            // The caller's variable is written immediately, so even if a helper throws, the caller
            // sees null or whatever was assigned before the throw.
            adapterNames = null;
            try
            {
                adapterNames = GetAdapterNameLEDM();
                // Null and empty are treated alike. A LEDM helper returns an empty dictionary when
                // it skips a CDM device or gets an empty body, and null when the page parsed but
                // matched nothing. Either case moves on to CDM.
                if (adapterNames == null || adapterNames?.Count == 0)
                {
                    adapterNames = GetAdapterNameCDM();
                }
                // Copied after both lookups, so these describe whatever the helpers left in
                // HttpRequestResponse by then. The status enum is converted with GetDescription
                // before it is stored.
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                // The out parameter may already hold a LEDM result when the CDM call throws.
                // Because out writes go straight to the caller's variable, the caller can see that
                // partial value alongside the exception.
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Maps adapter name to adapter type. The LEDM result pairs each io:HardwareConfig name
        /// with an io:IoMgmtResourceType. The CDM fallback, keyed Eth0/Eth1/Wifi0/Wifi1, runs only
        /// when HPDevice.Type is not LEDM. So an LEDM device whose adapters page parses without any
        /// pair returns null, with status XmlNodeDoesNotExist set by GetAdapterTypeLEDM.
        /// </summary>
        public UIOResponse GetAdapterType(out Dictionary<string, string> adapterTypes)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            adapterTypes = null;
            try
            {
                adapterTypes = GetAdapterTypeLEDM();
                if (adapterTypes == null || adapterTypes?.Count == 0)
                {
                    // On LEDM devices the CDM resource is never requested here. A null or empty
                    // LEDM result is handed to the caller as it stands.
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        adapterTypes = GetAdapterTypeCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// LEDM gives each adapter's dd:IsConnected text keyed by dd:Name. CDM gives each adapter's
        /// ConnectionState text keyed Eth0, Eth1, Wifi0 and Wifi1. The keys and value vocabularies
        /// therefore depend on which source answered, and the fallback runs for any device type.
        /// </summary>
        private UIOResponse GetConnectionState(out Dictionary<string, string> connectionStates)
        {

            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            connectionStates = null;
            try
            {
                connectionStates = GetConnectionStateLEDM();
                if (connectionStates == null || connectionStates?.Count == 0)
                {
                    connectionStates = GetConnectionStateCDM();
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// LEDM yields at most one entry, under the key SignalStrength, taken from the first
        /// io:SignalInfo that has a value. CDM yields up to two, keyed Wifi0 and Wifi1. Callers
        /// must handle both shapes.
        /// </summary>
        private UIOResponse GetSignalStrength(out Dictionary<string, string> signalStrength)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            signalStrength = null;
            try
            {
                signalStrength = GetSignalStrengthLEDM();
                if (signalStrength == null || signalStrength?.Count == 0)
                {
                    signalStrength = GetSignalStrengthCDM();
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Has no LEDM step. The out value comes only from GetAdapterDetailsCDM, and only when
        /// HPDevice.Type is not LEDM, so LEDM devices get null together with the freshly reset
        /// status. On other devices a normal return never gives null; with no connected adapter the
        /// object simply has no fields set.
        /// </summary>
        public UIOResponse GetActiveAdapterDetails(out AdapterConfigDetails adapterDetails)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            adapterDetails = null;
            try
            {

                if (adapterDetails == null)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        adapterDetails = GetAdapterDetailsCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the IPv4 address of the first connected adapter that has one, checked in the
        /// order Eth0, Eth1, Wifi0, Wifi1. The result is null on LEDM devices, where no request is
        /// made, and also when no connected adapter has an address.
        /// </summary>
        public UIOResponse GetActiveNetworkIP(out String ipAddress)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            ipAddress = null;
            try
            {
                if (ipAddress == null)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        ipAddress = GetActiveNetworkIPCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Like GetActiveNetworkIP, this has only a CDM source and makes no request on LEDM
        /// devices. The name comes from the first adapter section that has a Hostname object,
        /// whether or not that adapter is connected.
        /// </summary>
        public UIOResponse GetHostName(out String hostName)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            hostName = null;
            try
            {
                if (hostName == null)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        hostName = GetHostNameCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// An adapter counts as up when the ToString of its ConnectionState equals connected,
        /// connectedInternet or connectedLocal, ignoring case. An up adapter without an Ipv4
        /// address does not end the search. Example: Eth0 connected with no address and Wifi0
        /// connectedInternet with one skips Eth0 and returns Wifi0's address. Wired adapters come
        /// first here, whereas the IPv4 and IPv6 settings helpers check Wifi0 first.
        /// </summary>
        private String GetActiveNetworkIPCDM()
        {
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                // If GetAdapterconfigs returned null or Eth0 is absent, the chain yields null and
                // string.Equals(null, ...) is false, so a missing adapter is passed over rather
                // than throwing.
                if (string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Eth0?.Ipv4?.Address.Ip != null)
                    {
                        return adapterConfigResult?.Eth0?.Ipv4?.Address.Ip;
                    }
                }

                if (string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Eth1?.Ipv4?.Address.Ip != null)
                    {
                        return adapterConfigResult?.Eth1?.Ipv4?.Address.Ip;
                    }
                }

                if (string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Wifi0?.Ipv4?.Address.Ip != null)
                    {
                        return adapterConfigResult?.Wifi0?.Ipv4?.Address.Ip;
                    }
                }

                if (string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Wifi1?.Ipv4?.Address.Ip != null)
                    {
                        return adapterConfigResult?.Wifi1?.Ipv4?.Address.Ip;
                    }
                }
                // Reached when no adapter is up with an address, which includes an empty CDM body
                // where GetAdapterconfigs returned null.
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Checks Eth0, Eth1, Wifi0, Wifi1 in that order and ignores connection state. The first
        /// adapter whose Identity.Hostname object exists decides the result even when its Name is
        /// null, so later adapters are not consulted in that case.
        /// </summary>
        private string GetHostNameCDM()
        {
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                if (adapterConfigResult?.Eth0?.Identity?.Hostname != null)
                {
                    return adapterConfigResult?.Eth0?.Identity?.Hostname?.Name?.ToString();
                }

                if (adapterConfigResult?.Eth1?.Identity?.Hostname != null)
                {
                    return adapterConfigResult?.Eth1?.Identity?.Hostname?.Name?.ToString();
                }

                if (adapterConfigResult?.Wifi0?.Identity?.Hostname != null)
                {
                    return adapterConfigResult?.Wifi0?.Identity?.Hostname?.Name?.ToString();
                }

                if (adapterConfigResult?.Wifi1?.Identity?.Hostname != null)
                {
                    return adapterConfigResult?.Wifi1?.Identity?.Hostname?.Name?.ToString();
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// LEDM reads the Wifi0 VSA codes page. If that gives nothing, GetVsaCodeCDM returns an
        /// empty dictionary and sets the status to CdmNotSupported, so on a normal return an empty
        /// result always comes with that status.
        /// </summary>
        private UIOResponse GetVsaCode(out Dictionary<string, string> vsaCodeInfo)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            vsaCodeInfo = null;
            try
            {
                vsaCodeInfo = GetVsaCodeLEDM();
                if (vsaCodeInfo == null || vsaCodeInfo?.Count == 0)
                {
                    vsaCodeInfo = GetVsaCodeCDM();
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// The LEDM source describes only the Wifi0 protocols page. The CDM fallback, used only
        /// when HPDevice.Type is not LEDM, picks the first connected adapter in the order Wifi0,
        /// Wifi1, Eth0, Eth1. It adds AdapterName and DhcpLeaseTime keys that the LEDM result never
        /// has.
        /// </summary>
        public UIOResponse GetIPv4Settings(out Dictionary<string, string> ipV4Settings)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            ipV4Settings = null;
            try
            {
                ipV4Settings = GetIPv4SettingsLEDM();
                if (ipV4Settings == null || ipV4Settings?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        ipV4Settings = GetIPv4SettingsCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as GetIPv4Settings, but for ipv6. The CDM variant fills only AdapterName,
        /// IPVersionSupport and DNSConfigMethod. The LEDM variant can also give IPv6Address,
        /// IPAddressPrefixLength and IPConfigMethod, so the available keys depend on which source
        /// answered.
        /// </summary>
        public UIOResponse GetIPv6Settings(out Dictionary<string, string> ipV6Settings)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };

            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            ipV6Settings = null;
            try
            {
                ipV6Settings = GetIPv6SettingsLEDM();
                if (ipV6Settings == null || ipV6Settings?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        ipV6Settings = GetIPv6SettingsCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// LEDM lists every dd:IPVersionSupport text on the Wifi0 protocols page. The CDM fallback,
        /// used only off LEDM devices, lists ipv4 and ipv6 per connected adapter and can repeat
        /// values.
        /// </summary>
        public UIOResponse GetIPVersionSupport(out List<string> ipVersionSupport)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            ipVersionSupport = null;
            try
            {
                ipVersionSupport = GetIPVersionSupportLEDM();
                if (ipVersionSupport == null || ipVersionSupport?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        ipVersionSupport = GetIPVersionSupportCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Both sources use the same per-adapter keys, such as WiFi0_IPv6LinkLocalAddress. The LEDM
        /// helper writes the status itself (code 200 and OK when at least one address is found),
        /// and that status is what gets copied into the response.
        /// </summary>
        public UIOResponse GetIpV6LinkLocalAddress(out Dictionary<string, string> ipV6LinkLocalAddress)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            ipV6LinkLocalAddress = null;
            try
            {
                ipV6LinkLocalAddress = GetIpV6LinkLocalAddressLEDM();
                if (ipV6LinkLocalAddress == null || ipV6LinkLocalAddress?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        ipV6LinkLocalAddress = GetIpV6LinkLocalAddressCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Collects the Band of the Wifi0 and then the Wifi1 station config, regardless of
        /// connection state. The list holds zero, one or two entries and repeats a band when both
        /// adapters report the same one. Ethernet sections are not read. On a normal return the
        /// list is empty rather than null.
        /// </summary>
        private List<string> GetFrequencyBandSupportCDM()
        {
            List<string> frequencyBandSupport = new List<string>();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                // The null check on WifiStationConfig lets an adapter without station config be
                // skipped instead of contributing a null entry.
                if (adapterConfigResult?.Wifi0?.WifiStationConfig != null)
                {
                    string band = adapterConfigResult?.Wifi0?.WifiStationConfig?.Band.ToString();
                    if (band != null)
                    {
                        frequencyBandSupport.Add(band);
                    }
                }
                if (adapterConfigResult?.Wifi1?.WifiStationConfig != null)
                {
                    string band = adapterConfigResult?.Wifi1?.WifiStationConfig?.Band.ToString();
                    if (band != null)
                    {
                        frequencyBandSupport.Add(band);
                    }
                }
                return frequencyBandSupport;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the inner text of every child of every iocap:FrequencyBandSupport element, in
        /// document order. There are three outcomes: an empty list for CDM devices or an empty
        /// body, null when the page parsed but had no such children, or the filled list.
        /// </summary>
        private List<string> GetFrequencyBandSupportLEDM()
        {
            List<string> frequencyBandSupport = new List<string>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {

                try
                {

                    logger.Info("GET  " + IOMGMT_IOMGMTCAP);

                    String responseString = null;

                    // USB is used only when the device is flagged as USB and has a PID; otherwise
                    // the request goes over the network to HPDevice.IP. .Result waits
                    // synchronously, and a faulted USB task surfaces here as an
                    // AggregateException, which the catch logs and rethrows.
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_IOMGMTCAP, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_IOMGMTCAP);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {

                        XmlDocument xmlDocument = new XmlDocument();

                        xmlDocument.LoadXml(responseString);
                        // GetElementsByTagName matches the qualified name exactly as written,
                        // prefix included. A page that uses another prefix for the same namespace
                        // therefore yields no matches and ends in the null result below.
                        foreach (XmlNode frequencyBandSupportNode in xmlDocument.GetElementsByTagName("iocap:FrequencyBandSupport"))
                        {
                            foreach (XmlNode child in frequencyBandSupportNode.ChildNodes)
                            {
                                frequencyBandSupport.Add(child.InnerText);
                            }
                        }
                        // An empty parse becomes null. The wrapper treats null and empty alike, so
                        // either one sends it to the CDM fallback when the device type allows.
                        frequencyBandSupport = frequencyBandSupport?.Count == 0 ? null : frequencyBandSupport;
                        return frequencyBandSupport;
                    }
                    else
                    {
                        // An empty body falls through to return the empty list created above, not
                        // null.
                        logger.Info("/IoMgmt/IoMgmtCap.xml content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return frequencyBandSupport;
        }

        /// <summary>
        /// Uses an else-if chain, so only the first connected adapter in the order Wifi0, Wifi1,
        /// Eth0, Eth1 is reported. Example: with Wifi0 and Wifi1 down and both Eth0 and Eth1
        /// connected, the result has AdapterName eth0. With no connected adapter the dictionary is
        /// returned empty.
        /// </summary>
        private Dictionary<string, string> GetIPv6SettingsCDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                // The three strings that count as up are compared case-insensitively, so
                // connectedlocal from the device matches as well.
                if (string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    results.Add("AdapterName", "wifi0");
                    results.Add("IPVersionSupport", "ipv6");
                    // Becomes null when Ipv6 or DnsServer is missing, because the ?. chain
                    // short-circuits. Dictionary accepts the null value, so the key is still
                    // present.
                    results.Add("DNSConfigMethod", adapterConfigResult?.Wifi0?.Ipv6?.DnsServer?.Primary.ConfigMethod.ToString());
                }

                else if (string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    results.Add("AdapterName", "wifi1");
                    results.Add("IPVersionSupport", "ipv6");
                    results.Add("DNSConfigMethod", adapterConfigResult?.Wifi1?.Ipv6?.DnsServer?.Primary.ConfigMethod.ToString());
                }

                else if (string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    results.Add("AdapterName", "eth0");
                    results.Add("IPVersionSupport", "ipv6");
                    results.Add("DNSConfigMethod", adapterConfigResult?.Eth0?.Ipv6?.DnsServer?.Primary.ConfigMethod.ToString());
                }

                else if (string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    results.Add("AdapterName", "eth1");
                    results.Add("IPVersionSupport", "ipv6");
                    results.Add("DNSConfigMethod", adapterConfigResult?.Eth1?.Ipv6?.DnsServer?.Primary.ConfigMethod.ToString());
                }
                return results;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Reads only the Wifi0 protocols page. For each io:Protocol whose dd:IPVersionSupport is
        /// ipv6 in any case, it records that text and the DNS config method, then walks
        /// io:Addresses into io:IPv6Addresses. Every child entry there is inspected.
        /// </summary>
        private Dictionary<string, string> GetIPv6SettingsLEDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {

                try
                {

                    logger.Info("GET  " + IOMGMT_ADAPTERS_WIFI0_PROTOCOLS);


                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_ADAPTERS_WIFI0_PROTOCOLS, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_ADAPTERS_WIFI0_PROTOCOLS);
                    }


                    if (!string.IsNullOrEmpty(responseString))
                    {

                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(responseString);
                        foreach (XmlNode node in xmlDocument.GetElementsByTagName("io:Protocol"))
                        {
                            if (node["dd:IPVersionSupport"] != null)
                            {
                                if (string.Equals(node["dd:IPVersionSupport"].InnerText, "ipv6", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Add rather than TryAdd. A second io:Protocol also marked
                                    // ipv6 would make this throw, which the catch logs and
                                    // rethrows.
                                    results.Add("IPVersionSupport", node["dd:IPVersionSupport"].InnerText);
                                    if (node["io:DNSConfigMethod"] != null)
                                    {
                                        results.Add("DNSConfigMethod", node["io:DNSConfigMethod"].InnerText);
                                    }
                                    foreach (XmlNode child in node.ChildNodes)
                                    {
                                        if (child.Name.Equals("io:Addresses"))
                                        {
                                            foreach (XmlNode addresses in child.ChildNodes)
                                            {
                                                if (addresses.Name.Equals("io:IPv6Addresses"))
                                                {
                                                    foreach (XmlNode ipv6Addresses in addresses.ChildNodes)
                                                    {
                                                        if (ipv6Addresses["dd:IPv6Address"] != null)
                                                        {
                                                            // TryAdd keeps the first value met, so with several
                                                            // IPv6 address entries only the first address,
                                                            // prefix length and config method are returned. They
                                                            // can come from different entries when the first
                                                            // entry lacks one of them.
                                                            results.TryAdd("IPv6Address", ipv6Addresses["dd:IPv6Address"].InnerText);
                                                        }
                                                        if (ipv6Addresses["dd:IPAddressPrefixLength"] != null)
                                                        {
                                                            results.TryAdd("IPAddressPrefixLength", ipv6Addresses["dd:IPAddressPrefixLength"].InnerText);
                                                        }
                                                        if (ipv6Addresses["dd:IPConfigMethod"] != null)
                                                        {
                                                            results.TryAdd("IPConfigMethod", ipv6Addresses["dd:IPConfigMethod"].InnerText);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Null on no matches, the same convention the other LEDM helpers use to
                        // signal "parsed but empty".
                        results = results?.Count == 0 ? null : results;
                        return results;
                    }
                    else
                    {
                        logger.Info("/IoMgmt/Adapters/Wifi0/Protocols content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            // Reached for CDM devices or an empty body, returning an empty dictionary that still
            // triggers the wrapper's fallback.
            return results;

        }

        /// <summary>
        /// The else-if chain picks the first connected adapter in the order Wifi0, Wifi1, Eth0,
        /// Eth1, which differs from GetActiveNetworkIPCDM's Eth0-first order. Example: with Eth0
        /// and Wifi0 both connected, this reports wifi0 while GetActiveNetworkIP returns Eth0's
        /// address.
        /// </summary>
        private Dictionary<string, string> GetIPv4SettingsCDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                if (string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    results.Add("AdapterName", "wifi0");
                    results.Add("IPVersionSupport", "ipv4");
                    results.Add("DNSConfigMethod", adapterConfigResult?.Wifi0?.Ipv4?.DnsServer?.Primary.ConfigMethod.ToString());
                    // On a normal return the dictionary either is empty or holds all eight keys
                    // added in this branch. Some values may be null when the Ipv4 or DNS data is
                    // missing.
                    results.Add("IPv4Address", adapterConfigResult?.Wifi0?.Ipv4?.Address.Ip);
                    results.Add("SubnetMask",adapterConfigResult?.Wifi0?.Ipv4?.Address.Subnet);
                    results.Add("DefaultGateway", adapterConfigResult?.Wifi0?.Ipv4?.Address.Gateway);
                    results.Add("ConfigMethod", adapterConfigResult?.Wifi0?.Ipv4?.Address.ActiveConfigMethod.ToString());
                    results.Add("DhcpLeaseTime", adapterConfigResult?.Wifi0?.Ipv4?.Address.DhcpLeaseTime);
                }

                else if (string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    results.Add("AdapterName", "wifi1");
                    results.Add("IPVersionSupport", "ipv4");
                    results.Add("DNSConfigMethod", adapterConfigResult?.Wifi1?.Ipv4?.DnsServer?.Primary.ConfigMethod.ToString());
                    results.Add("IPv4Address", adapterConfigResult?.Wifi1?.Ipv4?.Address.Ip);
                    results.Add("SubnetMask", adapterConfigResult?.Wifi1?.Ipv4?.Address.Subnet);
                    results.Add("DefaultGateway", adapterConfigResult?.Wifi1?.Ipv4?.Address.Gateway);
                    results.Add("ConfigMethod", adapterConfigResult?.Wifi1?.Ipv4?.Address.ActiveConfigMethod.ToString());
                    results.Add("DhcpLeaseTime", adapterConfigResult?.Wifi1?.Ipv4?.Address.DhcpLeaseTime);
                }

                else if (string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    results.Add("AdapterName", "eth0");
                    results.Add("IPVersionSupport", "ipv4");
                    results.Add("DNSConfigMethod", adapterConfigResult?.Eth0?.Ipv4?.DnsServer?.Primary.ConfigMethod.ToString());
                    results.Add("IPv4Address", adapterConfigResult?.Eth0?.Ipv4?.Address.Ip);
                    results.Add("SubnetMask", adapterConfigResult?.Eth0?.Ipv4?.Address.Subnet);
                    results.Add("DefaultGateway", adapterConfigResult?.Eth0?.Ipv4?.Address.Gateway);
                    results.Add("ConfigMethod", adapterConfigResult?.Eth0?.Ipv4?.Address.ActiveConfigMethod.ToString());
                    results.Add("DhcpLeaseTime", adapterConfigResult?.Eth0?.Ipv4?.Address.DhcpLeaseTime);
                }

                else if (string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    results.Add("AdapterName", "eth1");
                    results.Add("IPVersionSupport", "ipv4");
                    results.Add("DNSConfigMethod", adapterConfigResult?.Eth1?.Ipv4?.DnsServer?.Primary.ConfigMethod.ToString());
                    results.Add("IPv4Address", adapterConfigResult?.Eth1?.Ipv4?.Address.Ip);
                    results.Add("SubnetMask", adapterConfigResult?.Eth1?.Ipv4?.Address.Subnet);
                    results.Add("DefaultGateway", adapterConfigResult?.Eth1?.Ipv4?.Address.Gateway);
                    results.Add("ConfigMethod", adapterConfigResult?.Eth1?.Ipv4?.Address.ActiveConfigMethod.ToString());
                    results.Add("DhcpLeaseTime", adapterConfigResult?.Eth1?.Ipv4?.Address.DhcpLeaseTime);
                }

                return results;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Mirrors GetIPv6SettingsLEDM for the ipv4 io:Protocol on the Wifi0 page. It reads
        /// io:IPv4Addresses entries for address, subnet mask, default gateway and config method,
        /// and TryAdd keeps the first value found for each.
        /// </summary>
        private Dictionary<string, string> GetIPv4SettingsLEDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {

                try
                {
                    logger.Info("GET  " + IOMGMT_ADAPTERS_WIFI0_PROTOCOLS);


                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_ADAPTERS_WIFI0_PROTOCOLS, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_ADAPTERS_WIFI0_PROTOCOLS);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(responseString);
                        foreach (XmlNode node in xmlDocument.GetElementsByTagName("io:Protocol"))
                        {
                            if (node["dd:IPVersionSupport"] != null)
                            {
                                if (string.Equals(node["dd:IPVersionSupport"].InnerText, "ipv4", StringComparison.OrdinalIgnoreCase))
                                {
                                    // As in the IPv6 helper, a second io:Protocol marked ipv4
                                    // would make this Add throw, and the catch rethrows it.
                                    results.Add("IPVersionSupport", node["dd:IPVersionSupport"].InnerText);
                                    if (node["io:DNSConfigMethod"] != null)
                                    {
                                        results.Add("DNSConfigMethod", node["io:DNSConfigMethod"].InnerText);
                                    }
                                    foreach (XmlNode child in node.ChildNodes)
                                    {
                                        if (child.Name.Equals("io:Addresses"))
                                        {
                                            foreach (XmlNode addresses in child.ChildNodes)
                                            {
                                                if (addresses.Name.Equals("io:IPv4Addresses"))
                                                {
                                                    foreach (XmlNode ipv4Addresses in addresses.ChildNodes)
                                                    {
                                                        if (ipv4Addresses["dd:IPv4Address"] != null)
                                                        {
                                                            results.TryAdd("IPv4Address", ipv4Addresses["dd:IPv4Address"].InnerText);
                                                        }
                                                        if (ipv4Addresses["dd:SubnetMask"] != null)
                                                        {
                                                            results.TryAdd("SubnetMask", ipv4Addresses["dd:SubnetMask"].InnerText);
                                                        }
                                                        if (ipv4Addresses["dd:DefaultGateway"] != null)
                                                        {
                                                            results.TryAdd("DefaultGateway", ipv4Addresses["dd:DefaultGateway"].InnerText);
                                                        }
                                                        if (ipv4Addresses["dd:ConfigMethod"] != null)
                                                        {
                                                            results.TryAdd("ConfigMethod", ipv4Addresses["dd:ConfigMethod"].InnerText);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Null when no ipv4 protocol was found after parsing. The wrapper then
                        // tries CDM unless the device is LEDM.
                        results = results?.Count == 0 ? null : results;
                        return results;
                    }
                    else
                    {
                        logger.Info("/IoMgmt/Adapters/Wifi0/Protocols content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return results;

        }

        /// <summary>
        /// Collects the text of every dd:IPVersionSupport element on the Wifi0 protocols page, in
        /// document order and without removing repeats. Example: a page with one ipv4 protocol and
        /// one ipv6 protocol gives [ipv4, ipv6].
        /// </summary>
        private List<string> GetIPVersionSupportLEDM()
        {
            List<string> ipVersionSupport = new List<string>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {


                try
                {

                    logger.Info("GET  " + IOMGMT_ADAPTERS_WIFI0_PROTOCOLS);


                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_ADAPTERS_WIFI0_PROTOCOLS, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_ADAPTERS_WIFI0_PROTOCOLS);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(responseString);
                        foreach (XmlNode ipVersionSupportNode in xmlDocument.GetElementsByTagName("dd:IPVersionSupport"))
                        {
                            ipVersionSupport.Add(ipVersionSupportNode?.InnerText);
                        }
                        // An empty list becomes null here, while CDM devices and an empty body
                        // leave it as an empty list. The wrapper treats both outcomes the same
                        // way.
                        ipVersionSupport = ipVersionSupport?.Count == 0 ? null : ipVersionSupport;
                        return ipVersionSupport;
                    }
                    else
                    {
                        logger.Info("/IoMgmt/Adapters/Wifi0/Protocols content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return ipVersionSupport;
        }

        /// <summary>
        /// Unlike the settings helpers, this checks every adapter instead of stopping at the first
        /// connected one. For each connected adapter it adds ipv4 and/or ipv6 according to which
        /// sections exist. Values repeat across adapters: Wifi0 and Eth0 both connected with both
        /// sections gives [ipv4, ipv6, ipv4, ipv6]. With nothing connected the list is empty, not
        /// null.
        /// </summary>
        private List<string> GetIPVersionSupportCDM()
        {
            List<string> ipVersionSupport = new List<string>();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                if (string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    // Only the presence of the Ipv4 section is tested, not whether it holds an
                    // address.
                    if (adapterConfigResult?.Wifi0?.Ipv4 != null)
                    {
                        ipVersionSupport.Add("ipv4");
                    }
                    if (adapterConfigResult?.Wifi0?.Ipv6 != null)
                    {
                        ipVersionSupport.Add("ipv6");
                    }
                }

                if (string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Wifi1?.Ipv4 != null)
                    {
                        ipVersionSupport.Add("ipv4");
                    }
                    if (adapterConfigResult?.Wifi1?.Ipv6 != null)
                    {
                        ipVersionSupport.Add("ipv6");
                    }
                }

                if (string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Eth0?.Ipv4 != null)
                    {
                        ipVersionSupport.Add("ipv4");
                    }
                    if (adapterConfigResult?.Eth0?.Ipv6 != null)
                    {
                        ipVersionSupport.Add("ipv6");
                    }
                }

                if (string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Eth1?.Ipv4 != null)
                    {
                        ipVersionSupport.Add("ipv4");
                    }
                    if (adapterConfigResult?.Eth1?.Ipv6 != null)
                    {
                        ipVersionSupport.Add("ipv6");
                    }
                }

                return ipVersionSupport;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// For every connected adapter, adds the Address of each Ipv6 entry whose AddressType text
        /// is linkLocal in any case. The key is fixed per adapter, so a second linkLocal entry on
        /// the same adapter makes Add throw, and the catch logs and rethrows. A null AdapterConfigs
        /// skips everything and returns an empty dictionary.
        /// </summary>
        private Dictionary<string, string> GetIpV6LinkLocalAddressCDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                if (adapterConfigResult != null)
                {
                    if (string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                    {
                        // Checked first because foreach over a null collection would throw.
                        if (adapterConfigResult?.Wifi0?.Ipv6?.Addresses != null)
                        {
                            foreach (var ipv6Address in adapterConfigResult?.Wifi0?.Ipv6?.Addresses)
                            {
                                if (string.Equals(ipv6Address.AddressType.ToString(), "linkLocal", StringComparison.OrdinalIgnoreCase))
                                {
                                    results.Add("WiFi0_IPv6LinkLocalAddress", ipv6Address?.Address?.ToString());
                                }
                            }
                        }
                    }

                    if (string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                    {
                        if (adapterConfigResult?.Wifi1?.Ipv6?.Addresses != null)
                        {
                            foreach (var ipv6Address in adapterConfigResult?.Wifi1?.Ipv6?.Addresses)
                            {
                                if (string.Equals(ipv6Address.AddressType.ToString(), "linkLocal", StringComparison.OrdinalIgnoreCase))
                                {
                                    results.Add("WiFi1_IPv6LinkLocalAddress", ipv6Address?.Address?.ToString());
                                }
                            }
                        }
                    }

                    if (string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                    {
                        if (adapterConfigResult?.Eth0?.Ipv6?.Addresses != null)
                        {
                            foreach (var ipv6Address in adapterConfigResult?.Eth0?.Ipv6?.Addresses)
                            {
                                if (string.Equals(ipv6Address.AddressType.ToString(), "linkLocal", StringComparison.OrdinalIgnoreCase))
                                {
                                    results.Add("Eth0_IPv6LinkLocalAddress", ipv6Address?.Address?.ToString());
                                }
                            }
                        }
                    }

                    if (string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase))
                    {
                        if (adapterConfigResult?.Eth1?.Ipv6?.Addresses != null)
                        {
                            foreach (var ipv6Address in adapterConfigResult?.Eth1?.Ipv6?.Addresses)
                            {
                                if (string.Equals(ipv6Address.AddressType.ToString(), "linkLocal", StringComparison.OrdinalIgnoreCase))
                                {
                                    results.Add("Eth1_IPv6LinkLocalAddress", ipv6Address?.Address?.ToString());
                                }
                            }
                        }
                    }
                }
                return results;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Issues four reads, one per protocols page (Wifi0, Wifi1, eth0, eth1), all through the
        /// same transport choice, and hands each body to FindIpV6LinkLocalAddress. Unlike the other
        /// LEDM helpers, it returns an empty dictionary rather than null when nothing is found, and
        /// it writes HttpRequestResponse itself.
        /// </summary>
        private Dictionary<string, string> GetIpV6LinkLocalAddressLEDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {

                try
                {

                    logger.Info("GET  " + IOMGMT_ADAPTERS_WIFI0_PROTOCOLS);

                    String wiFi0_IPv6LinkLocalAddress = null;
                    String wiFi1_IPv6LinkLocalAddress = null;
                    String eth0_IPv6LinkLocalAddress = null;
                    String eth1_IPv6LinkLocalAddress = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        // All four reads happen before any result is checked. An exception from
                        // any one of them, including an XmlException from parsing a malformed
                        // body, aborts the whole method.
                        wiFi0_IPv6LinkLocalAddress = FindIpV6LinkLocalAddress(httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_ADAPTERS_WIFI0_PROTOCOLS, null, null).Result);
                        wiFi1_IPv6LinkLocalAddress = FindIpV6LinkLocalAddress(httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_ADAPTERS_WIFI1_PROTOCOLS, null, null).Result);
                        eth0_IPv6LinkLocalAddress = FindIpV6LinkLocalAddress(httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_ADAPTERS_ETH0_PROTOCOLS, null, null).Result);
                        eth1_IPv6LinkLocalAddress = FindIpV6LinkLocalAddress(httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_ADAPTERS_ETH1_PROTOCOLS, null, null).Result);
                    }
                    else
                    {
                        wiFi0_IPv6LinkLocalAddress = FindIpV6LinkLocalAddress(httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_ADAPTERS_WIFI0_PROTOCOLS));
                        wiFi1_IPv6LinkLocalAddress = FindIpV6LinkLocalAddress(httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_ADAPTERS_WIFI1_PROTOCOLS));
                        eth0_IPv6LinkLocalAddress = FindIpV6LinkLocalAddress(httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_ADAPTERS_ETH0_PROTOCOLS));
                        eth1_IPv6LinkLocalAddress = FindIpV6LinkLocalAddress(httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_ADAPTERS_ETH1_PROTOCOLS));
                    }

                    // Each address found overwrites HttpRequestResponse.Uri, so afterwards Uri
                    // names the last page, in the order Wifi0, Wifi1, eth0, eth1, that had an
                    // address. Example: with addresses on Wifi0 and eth0, Uri ends as the eth0
                    // protocols path.
                    if (!string.IsNullOrEmpty(wiFi0_IPv6LinkLocalAddress))
                    {
                        HttpRequestResponse.Uri = IOMGMT_ADAPTERS_WIFI0_PROTOCOLS;
                        results.Add("WiFi0_IPv6LinkLocalAddress", wiFi0_IPv6LinkLocalAddress);
                    }
                    if (!string.IsNullOrEmpty(wiFi1_IPv6LinkLocalAddress))
                    {
                        HttpRequestResponse.Uri = IOMGMT_ADAPTERS_WIFI1_PROTOCOLS;
                        results.Add("WiFi1_IPv6LinkLocalAddress", wiFi1_IPv6LinkLocalAddress);
                    }
                    if (!string.IsNullOrEmpty(eth0_IPv6LinkLocalAddress))
                    {
                        HttpRequestResponse.Uri = IOMGMT_ADAPTERS_ETH0_PROTOCOLS;
                        results.Add("Eth0_IPv6LinkLocalAddress", eth0_IPv6LinkLocalAddress);
                    }
                    if (!string.IsNullOrEmpty(eth1_IPv6LinkLocalAddress))
                    {
                        HttpRequestResponse.Uri = IOMGMT_ADAPTERS_ETH1_PROTOCOLS;
                        results.Add("Eth1_IPv6LinkLocalAddress", eth1_IPv6LinkLocalAddress);
                    }
                    // Code 200 and status OK are set only when at least one address was found.
                    // Otherwise the fields keep whatever they held after the reads.
                    if (results != null && results?.Count >= 1)
                    {
                        HttpRequestResponse.ResponseCode = "200";
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                    }
                    return results;
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the dd:IPv6Address text of the first address entry whose dd:IPConfigMethod is
        /// LINK_LOCAL in any case, searching only io:Protocol elements marked ipv6. If that first
        /// LINK_LOCAL entry has no dd:IPv6Address, the method returns null at once rather than
        /// trying later entries.
        /// </summary>
        private String FindIpV6LinkLocalAddress(String responseString)
        {
            // An empty body, or one starting with ERROR:, is logged as empty and yields null
            // without being passed to LoadXml.
            if (!string.IsNullOrEmpty(responseString) && !responseString.StartsWith("ERROR:"))
            {
                XmlDocument xmlDocument = new XmlDocument();

                xmlDocument.LoadXml(responseString);

                foreach (XmlNode node in xmlDocument.GetElementsByTagName("io:Protocol"))
                {
                    if (node["dd:IPVersionSupport"] != null)
                    {
                        if (string.Equals(node["dd:IPVersionSupport"].InnerText, "ipv6", StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (XmlNode child in node.ChildNodes)
                            {
                                if (child.Name.Equals("io:Addresses"))
                                {
                                    foreach (XmlNode addresses in child.ChildNodes)
                                    {
                                        if (addresses.Name.Equals("io:IPv6Addresses"))
                                        {
                                            foreach (XmlNode ipv6Addresses in addresses.ChildNodes)
                                            {
                                                // Entries without dd:IPConfigMethod are skipped
                                                // silently, so only an explicitly marked link-local
                                                // entry can be returned.
                                                if (ipv6Addresses["dd:IPConfigMethod"] != null)
                                                {
                                                    if (string.Equals(ipv6Addresses["dd:IPConfigMethod"].InnerText, "LINK_LOCAL", StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        return ipv6Addresses["dd:IPv6Address"]?.InnerText;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                logger.Info("content is empty");
            }
            return null;
        }

        /// <summary>
        /// LEDM lists the children of iocap:FrequencyBandSupport on the capability page. When that
        /// gives nothing and the device is not LEDM, CDM lists the Band field of each Wifi station
        /// config instead. The two lists come from different data, so callers should not assume
        /// they match.
        /// </summary>
        public UIOResponse GetFrequencyBandSupport(out List<string> frequencyBandSupport)
        {
            UIOResponse methodResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            frequencyBandSupport = null;
            try
            {
                frequencyBandSupport = GetFrequencyBandSupportLEDM();
                if (frequencyBandSupport == null || frequencyBandSupport?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        frequencyBandSupport = GetFrequencyBandSupportCDM();
                    }
                }
                methodResponse.Uri = HttpRequestResponse.Uri;
                methodResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                methodResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return methodResponse;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Makes no request. It sets the status to CdmNotSupported, clears Uri and code, and
        /// returns an empty dictionary, so any Uri or code left by the earlier LEDM attempt is
        /// discarded.
        /// </summary>
        private Dictionary<string, string> GetVsaCodeCDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmNotSupported;
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            return results;
        }

        /// <summary>
        /// Reads the Wifi0 VSA codes page. Across all wifi:VsaCode elements it keeps only the first
        /// dd:Severity and the first wifi:RuleNumber, so the two values can come from different
        /// codes when the first code lacks one. Returns null when nothing is found after parsing,
        /// and an empty dictionary for CDM devices or an empty body.
        /// </summary>
        private Dictionary<string, string> GetVsaCodeLEDM()
        {

            Dictionary<string, string> results = new Dictionary<string, string>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {

                try
                {

                    logger.Info("GET  " + IOMGMT_ADAPTERS_VSACODES);


                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_ADAPTERS_VSACODES, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_ADAPTERS_VSACODES);
                    }


                    if (!string.IsNullOrEmpty(responseString))
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(responseString);

                        foreach (XmlNode vsaCodes in xmlDocument.GetElementsByTagName("wifi:VsaCode"))
                        {
                            if (vsaCodes["dd:Severity"] != null)
                            {
                                results.TryAdd("Severity", vsaCodes["dd:Severity"].InnerText);
                            }
                            if (vsaCodes["wifi:RuleNumber"] != null)
                            {
                                results.TryAdd("RuleNumber", vsaCodes["wifi:RuleNumber"].InnerText);
                            }
                        }
                        results = results?.Count == 0 ? null : results;
                        return results;
                    }
                    else
                    {
                        logger.Info("/IoMgmt/Adapters/Wifi0/VsaCodes.xml content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return results;
        }

        /// <summary>
        /// Each io:HardwareConfig with a dd:Name contributes one entry whose key and value are both
        /// that name. Add throws on a repeated name, and the catch logs and rethrows it.
        /// </summary>
        private Dictionary<string, string> GetAdapterNameLEDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {

                    logger.Info("GET  " + LEDM_ELEMENT_IOMGMT_ADAPTERS);


                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_IOMGMT_ADAPTERS, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_IOMGMT_ADAPTERS);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        XmlDocument xmlDocument = new XmlDocument();

                        xmlDocument.LoadXml(responseString);

                        foreach (XmlNode hardwareConfigNode in xmlDocument.GetElementsByTagName("io:HardwareConfig"))
                        {
                            if (hardwareConfigNode["dd:Name"] != null)
                            {
                                results.Add(hardwareConfigNode["dd:Name"].InnerText, hardwareConfigNode["dd:Name"].InnerText);
                            }
                        }
                        // Null after a parse with no named adapters. This is what sends
                        // GetAdapterName to its CDM fallback.
                        results = results?.Count == 0 ? null : results;
                        return results;
                    }
                    else
                    {
                        logger.Info("/IoMgmt/Adapters content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return results;
        }

        /// <summary>
        /// Pairs adapter names with resource types by walking each io:Adapter's children. For each
        /// child it first scans that child's own children for map:ResourceType and keeps the
        /// io:IoMgmtResourceType text. It then takes dd:Name if the child itself is
        /// io:HardwareConfig. Once both values are non-empty, the pair is added and both are reset.
        /// Example: an adapter whose children are io:HardwareConfig named Wifi0 and then a child
        /// holding a type T adds nothing after the first child and Wifi0→T after the second.
        /// </summary>
        private Dictionary<string, string> GetAdapterTypeLEDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {

                try
                {
                    logger.Info("GET  " + LEDM_ELEMENT_IOMGMT_ADAPTERS);

                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_IOMGMT_ADAPTERS, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_IOMGMT_ADAPTERS);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {

                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(responseString);
                        XmlNodeList adapterNodes = xmlDocument.GetElementsByTagName("io:Adapter");
                        // These are declared outside the adapter loop, so a name or type left
                        // unpaired in one io:Adapter carries over and can pair with the other half
                        // found in the next adapter.
                        String resourceType = String.Empty;
                        String adapterName = String.Empty;

                        foreach (XmlNode adapterNode in adapterNodes)
                        {
                            foreach (XmlNode adapterChildNode in adapterNode.ChildNodes)
                            {
                                foreach (XmlNode mapResourceType in adapterChildNode.ChildNodes)
                                {
                                    if (mapResourceType.Name == "map:ResourceType")
                                    {
                                        if (mapResourceType["io:IoMgmtResourceType"] != null)
                                        {
                                            resourceType = mapResourceType["io:IoMgmtResourceType"].InnerText;
                                        }
                                    }

                                }
                                if (adapterChildNode.Name == "io:HardwareConfig")
                                {
                                    // Expects every io:HardwareConfig here to carry dd:Name.
                                    // Without it the indexer returns null, the InnerText access
                                    // throws, and the catch logs and rethrows.
                                    adapterName = adapterChildNode["dd:Name"].InnerText;
                                }
                                if (!string.IsNullOrEmpty(adapterName) && !string.IsNullOrEmpty(resourceType))
                                {
                                    // Add throws if two adapters produce the same name, which also
                                    // ends the method through the catch.
                                    results.Add(adapterName, resourceType);
                                    adapterName = String.Empty;
                                    resourceType = String.Empty;
                                }
                            }
                        }
                        // Empty becomes null. In that case the static status is set to
                        // XmlNodeDoesNotExist with this page's Uri and no code, and GetAdapterType
                        // then reports it. On LEDM devices no CDM fallback runs to overwrite it.
                        results = results?.Count == 0 ? null : results;
                        if (results?.Count == 0 || results == null)
                        {
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                            HttpRequestResponse.Uri = LEDM_ELEMENT_IOMGMT_ADAPTERS;
                            HttpRequestResponse.ResponseCode = null;
                        }
                        return results;
                    }
                    else
                    {
                        // An empty body leaves the status untouched and returns the empty
                        // dictionary created above.
                        logger.Info("/IoMgmt/Adapterscontent is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return results;
        }

        /// <summary>
        /// Maps dd:Name to the dd:IsConnected text for each io:HardwareConfig that has both
        /// elements. Unlike its siblings, it returns null rather than an empty dictionary for CDM
        /// devices and for an empty body; the wrapper handles both the same way.
        /// </summary>
        private Dictionary<string, string> GetConnectionStateLEDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {

                try
                {

                    logger.Info("GET  " + LEDM_ELEMENT_IOMGMT_ADAPTERS);

                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_IOMGMT_ADAPTERS, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_IOMGMT_ADAPTERS);
                    }
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(responseString);

                        foreach (XmlNode hardwareConfigNode in xmlDocument.GetElementsByTagName("io:HardwareConfig"))
                        {
                            if (hardwareConfigNode["dd:Name"] != null && hardwareConfigNode["dd:IsConnected"] != null)
                            {
                                // The value is the raw element text, not the CDM connection-state
                                // strings, so callers comparing against connected or
                                // connectedLocal would not match LEDM results.
                                results.Add(hardwareConfigNode["dd:Name"].InnerText, hardwareConfigNode["dd:IsConnected"].InnerText);
                            }
                        }
                        results = results?.Count == 0 ? null : results;
                        return results;
                    }
                    else
                    {
                        logger.Info("/IoMgmt/Adapters content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps only the first wifi:SignalStrength found under any io:SignalInfo, under the single
        /// key SignalStrength, so the result does not say which adapter it belongs to.
        /// </summary>
        private Dictionary<string, string> GetSignalStrengthLEDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {

                try
                {

                    logger.Info("GET  " + LEDM_ELEMENT_IOMGMT_ADAPTERS);

                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_IOMGMT_ADAPTERS, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_IOMGMT_ADAPTERS);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(responseString);

                        foreach (XmlNode signalInfoNode in xmlDocument.GetElementsByTagName("io:SignalInfo"))
                        {
                            if (signalInfoNode["wifi:SignalStrength"] != null)
                            {
                                results.TryAdd("SignalStrength", signalInfoNode["wifi:SignalStrength"].InnerText);
                            }
                        }
                        results = results?.Count == 0 ? null : results;
                        return results;
                    }
                    else
                    {
                        logger.Info("/IoMgmt/Adapters content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return results;
        }

        /// <summary>
        /// Adds one entry per adapter section present in AdapterConfigs, keyed Eth0, Eth1, Wifi0
        /// and Wifi1, with that section's AdapterName text. A missing section, or a null
        /// AdapterConfigs, makes the ?. chain null and that key is skipped. Connection state plays
        /// no part.
        /// </summary>
        private Dictionary<string, string> GetAdapterNameCDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                if (adapterConfigResult?.Eth0?.AdapterName.ToString() != null)
                {
                    results.Add("Eth0", adapterConfigResult?.Eth0?.AdapterName.ToString());
                }
                if (adapterConfigResult?.Eth1?.AdapterName.ToString() != null)
                {
                    results.Add("Eth1", adapterConfigResult?.Eth1?.AdapterName.ToString());
                }
                if (adapterConfigResult?.Wifi0?.AdapterName.ToString() != null)
                {
                    results.Add("Wifi0", adapterConfigResult?.Wifi0?.AdapterName.ToString());
                }
                if (adapterConfigResult?.Wifi1?.AdapterName.ToString() != null)
                {
                    results.Add("Wifi1", adapterConfigResult?.Wifi1?.AdapterName.ToString());
                }
                return results;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern as GetAdapterNameCDM, with AdapterType as the value. Sections appear in the
        /// order Eth0, Eth1, Wifi0, Wifi1 whether or not they are connected.
        /// </summary>
        private Dictionary<string, string> GetAdapterTypeCDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            try
            {
                AdapterConfigs adapterConfigResult = GetAdapterconfigs();


                if (adapterConfigResult?.Eth0?.AdapterType.ToString() != null)
                {
                    results.Add("Eth0", adapterConfigResult?.Eth0?.AdapterType.ToString());
                }
                if (adapterConfigResult?.Eth1?.AdapterType.ToString() != null)
                {
                    results.Add("Eth1", adapterConfigResult?.Eth1?.AdapterType.ToString());
                }
                if (adapterConfigResult?.Wifi0?.AdapterType.ToString() != null)
                {
                    results.Add("Wifi0", adapterConfigResult?.Wifi0?.AdapterType.ToString());
                }
                if (adapterConfigResult?.Wifi1?.AdapterType.ToString() != null)
                {
                    results.Add("Wifi1", adapterConfigResult?.Wifi1?.AdapterType.ToString());
                }
                return results;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Reports the ConnectionState text of every adapter section present, connected or not. The
        /// helpers above treat connected, connectedInternet and connectedLocal as up, and any other
        /// value as down.
        /// </summary>
        private Dictionary<string, string> GetConnectionStateCDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                if (adapterConfigResult?.Eth0?.ConnectionState.ToString() != null)
                {
                    results.Add("Eth0", adapterConfigResult?.Eth0?.ConnectionState.ToString());
                }
                if (adapterConfigResult?.Eth1?.ConnectionState.ToString() != null)
                {
                    results.Add("Eth1", adapterConfigResult?.Eth1?.ConnectionState.ToString());
                }
                if (adapterConfigResult?.Wifi0?.ConnectionState.ToString() != null)
                {
                    results.Add("Wifi0", adapterConfigResult?.Wifi0?.ConnectionState.ToString());
                }
                if (adapterConfigResult?.Wifi1?.ConnectionState.ToString() != null)
                {
                    results.Add("Wifi1", adapterConfigResult?.Wifi1?.ConnectionState.ToString());
                }
                return results;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Only the two Wifi sections are checked. Each contributes its WirelessNetwork
        /// signal-strength value when the whole chain down to it exists. With no Wifi data the
        /// dictionary is empty and is returned as such.
        /// </summary>
        private Dictionary<string, string> GetSignalStrengthCDM()
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                if (adapterConfigResult?.Wifi0?.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength != null)
                {
                    results.Add("Wifi0", adapterConfigResult?.Wifi0?.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength?.ToString());
                }
                if (adapterConfigResult?.Wifi1?.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength != null)
                {
                    results.Add("Wifi1", adapterConfigResult?.Wifi1?.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength?.ToString());
                }
                return results;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Builds one AdapterConfigDetails per named io:HardwareConfig, keyed by that name. Each
        /// holds the MacAddress and IsConnected text when present, and the dBm from
        /// io:WifiNetwork/io:SignalInfo. Returns null for CDM devices or an empty body, and an
        /// empty dictionary when the page parsed with no named adapters.
        /// </summary>
        private Dictionary<string, AdapterConfigDetails> GetAdapterDetailsLEDM()
        {
            Dictionary<string, AdapterConfigDetails> results = new Dictionary<string, AdapterConfigDetails>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {

                    logger.Info("GET  " + LEDM_ELEMENT_IOMGMT_ADAPTERS);

                    String responseString = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_IOMGMT_ADAPTERS, null, null).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_IOMGMT_ADAPTERS);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(responseString);
                        XmlNodeList hardwareConfigNodes = xmlDocument.GetElementsByTagName("io:HardwareConfig");
                        // Declared outside the loop and never reset. An adapter without its own
                        // signal info inherits an earlier adapter's value: with Wifi0 reporting a
                        // dBm followed by eth0 with none, eth0's DBM repeats Wifi0's.
                        String dBm = String.Empty;
                        foreach (XmlNode hardwareConfigNode in hardwareConfigNodes)
                        {
                            foreach (XmlNode hardwareConfigSplittedNode in hardwareConfigNode.ChildNodes)
                            {
                                if (hardwareConfigSplittedNode.Name == "io:WifiNetwork")
                                {
                                    foreach (XmlNode wifiNetworkChild in hardwareConfigSplittedNode.ChildNodes)
                                    {
                                        if (wifiNetworkChild.Name == "io:SignalInfo")
                                        {
                                            if (wifiNetworkChild["wifi:dBm"] != null)
                                            {
                                                dBm = wifiNetworkChild["wifi:dBm"].InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            if (hardwareConfigNode["dd:Name"] != null)
                            {
                                // Add throws on a repeated dd:Name, and the catch logs and
                                // rethrows it.
                                results.Add(hardwareConfigNode["dd:Name"].InnerText, new AdapterConfigDetails()
                                {
                                    AdapterName = hardwareConfigNode["dd:Name"]?.InnerText,
                                    MacAddress = hardwareConfigNode["dd:MacAddress"]?.InnerText,
                                    ConnectionState = hardwareConfigNode["dd:IsConnected"]?.InnerText,
                                    DBM = dBm
                                });
                            }
                        }
                        return results;
                    }
                    else
                    {
                        logger.Info("/IoMgmt/Adapters content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks Eth0, Eth1, Wifi0 and Wifi1 with independent ifs, each one replacing the object,
        /// so the last connected adapter with a name wins. With Eth0 and Wifi0 both connected, the
        /// result describes Wifi0. GetActiveNetworkIPCDM returns at its first match, so the two
        /// public calls can describe different adapters.
        /// </summary>
        private AdapterConfigDetails GetAdapterDetailsCDM()
        {
            // Starts as an empty object, so with no connected adapter the caller gets an instance
            // with every field unset rather than null.
            AdapterConfigDetails adapterConfigDetails = new AdapterConfigDetails();
            try
            {
                var adapterConfigResult = GetAdapterconfigs();

                // The same three up states as elsewhere, compared case-insensitively. A null
                // AdapterConfigs makes every test false and leaves the empty object.
                if (string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Eth0?.AdapterName != null)
                    {
                        adapterConfigDetails = new AdapterConfigDetails()
                        {
                            AdapterName = adapterConfigResult?.Eth0?.AdapterName.ToString(),
                            MacAddress = adapterConfigResult?.Eth0?.MacAddress?.ToString(),
                            ConnectionState = adapterConfigResult?.Eth0?.ConnectionState.ToString(),
                            AdapterType = adapterConfigResult?.Eth0?.AdapterType.ToString(),
                            DBM = adapterConfigResult?.Eth0?.WifiStationConfig?.WirelessNetwork?.SignalStrength?.DBm?.ToString()
                        };
                    }
                }

                if (string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Eth1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Eth1?.AdapterName != null)
                    {
                        adapterConfigDetails = new AdapterConfigDetails()
                        {
                            AdapterName = adapterConfigResult?.Eth1?.AdapterName.ToString(),
                            MacAddress = adapterConfigResult?.Eth1?.MacAddress?.ToString(),
                            ConnectionState = adapterConfigResult?.Eth1?.ConnectionState.ToString(),
                            AdapterType = adapterConfigResult?.Eth1?.AdapterType.ToString(),
                            DBM = adapterConfigResult?.Eth1?.WifiStationConfig?.WirelessNetwork?.SignalStrength?.DBm?.ToString()
                        };

                    }
                }

                if (string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi0?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Wifi0?.AdapterName != null)
                    {
                        adapterConfigDetails = new AdapterConfigDetails()
                        {
                            AdapterName = adapterConfigResult?.Wifi0?.AdapterName.ToString(),
                            MacAddress = adapterConfigResult?.Wifi0?.MacAddress?.ToString(),
                            ConnectionState = adapterConfigResult?.Wifi0?.ConnectionState.ToString(),
                            AdapterType = adapterConfigResult?.Wifi0?.AdapterType.ToString(),
                            DBM = adapterConfigResult?.Wifi0?.WifiStationConfig?.WirelessNetwork?.SignalStrength?.DBm?.ToString()
                        };

                    }
                }

                if (string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connected", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedInternet", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(adapterConfigResult?.Wifi1?.ConnectionState.ToString(), "connectedLocal", StringComparison.OrdinalIgnoreCase))
                {
                    if (adapterConfigResult?.Wifi1?.AdapterName != null)
                    {
                        adapterConfigDetails = new AdapterConfigDetails()
                        {
                            AdapterName = adapterConfigResult?.Wifi1?.AdapterName.ToString(),
                            MacAddress = adapterConfigResult?.Wifi1?.MacAddress?.ToString(),
                            ConnectionState = adapterConfigResult?.Wifi1?.ConnectionState.ToString(),
                            AdapterType = adapterConfigResult?.Wifi1?.AdapterType.ToString(),
                            DBM = adapterConfigResult?.Wifi1?.WifiStationConfig?.WirelessNetwork?.SignalStrength?.DBm?.ToString()
                        };

                    }
                }

                return adapterConfigDetails;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }
        #region Connectivity
        /// <summary>
        /// Single source for every CDM helper. It reads the adapter-configs resource over USB or
        /// the network and deserializes the JSON body with Newtonsoft into AdapterConfigs. Nothing
        /// is cached, so each CDM helper call makes its own request. A body that is not valid JSON
        /// throws during deserialization and is logged and rethrown.
        /// </summary>
        private AdapterConfigs GetAdapterconfigs()
        {
            try
            {

                logger.Info("GET  " + IO_ADAPTER_CONFIGS);

                String responseString = null;

                // The same transport rule as the LEDM helpers: USB only when flagged and a PID is
                // known, otherwise the network read by HPDevice.IP.
                if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                {
                    responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, IO_ADAPTER_CONFIGS, null, null).Result;
                }
                else
                {
                    responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, IO_ADAPTER_CONFIGS);
                }
                if (!string.IsNullOrEmpty(responseString))
                {
                    logger.Info("Deserializing  " + IO_ADAPTER_CONFIGS);
                    // Fields missing from the JSON stay null in the result, which the callers' ?.
                    // chains treat as an absent adapter or setting.
                    return JsonConvert.DeserializeObject<AdapterConfigs>(responseString);

                }
                else
                {
                    logger.Info("/cdm/ioConfig/v2/adapterConfigs content is empty");
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
            // Reached only on a null or empty body. The callers' ?. chains then treat every
            // adapter as absent.
            return null;
        }
        #endregion
    }
}
