/*
 * Reads Wi-Fi state from the device described by HPDevice, either over USB or over the network. It
 * queries XML resources under /IoMgmt first and falls back to JSON resources under
 * /cdm/ioConfig/v2. The public methods first clear the static HttpRequestResponse fields and call
 * an LEDM reader. When that reader yields nothing and the device type is not LEDM, they call the
 * matching CDM reader, then copy HttpRequestResponse's Uri, code and status into the UIOResponse
 * they return. CDM readers record a missing element by writing CdmElementNotAvailable into that
 * shared state, and a 401 code left there stops the active-details lookup. Each lookup logs a
 * caught exception's message and rethrows it.
 */
using HPUIODataProvider.Model.AdapterConfigs;
using Hp.Bridge.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace HPUIODataProvider.Services
{
    /// <summary>
    /// Holds no per-call state apart from the IP copy and its HTTP helper. All device facts (type,
    /// USB flag, PID, IP) are read from HPDevice at the moment each request is made.
    /// </summary>
    public class WiFiDetails
    {
        #region PrivateData
        /// <summary>
        /// LEDM XML resource whose io:WifiProfile elements supply the active SSID, BSSID, channel
        /// and io:FrequencyBand to every LEDM reader below.
        /// </summary>
        private const string LEDM_ELEMENT_ACTIVE_WIFI_PROFILES = "/IoMgmt/Adapters/Wifi0/Profiles/Active";

        /// <summary>
        /// CDM JSON resource deserialized into CDMBaseObjects.WlanProfile. Its preferredProfile
        /// value picks which of wlanProfile1 or wlanProfile2 holds the active SSID.
        /// </summary>
        public const string IO_WIRELESS_CONFIG = "/cdm/ioConfig/v2/wirelessConfig";
        /// <summary>
        /// CDM JSON resource deserialized into AdapterConfigs. Its Wifi0 and Wifi1 entries carry
        /// station network details that are matched to the active SSID.
        /// </summary>
        private const string IO_ADAPTER_CONFIGS = "/cdm/ioConfig/v2/adapterConfigs";
        /// <summary>
        /// LEDM XML resource listing networks as io:WifiNetwork elements; it feeds the
        /// supported-profiles list.
        /// </summary>
        private const string IOMGMT_WIFINETWORKS = "/IoMgmt/Adapters/Wifi0/WifiNetworks";
        /// <summary>
        /// Copied from HPDevice.IP at construction when that value is non-empty, otherwise left
        /// null. The request methods pass HPDevice.IP directly rather than this field.
        /// </summary>
        public string _ip;
        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;

        /// <summary>
        /// One helper per instance, shared by every USB and network read in this class.
        /// </summary>
        private IOHttpUtil httpUtil = new IOHttpUtil();
        #endregion

        #region PublicMethods
        /// <summary>
        /// Copies the device IP only when it is set, so an empty HPDevice.IP leaves _ip null rather
        /// than empty.
        /// </summary>
        public WiFiDetails()
        {
            if (!string.IsNullOrEmpty(HPDevice.IP))
            {
                _ip = HPDevice.IP;
            }
        }



        /// <summary>
        /// Returns the active SSID, trying the LEDM profile first and the CDM wireless config only
        /// when LEDM gives null or empty. Unlike the UIOResponse-returning lookups, it neither
        /// resets nor reports the shared HttpRequestResponse state.
        /// </summary>
        private string GetActiveWiFiSsid()
        {
            string activeWiFiSsid = string.Empty;

            try
            {
                // On a CDM-type device this LEDM call returns null without any request, so the
                // result comes entirely from the CDM branch.
                activeWiFiSsid = GetActiveWiFiSsidLEDM();
                if (string.IsNullOrEmpty(activeWiFiSsid))
                {
                    activeWiFiSsid = GetActiveWiFiSsidCDM();
                }
                return activeWiFiSsid;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Same LEDM-then-CDM pattern as the SSID lookup, but the BSSID goes out through the out
        /// parameter and the request outcome comes back as a UIOResponse. The out value is empty
        /// string, not null, when nothing was tried and nothing threw.
        /// </summary>
        private UIOResponse GetActiveWiFiBssid(out string activeWiFiBssid)
        {
            UIOResponse uioResponse = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Resetting the shared static fields first means the UIOResponse reflects only what
            // this call's requests wrote. Without it, a stale Uri or code from an earlier lookup
            // would be reported.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            activeWiFiBssid = string.Empty;

            try
            {
                // The CDM fallback looks up the SSID itself, because no SSID is passed to it here.
                // That costs an extra wireless-config request before the adapter-config read.
                activeWiFiBssid = GetActiveWiFiBssidLEDM();
                if (string.IsNullOrEmpty(activeWiFiBssid))
                {
                    activeWiFiBssid = GetActiveWiFiBssidCDM();
                }

                // Copied after both attempts, so when the CDM path ran, its CdmElementNotAvailable
                // status and Uri are the values reported.
                uioResponse.Uri = HttpRequestResponse.Uri;
                uioResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                uioResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return uioResponse;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Channel counterpart of the BSSID lookup. LEDM returns wifi:Channel text as sent; the CDM
        /// fallback returns the matched adapter's numeric channel as a string.
        /// </summary>
        private UIOResponse GetActiveWiFiChannel(out string activeWiFiChannel)
        {
            UIOResponse uioResponse = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Clears the shared request state so only this call's outcome is copied into the
            // returned response.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            activeWiFiChannel = string.Empty;

            try
            {
                activeWiFiChannel = GetActiveWiFiChannelLEDM();
                if (string.IsNullOrEmpty(activeWiFiChannel))
                {
                    activeWiFiChannel = GetActiveWiFiChannelCDM();
                }

                uioResponse.Uri = HttpRequestResponse.Uri;
                uioResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                uioResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return uioResponse;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Band counterpart of the BSSID lookup. LEDM reads io:FrequencyBand, while CDM reads Band
        /// from the matched adapter's WifiStationConfig rather than from its WirelessNetwork.
        /// </summary>
        private UIOResponse GetActiveWiFiBand(out string activeWiFiBand)
        {
            UIOResponse uioResponse = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Clears the shared request state so only this call's outcome is copied into the
            // returned response.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            activeWiFiBand = string.Empty;

            try
            {
                activeWiFiBand = GetActiveWiFiBandLEDM();
                if (string.IsNullOrEmpty(activeWiFiBand))
                {
                    activeWiFiBand = GetActiveWiFiBandCDM();
                }

                uioResponse.Uri = HttpRequestResponse.Uri;
                uioResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                uioResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return uioResponse;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }


        /// <summary>
        /// Builds the active-network dictionary and reports the request outcome. The dictionary can
        /// end up null (an LEDM device whose profile had none of the read elements) or empty (no
        /// CDM SSID, or a 401). LEDM keys are SSID, BSSID, Channel and FrequencyBand as present.
        /// CDM always adds those four plus SignalStrength once an SSID is found, with null for
        /// values it could not match.
        /// </summary>
        public UIOResponse GetActiveWiFiDetails(out Dictionary<string, string> activeWiFiDetails)
        {
            UIOResponse uioResponse = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Clears the shared request state; the CDM readers below overwrite it when an element
            // is missing or a request is refused.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            activeWiFiDetails = null;

            try
            {
                // On a CDM-type device this returns an empty dictionary without a request, which
                // triggers the CDM branch below.
                activeWiFiDetails = GetActiveWiFiDetailsLEDM();
                if (activeWiFiDetails == null || activeWiFiDetails?.Count == 0)
                {
                    // An LEDM device never falls back, so an empty or null LEDM result is returned
                    // as is. Every other device type, including CDM, gets the JSON lookup.
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        activeWiFiDetails = GetActiveWiFiDetailsCDM();
                    }
                }

                // Status is turned into text with GetDescription, so callers receive the enum's
                // description rather than its name.
                uioResponse.Uri = HttpRequestResponse.Uri;
                uioResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                uioResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return uioResponse;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Returns known networks keyed from 1 in the order found, or null for an LEDM device whose
        /// readers produced nothing. An LEDM device with an empty response gets an empty dictionary
        /// instead, since the LEDM reader returns a new empty dictionary in that case. Example:
        /// three io:WifiNetwork elements give keys 1, 2 and 3; a CDM device with only Wifi1
        /// configured gives a single key 1.
        /// </summary>
        public UIOResponse GetSupportedWiFiProfiles(out Dictionary<int, SupportedWiFiDetails> supportedWiFiProfiles)
        {
            UIOResponse uioResponse = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Clears the shared request state so the returned UIOResponse only reflects the
            // requests made here.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            supportedWiFiProfiles = null;
            try
            {
                supportedWiFiProfiles = GetSupportedWiFiProfilesLEDM();
                if (supportedWiFiProfiles == null || supportedWiFiProfiles?.Count == 0)
                {
                    // Same rule as the active-details lookup: LEDM devices never fall back to the
                    // adapter-config JSON.
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        supportedWiFiProfiles = GetSupportedWiFiProfilesCDM();
                    }
                }

                uioResponse.Uri = HttpRequestResponse.Uri;
                uioResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                uioResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();

                return uioResponse;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }
        #endregion

        #region PrivateMethods

        /// <summary>
        /// Parses every io:WifiNetwork element from the network-list resource into
        /// SupportedWiFiDetails. Elements missing from a network leave that property null, except
        /// SignalStrength, which stays an empty string when no io:SignalInfo child carries
        /// wifi:SignalStrength. A CDM-type device or an empty response gives an empty dictionary.
        /// </summary>
        private Dictionary<int, SupportedWiFiDetails> GetSupportedWiFiProfilesLEDM()
        {
            Dictionary<int, SupportedWiFiDetails> supportedWiFiList = new Dictionary<int, SupportedWiFiDetails>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + IOMGMT_WIFINETWORKS);
                    string response = null;
                    // USB is used only when the device is marked as USB and has a non-empty PID;
                    // otherwise the request goes to HPDevice.IP. .Result blocks until the USB read
                    // completes.
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        response = httpUtil.UsbHttpGetAsync(HPDevice.PID, IOMGMT_WIFINETWORKS).Result;
                    }
                    else
                    {
                        response = httpUtil.ReadCdmServiceData(HPDevice.IP, IOMGMT_WIFINETWORKS);
                    }
                    if (!string.IsNullOrEmpty(response))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // LoadXml throws on malformed content, which the catch logs and rethrows
                        // to the public caller.
                        xmlDoc.LoadXml(response);

                        // The match is on the literal prefixed name io:WifiNetwork, so the same
                        // elements under a different prefix would not be found.
                        XmlNodeList wifiNetworkXmlNodeList = xmlDoc.GetElementsByTagName("io:WifiNetwork");
                        // Keys start at 1 and rise by one per element in document order, so a
                        // network's key is its position in the list.
                        int i = 1;
                        foreach (XmlNode wifiNetworkXmlNode in wifiNetworkXmlNodeList)
                        {
                            // Signal strength sits one level deeper, inside io:SignalInfo. If
                            // several io:SignalInfo children carry it, the last one read wins.
                            string signalStrength = string.Empty;
                            foreach (XmlNode childNode in wifiNetworkXmlNode.ChildNodes)
                            {
                                if (childNode.Name.Equals("io:SignalInfo"))
                                {
                                    if (childNode["wifi:SignalStrength"] != null)
                                    {
                                        signalStrength = childNode["wifi:SignalStrength"].InnerText;
                                    }
                                }
                            }
                            // The indexer returns the first direct child with that name, so each
                            // property reads one element and yields null when it is absent.
                            supportedWiFiList.Add(
                                i,
                                new SupportedWiFiDetails
                                {
                                    SSID = wifiNetworkXmlNode["wifi:SSID"]?.InnerText,
                                    BSSID = wifiNetworkXmlNode["wifi:BSSID"]?.InnerText,
                                    Channel = wifiNetworkXmlNode["wifi:Channel"]?.InnerText,
                                    SignalStrength = signalStrength,
                                    EncryptionType = wifiNetworkXmlNode["wifi:EncryptionType"]?.InnerText,
                                    WpsSupport = wifiNetworkXmlNode["wifi:WpsSupport"]?.InnerText,
                                    AuthenticationMode = wifiNetworkXmlNode["wifi:AuthenticationMode"]?.InnerText
                                });
                            i++;
                        }
                        return supportedWiFiList;
                    }
                    // Reached only when the response is null or empty; the method then falls
                    // through to return the empty dictionary.
                    logger.Info(IOMGMT_WIFINETWORKS + " content is empty");
                }
                catch (Exception e)
                {
                    logger.Error(e.Message);
                    throw e;
                }
            }
            return supportedWiFiList;
        }

        /// <summary>
        /// Builds up to two entries from the Wifi0 and Wifi1 adapters in AdapterConfigs. Each entry
        /// takes its values from WifiStationConfig.WirelessNetwork, with null for any missing part
        /// of that chain. When the adapter configs cannot be read, it marks the shared state
        /// CdmElementNotAvailable against the adapter-config URI and returns an empty dictionary.
        /// </summary>
        private Dictionary<int, SupportedWiFiDetails> GetSupportedWiFiProfilesCDM()
        {
            Dictionary<int, SupportedWiFiDetails> supportedWiFiList = new Dictionary<int, SupportedWiFiDetails>();
            try
            {
                Model.AdapterConfigs.AdapterConfigs adapterConfigs = GetAdapterconfigs();
                if (adapterConfigs != null)
                {
                    // Wifi0 always takes key 1 when present, and Wifi1 takes whatever key remains.
                    // Example: both present gives {1: Wifi0, 2: Wifi1}; only Wifi1 present gives
                    // {1: Wifi1}.
                    int i = 1;
                    if (adapterConfigs.Wifi0 != null)
                    {
                        // Channel, EncryptionType, WpsSupport and AuthenticationMode are null only
                        // when WifiStationConfig or WirelessNetwork is missing. Otherwise their
                        // values are converted with ToString, so a present channel of 0 becomes
                        // "0".
                        supportedWiFiList.Add(
                            i,
                            new SupportedWiFiDetails
                            {
                                SSID = adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.Ssid != null ? adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.Ssid?.ToString() : null,
                                BSSID = adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.Bssid != null ? adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.Bssid?.ToString() : null,
                                Channel = adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.Channel == null ? null : adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.Channel.ToString(),
                                SignalStrength = adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength != null ? adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength.ToString() : null,
                                EncryptionType = adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.EncryptionType == null ? null : adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.EncryptionType.ToString(),
                                WpsSupport = adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.WpsSupport == null ? null : adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.WpsSupport.ToString(),
                                AuthenticationMode = adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.AuthenticationMode == null ? null : adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.AuthenticationMode.ToString()
                            });
                        i++;
                    }
                    // Wifi1 is read independently of Wifi0, so a device reporting only the second
                    // adapter still yields one entry.
                    if (adapterConfigs.Wifi1 != null)
                    {
                        supportedWiFiList.Add(
                            i,
                            new SupportedWiFiDetails
                            {
                                SSID = adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Ssid != null ? adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Ssid?.ToString() : null,
                                BSSID = adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Bssid != null ? adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Bssid?.ToString() : null,
                                Channel = adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Channel == null ? null : adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Channel.ToString(),
                                SignalStrength = adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength != null ? adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength.ToString() : null,
                                EncryptionType = adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.EncryptionType == null ? null : adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.EncryptionType.ToString(),
                                WpsSupport = adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.WpsSupport == null ? null : adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.WpsSupport.ToString(),
                                AuthenticationMode = adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.AuthenticationMode == null ? null : adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.AuthenticationMode.ToString()
                            });
                    }
                }
                else
                {
                    // Reports the adapter-config URI with no response code, so the public caller's
                    // UIOResponse shows which resource was unavailable.
                    HttpRequestResponse.Uri = IO_ADAPTER_CONFIGS;
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    HttpRequestResponse.ResponseCode = null;
                    logger.Info("Element not found");
                    logger.Info("Couldn't find any active wifi profile");
                }

                return supportedWiFiList;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Returns the wifi:SSID text of the first io:WifiProfile that has one. It returns null
        /// when the device is CDM-type, the response is empty, or no profile carries an SSID. A
        /// null result is what lets the callers fall back to CDM.
        /// </summary>
        private string GetActiveWiFiSsidLEDM()
        {
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    string response = null;
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        response = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES).Result;
                    }
                    else
                    {
                        response = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    }
                    if (!string.IsNullOrEmpty(response))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(response);

                        // Profiles are checked in document order and the first carrying an SSID
                        // wins, so later profiles are ignored.
                        XmlNodeList wifiXmlNodeList = xmlDoc.GetElementsByTagName("io:WifiProfile");
                        foreach (XmlNode wifiXmlNode in wifiXmlNodeList)
                        {
                            if (wifiXmlNode["wifi:SSID"] != null)
                            {
                                return wifiXmlNode["wifi:SSID"].InnerText;
                            }
                        }
                        return null;
                    }
                    logger.Info(LEDM_ELEMENT_ACTIVE_WIFI_PROFILES + " content is empty");
                }
                catch (Exception e)
                {
                    logger.Error(e.Message);
                    throw e;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the wifi:BSSID text of the first io:WifiProfile that has one, or null in the
        /// same cases as the SSID reader. It fetches the profile resource itself rather than
        /// reusing a response.
        /// </summary>
        private string GetActiveWiFiBssidLEDM()
        {
            string bssid = null;
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    string response = null;
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        response = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES).Result;
                    }
                    else
                    {
                        response = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    }
                    if (!string.IsNullOrEmpty(response))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(response);

                        // The BSSID is taken from the first profile that has a wifi:BSSID. That
                        // profile need not be the one the SSID reader picked.
                        XmlNodeList wifiXmlNodeList = xmlDoc.GetElementsByTagName("io:WifiProfile");
                        foreach (XmlNode wifiXmlNode in wifiXmlNodeList)
                        {
                            if (wifiXmlNode["wifi:BSSID"] != null)
                            {
                                bssid = wifiXmlNode["wifi:BSSID"].InnerText;
                                return bssid;
                            }
                        }
                        return bssid;
                    }
                    logger.Info(LEDM_ELEMENT_ACTIVE_WIFI_PROFILES + " content is empty");
                }
                catch (Exception e)
                {
                    logger.Error(e.Message);
                    throw e;
                }
            }
            return bssid;
        }

        /// <summary>
        /// Returns the wifi:Channel text of the first io:WifiProfile that has one, unparsed, or
        /// null when the device is CDM-type, the response is empty or no profile has a channel.
        /// </summary>
        private string GetActiveWiFiChannelLEDM()
        {
            string channel = null;
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    string response = null;
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        response = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES).Result;
                    }
                    else
                    {
                        response = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    }
                    if (!string.IsNullOrEmpty(response))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(response);

                        // First profile with a wifi:Channel wins; the text is returned as sent,
                        // without any numeric check.
                        XmlNodeList wifiXmlNodeList = xmlDoc.GetElementsByTagName("io:WifiProfile");
                        foreach (XmlNode wifiXmlNode in wifiXmlNodeList)
                        {
                            if (wifiXmlNode["wifi:Channel"] != null)
                            {
                                channel = wifiXmlNode["wifi:Channel"].InnerText;
                                return channel;
                            }
                        }
                        return channel;
                    }
                    logger.Info(LEDM_ELEMENT_ACTIVE_WIFI_PROFILES + " content not available");
                }
                catch (Exception e)
                {
                    logger.Error(e.Message);
                    throw e;
                }
            }
            return channel;
        }

        /// <summary>
        /// Returns the io:FrequencyBand text of the first io:WifiProfile that has one, or null
        /// otherwise. The band element uses the io prefix, while SSID, BSSID and channel use wifi.
        /// </summary>
        private string GetActiveWiFiBandLEDM()
        {
            string band = null;
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    string response = null;
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        response = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES).Result;
                    }
                    else
                    {
                        response = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    }
                    if (!string.IsNullOrEmpty(response))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(response);

                        // Band is looked up under io:FrequencyBand, not a wifi-prefixed name, so
                        // the prefix must match exactly for the indexer to find it.
                        XmlNodeList wifiXmlNodeList = xmlDoc.GetElementsByTagName("io:WifiProfile");
                        foreach (XmlNode wifiXmlNode in wifiXmlNodeList)
                        {
                            if (wifiXmlNode["io:FrequencyBand"] != null)
                            {
                                band = wifiXmlNode["io:FrequencyBand"].InnerText;
                                return band;
                            }
                        }
                        return band;
                    }
                    logger.Info(LEDM_ELEMENT_ACTIVE_WIFI_PROFILES + " content not available");
                }
                catch (Exception e)
                {
                    logger.Error(e.Message);
                    throw e;
                }
            }
            return band;
        }

        /// <summary>
        /// Resolves the active SSID from the CDM wireless config. The preferredProfile value picks
        /// wlanProfile1 or wlanProfile2, and that profile's ssid is returned. It returns null when
        /// there is no config, no preferred profile, or no SSID for it; the last case is recorded
        /// as CdmElementNotAvailable. When the config could not be read and the code left in the
        /// shared state is 401, the code is kept so callers can tell that access was refused.
        /// </summary>
        private string GetActiveWiFiSsidCDM()
        {
            try
            {
                logger.Info("GET  " + IO_WIRELESS_CONFIG);
                // Each call performs its own wireless-config request; no result is cached between
                // lookups.
                CDMBaseObjects.WlanProfile wirelessConfig = GetWirelessConfig();
                if (wirelessConfig != null)
                {
                    // preferredProfile is compared to the exact strings wlanProfile1 and
                    // wlanProfile2. Any other value leaves the SSID empty and takes the
                    // not-available branch.
                    string preferredProfile = wirelessConfig.preferredProfile;
                    if (preferredProfile != null)
                    {
                        if (!string.IsNullOrEmpty(preferredProfile))
                        {
                            string activeWifiProfileSsid = string.Empty;
                            if (string.Equals("wlanProfile1", preferredProfile))
                            {
                                activeWifiProfileSsid = wirelessConfig.wlanProfile1.ssid != null ? wirelessConfig.wlanProfile1.ssid : null;
                            }
                            if (string.Equals("wlanProfile2", preferredProfile))
                            {
                                activeWifiProfileSsid = wirelessConfig.wlanProfile2.ssid != null ? wirelessConfig.wlanProfile2.ssid : null;
                            }
                            if (!string.IsNullOrEmpty(activeWifiProfileSsid))
                            {
                                return activeWifiProfileSsid;
                            }
                            // Clearing ResponseCode while setting the status means a reported
                            // UIOResponse shows element-not-available rather than the HTTP code of
                            // the request.
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                            HttpRequestResponse.ResponseCode = null;
                        }
                    }
                }
                else if (HttpRequestResponse.ResponseCode != null && !HttpRequestResponse.ResponseCode.Equals("401"))
                {
                    // A null config with a non-401 code is reported as element-not-available. With
                    // a 401 the code stays in the shared state, and GetActiveWiFiDetailsCDM
                    // returns early because of it.
                    HttpRequestResponse.Uri = IO_WIRELESS_CONFIG;
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    HttpRequestResponse.ResponseCode = null;
                    logger.Info("Element not found");
                }
                return null;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }


        /// <summary>
        /// Finds the BSSID of the adapter whose WirelessNetwork SSID equals the given SSID,
        /// checking Wifi0 before Wifi1. When no SSID is passed, it first resolves one through
        /// GetActiveWiFiSsidCDM. It returns null when neither adapter matches. The comparison uses
        /// Equals, so it is case-sensitive and exact.
        /// </summary>
        private string GetActiveWiFiBssidCDM([Optional] string activeWifiProfileSsid)
        {
            try
            {
                // [Optional] lets callers omit the argument; an omitted value arrives as null,
                // which triggers the extra SSID lookup.
                if (string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    activeWifiProfileSsid = GetActiveWiFiSsidCDM();
                }
                // Every CDM field reader fetches adapter configs again, so a full active-details
                // lookup makes four adapter-config requests.
                Model.AdapterConfigs.AdapterConfigs adapterConfigs = GetAdapterconfigs();
                if (adapterConfigs != null && !string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    if (adapterConfigs != null)
                    {
                        // The null-conditional chain guards the SSID test. The direct member
                        // access on the next line is reached only when Wifi0, WifiStationConfig
                        // and WirelessNetwork all exist.
                        if (adapterConfigs.Wifi0?.WifiStationConfig?.WirelessNetwork?.Ssid != null)
                        {
                            if (adapterConfigs.Wifi0.WifiStationConfig.WirelessNetwork.Ssid.ToString().Equals(activeWifiProfileSsid))
                            {
                                return adapterConfigs.Wifi0.WifiStationConfig.WirelessNetwork.Bssid != null ? adapterConfigs.Wifi0.WifiStationConfig.WirelessNetwork.Bssid.ToString() : null;
                            }
                        }
                    }

                    // Reached only when Wifi0 did not match, so when both adapters share the SSID,
                    // Wifi0's BSSID is returned.
                    if (adapterConfigs != null)
                    {
                        if (adapterConfigs.Wifi1?.WifiStationConfig?.WirelessNetwork?.Ssid != null)
                        {
                            if (adapterConfigs.Wifi1.WifiStationConfig.WirelessNetwork.Ssid.ToString().Equals(activeWifiProfileSsid))
                            {
                                return adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Bssid?.ToString() != null ? adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Bssid?.ToString() : null;
                            }
                        }
                    }
                }
                else
                {
                    // Here the failure is reported against the wireless-config URI, while the
                    // channel, band and signal readers report the adapter-config URI.
                    HttpRequestResponse.Uri = IO_WIRELESS_CONFIG;
                    HttpRequestResponse.ResponseCode = null;
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    logger.Info("Element not found");
                    logger.Info("Couldn't find any active wifi profile");
                }
                return null;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Returns the matched adapter's WirelessNetwork channel as a decimal string, checking
        /// Wifi0 before Wifi1. It returns null when the SSID cannot be resolved, the adapter
        /// configs are missing, or neither adapter's SSID matches.
        /// </summary>
        private string GetActiveWiFiChannelCDM([Optional] string activeWifiProfileSsid)
        {
            try
            {
                if (string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    activeWifiProfileSsid = GetActiveWiFiSsidCDM();
                }
                Model.AdapterConfigs.AdapterConfigs adapterConfigs = GetAdapterconfigs();
                if (adapterConfigs != null && !string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    if (adapterConfigs != null)
                    {
                        if (adapterConfigs.Wifi0?.WifiStationConfig?.WirelessNetwork?.Ssid != null)
                        {
                            if (adapterConfigs.Wifi0.WifiStationConfig.WirelessNetwork.Ssid.ToString().Equals(activeWifiProfileSsid))
                            {
                                // The channel is read as a plain int, so a matched adapter always
                                // yields digits; for example a channel of 6 returns "6".
                                int channel = adapterConfigs.Wifi0.WifiStationConfig.WirelessNetwork.Channel;
                                return channel.ToString();
                            }
                        }
                    }


                    if (adapterConfigs != null)
                    {
                        if (adapterConfigs.Wifi1?.WifiStationConfig?.WirelessNetwork?.Ssid != null)
                        {
                            if (adapterConfigs.Wifi1.WifiStationConfig.WirelessNetwork.Ssid.ToString().Equals(activeWifiProfileSsid))
                            {
                                int channel = adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.Channel ?? 0;
                                return channel.ToString();
                            }
                        }
                    }
                }
                else
                {
                    // Marks the adapter-config resource as unavailable, with no response code,
                    // when either the configs or the SSID are missing.
                    HttpRequestResponse.Uri = IO_ADAPTER_CONFIGS;
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    HttpRequestResponse.ResponseCode = null;
                    logger.Info("Element not found");
                    logger.Info("Couldn't find any active wifi profile");
                }

                return null;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Returns the matched adapter's WifiStationConfig.Band as a string, Wifi0 before Wifi1. It
        /// returns null when Band is absent or nothing matches.
        /// </summary>
        private string GetActiveWiFiBandCDM([Optional] string activeWifiProfileSsid)
        {
            try
            {
                if (string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    activeWifiProfileSsid = GetActiveWiFiSsidCDM();
                }
                Model.AdapterConfigs.AdapterConfigs adapterConfigs = GetAdapterconfigs();
                if (adapterConfigs != null && !string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    if (adapterConfigs != null)
                    {
                        if (adapterConfigs.Wifi0?.WifiStationConfig?.WirelessNetwork?.Ssid != null)
                        {
                            if (adapterConfigs.Wifi0.WifiStationConfig.WirelessNetwork.Ssid.ToString().Equals(activeWifiProfileSsid))
                            {
                                // Band is taken from WifiStationConfig, one level above
                                // WirelessNetwork where the SSID was matched.
                                return adapterConfigs.Wifi0.WifiStationConfig?.Band == null ? null : adapterConfigs.Wifi0.WifiStationConfig?.Band.ToString();
                            }
                        }
                    }

                    if (adapterConfigs != null)
                    {
                        if (adapterConfigs.Wifi1?.WifiStationConfig?.WirelessNetwork?.Ssid != null)
                        {
                            if (adapterConfigs.Wifi1.WifiStationConfig.WirelessNetwork.Ssid.ToString().Equals(activeWifiProfileSsid))
                            {
                                return adapterConfigs.Wifi1.WifiStationConfig?.Band == null ? null : adapterConfigs.Wifi1.WifiStationConfig?.Band.ToString();
                            }
                        }
                    }
                }
                else
                {
                    // Same not-available report as the channel reader, against the adapter-config
                    // URI.
                    HttpRequestResponse.Uri = IO_ADAPTER_CONFIGS;
                    HttpRequestResponse.ResponseCode = null;
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    logger.Info("Element not found");
                    logger.Info("Couldn't find any active wifi profile");
                }
                return null;
            }
            catch (Exception e)
            {
                // Exceptions here are logged at Info level, not Error, before being rethrown.
                logger.Info(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Returns WirelessNetwork.SignalStrength.SignalStrength of the matched adapter as a
        /// string, checking Wifi0 before Wifi1. It returns null when that value or the match is
        /// missing. Only the CDM path supplies signal strength for the active network.
        /// </summary>
        private string GetActiveWiFiSignalStrengthCDM([Optional] string activeWifiProfileSsid)
        {
            try
            {
                if (string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    activeWifiProfileSsid = GetActiveWiFiSsidCDM();
                }
                Model.AdapterConfigs.AdapterConfigs adapterConfigs = GetAdapterconfigs();
                if (adapterConfigs != null && !string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    if (adapterConfigs != null)
                    {
                        if (adapterConfigs.Wifi0?.WifiStationConfig?.WirelessNetwork?.Ssid != null)
                        {
                            if (adapterConfigs.Wifi0.WifiStationConfig.WirelessNetwork.Ssid.ToString().Equals(activeWifiProfileSsid))
                            {
                                // The outer SignalStrength is an object and its inner
                                // SignalStrength member holds the value; either being null gives a
                                // null result.
                                return adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength != null ? adapterConfigs.Wifi0.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength.ToString() : null;
                            }
                        }
                    }

                    if (adapterConfigs != null)
                    {
                        if (adapterConfigs.Wifi1?.WifiStationConfig?.WirelessNetwork?.Ssid != null)
                        {
                            if (adapterConfigs.Wifi1.WifiStationConfig.WirelessNetwork.Ssid.ToString().Equals(activeWifiProfileSsid))
                            {
                                return adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength != null ? adapterConfigs.Wifi1.WifiStationConfig?.WirelessNetwork?.SignalStrength?.SignalStrength.ToString() : null;
                            }
                        }
                    }
                }
                else
                {
                    // Same not-available report as the other adapter-config readers.
                    HttpRequestResponse.Uri = IO_ADAPTER_CONFIGS;
                    HttpRequestResponse.ResponseCode = null;
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    logger.Info("Element not found");
                    logger.Info("Couldn't find any active wifi profile");
                }
                return null;
            }
            catch (Exception e)
            {
                logger.Info(e.Message);
                throw e;
            }
        }



        /// <summary>
        /// Collects the active network's details from CDM resources. It resolves the SSID once and
        /// passes it to each field reader, so those readers skip their own SSID lookup. The result
        /// is empty when access was refused or no SSID was found. Otherwise it holds exactly five
        /// keys, some possibly null.
        /// </summary>
        private Dictionary<string, string> GetActiveWiFiDetailsCDM()
        {
            Dictionary<string, string> activeWiFiDetails = new Dictionary<string, string>();
            try
            {
                string activeWifiProfileBssid, activeWifiProfileChannel, activeWifiProfileBand, activeWifiProfileSignalStrength;
                // This call can leave a 401 code in the shared state when the wireless config was
                // refused, which the next check relies on.
                string activeWifiProfileSsid = GetActiveWiFiSsidCDM();
                // On a 401 the empty dictionary goes back unchanged and no adapter-config requests
                // are made. The refused code stays in HttpRequestResponse, so the public caller
                // reports it.
                if (HttpRequestResponse.ResponseCode != null && HttpRequestResponse.ResponseCode.Equals("401"))
                {
                    return activeWiFiDetails;
                }

                // An SSID is required because each field reader matches adapters by it; without
                // one, no keys are added.
                if (!string.IsNullOrEmpty(activeWifiProfileSsid))
                {
                    // The four readers run in this order, and each issues its own adapter-config
                    // request. Any one throwing abandons the whole lookup.
                    activeWifiProfileBssid = GetActiveWiFiBssidCDM(activeWifiProfileSsid);
                    activeWifiProfileChannel = GetActiveWiFiChannelCDM(activeWifiProfileSsid);
                    activeWifiProfileBand = GetActiveWiFiBandCDM(activeWifiProfileSsid);
                    activeWifiProfileSignalStrength = GetActiveWiFiSignalStrengthCDM(activeWifiProfileSsid);
                    // All five keys are added even when a reader returned null, so callers can
                    // rely on the key set once an SSID exists.
                    activeWiFiDetails.Add("SSID", activeWifiProfileSsid);
                    activeWiFiDetails.Add("BSSID", activeWifiProfileBssid);
                    activeWiFiDetails.Add("Channel", activeWifiProfileChannel);
                    activeWiFiDetails.Add("FrequencyBand", activeWifiProfileBand);
                    activeWiFiDetails.Add("SignalStrength", activeWifiProfileSignalStrength);
                }
                return activeWiFiDetails;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Reads the active profile resource once and adds SSID, BSSID, Channel and FrequencyBand
        /// for each element a profile carries. It returns null when the response parsed but none of
        /// those elements exist. It returns an empty dictionary when the device is CDM-type or the
        /// response is empty. The public caller treats both null and empty as a reason to try CDM.
        /// </summary>
        private Dictionary<string, string> GetActiveWiFiDetailsLEDM()
        {
            Dictionary<string, string> activeWiFiDetails = new Dictionary<string, string>();
            // CDM-type devices skip the XML request entirely and get an empty dictionary.
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    string response = null;
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        response = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES).Result;
                    }
                    else
                    {
                        response = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_ACTIVE_WIFI_PROFILES);
                    }
                    if (!string.IsNullOrEmpty(response))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(response);

                        // Every io:WifiProfile is read, not just the first. A second profile
                        // carrying an element already added makes Dictionary.Add throw, which the
                        // catch logs and rethrows.
                        XmlNodeList wifiXmlNodeList = xmlDoc.GetElementsByTagName("io:WifiProfile");
                        foreach (XmlNode wifiXmlNode in wifiXmlNodeList)
                        {
                            if (wifiXmlNode["wifi:SSID"] != null)
                            {
                                // Each key is added only when its element exists, so the
                                // dictionary may hold any subset of the four keys.
                                activeWiFiDetails.Add("SSID", wifiXmlNode["wifi:SSID"].InnerText);
                            }
                            if (wifiXmlNode["wifi:BSSID"] != null)
                            {
                                activeWiFiDetails.Add("BSSID", wifiXmlNode["wifi:BSSID"].InnerText);
                            }
                            if (wifiXmlNode["wifi:Channel"] != null)
                            {
                                activeWiFiDetails.Add("Channel", wifiXmlNode["wifi:Channel"].InnerText);
                            }
                            if (wifiXmlNode["io:FrequencyBand"] != null)
                            {
                                activeWiFiDetails.Add("FrequencyBand", wifiXmlNode["io:FrequencyBand"].InnerText);
                            }
                        }

                        // An empty result is turned into null here, while the empty-response path
                        // below returns an empty dictionary; callers check for both.
                        activeWiFiDetails = activeWiFiDetails?.Count == 0 ? null : activeWiFiDetails;
                        return activeWiFiDetails;
                    }
                    logger.Info(LEDM_ELEMENT_ACTIVE_WIFI_PROFILES + " content is empty");
                }
                catch (Exception e)
                {
                    logger.Error(e.Message);
                    throw e;
                }
            }
            // Reached for CDM-type devices and for empty responses, returning the dictionary
            // created at the start, still empty.
            return activeWiFiDetails;
        }

        /// <summary>
        /// Fetches the adapter-config JSON and deserializes it with Json.NET. It returns null when
        /// the response is empty. A deserialization or request exception is logged and rethrown.
        /// Unlike GetWirelessConfig, it writes nothing to the shared request state, leaving that to
        /// its callers.
        /// </summary>
        private Model.AdapterConfigs.AdapterConfigs GetAdapterconfigs()
        {
            try
            {
                logger.Info("GET  " + IO_ADAPTER_CONFIGS);
                string response = null;
                // Same transport choice as every reader: USB by PID when the device is a USB
                // printer with a PID, otherwise a read against HPDevice.IP.
                if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                {
                    response = httpUtil.UsbHttpGetAsync(HPDevice.PID, IO_ADAPTER_CONFIGS).Result;
                }
                else
                {
                    response = httpUtil.ReadCdmServiceData(HPDevice.IP, IO_ADAPTER_CONFIGS);
                }
                if (!string.IsNullOrEmpty(response))
                {
                    logger.Info("Deserializing  " + IO_ADAPTER_CONFIGS);
                    // Properties missing from the JSON stay at their defaults in the deserialized
                    // object, which is why callers walk it with null-conditional access.
                    return JsonConvert.DeserializeObject<Model.AdapterConfigs.AdapterConfigs>(response);
                }
                logger.Info(IO_ADAPTER_CONFIGS + " content is empty");
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
            return null;
        }

        /// <summary>
        /// Fetches and deserializes the wireless-config JSON, or returns null when the response is
        /// empty. Before that null return, it marks the shared state not-available only if a
        /// non-401 code is present. That leaves a 401 visible to GetActiveWiFiSsidCDM and its
        /// callers.
        /// </summary>
        private CDMBaseObjects.WlanProfile GetWirelessConfig()
        {
            try
            {
                logger.Info("GET  " + IO_WIRELESS_CONFIG);
                string response = null;
                if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                {
                    response = httpUtil.UsbHttpGetAsync(HPDevice.PID, IO_WIRELESS_CONFIG).Result;
                }
                else
                {
                    response = httpUtil.ReadCdmServiceData(HPDevice.IP, IO_WIRELESS_CONFIG);
                }

                // Only a null or empty response counts as missing; any non-empty text is handed to
                // Json.NET, which throws on malformed input.
                if (!string.IsNullOrEmpty(response))
                {
                    logger.Info("Deserializing " + IO_WIRELESS_CONFIG);
                    return JsonConvert.DeserializeObject<CDMBaseObjects.WlanProfile>(response);
                }
                // When no code was recorded at all, nothing is written here and the shared state
                // keeps whatever the request left in it.
                if (HttpRequestResponse.ResponseCode != null && !HttpRequestResponse.ResponseCode.Equals("401"))
                {
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    HttpRequestResponse.Uri = IO_WIRELESS_CONFIG;
                    HttpRequestResponse.ResponseCode = null;
                    logger.Info("Element not found");
                    logger.Info(IO_WIRELESS_CONFIG + " content is empty");
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw e;
            }
            return null;
        }

        #endregion
    }
}
