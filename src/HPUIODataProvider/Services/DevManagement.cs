/*
 * Reads device-management data from the printer over USB or the network and turns it into flat
 * string collections. Supported job types come from an XML document, and HTTP proxy settings come
 * from either an XML document or a JSON resource. Each public entry point resets the shared static
 * HttpRequestResponse, then calls a private reader chosen by HPDevice.Type. It then copies the
 * Uri, code and status left there into a UIOResponse, so those fields describe the fetch or the
 * cache hit. Deserialized JSON is cached per instance in _cdmCache, keyed by resource path, and
 * failures are logged and rethrown.
 */
using ProxyConfig = CDMBaseObjects.CDMProxyConfiguration;
using Hp.Bridge.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;


namespace HPUIODataProvider.Services
{
    public class DevManagement
    {
        private const string DEVMGMT_INTERNALPRINTCAP = @"/DevMgmt/InternalPrintCap.xml";
        private const string DEVMGMT_NETAPPSDYN = @"/DevMgmt/NetAppsDyn.xml";
        public const string NETWORK_PROXY_CONFIG = @"/cdm/network/v1/proxyConfig";
        /// <summary>
        /// Copied from HPDevice.IP at construction and left null when that is empty; the fetch
        /// methods below read HPDevice.IP directly at call time rather than this field.
        /// </summary>
        public string _ip;
        /// <summary>
        /// Holds deserialized JSON resources keyed by their path; it lives only as long as this
        /// instance, so a new DevManagement fetches again.
        /// </summary>
        private Dictionary<String, Object> _cdmCache = new Dictionary<string, object>();
        private IOHttpUtil httpUtil = new IOHttpUtil();
        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;

        public DevManagement()
        {
            if (!string.IsNullOrEmpty(HPDevice.IP))
            {
                _ip = HPDevice.IP;
            }
        }

        /// <summary>
        /// Tries the LEDM XML capability first and falls back to the CDM method only when that
        /// yields null or no entries; a CDM device makes no LEDM request because
        /// GetJobTypesSupportLEDM returns null for it.
        /// </summary>
        private UIOResponse GetJobTypesSupport(out List<string> jobTypesSupport)
        {
            UIOResponse response = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            // HttpRequestResponse is static and shared between services, so it is reset here so
            // the returned status reflects only this call.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            jobTypesSupport = null;

            try
            {
                jobTypesSupport = GetJobTypesSupportLEDM();
                if (jobTypesSupport == null || jobTypesSupport?.Count == 0)
                {
                    jobTypesSupport = GetJobTypesSupportCDM();
                }

                response.Uri = HttpRequestResponse.Uri;
                response.ResponseCode = HttpRequestResponse.ResponseCode;
                response.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return response;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Picks one source by device type instead of falling back: every type except LEDM,
        /// PartialCDM included, goes to the CDM JSON resource. The out value may be a filled
        /// dictionary, an empty one, or null when LEDM XML has no matching elements.
        /// </summary>
        public UIOResponse GetProxyConfigSupport(out Dictionary<string, string> proxyConfigSupport)
        {
            UIOResponse response = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            proxyConfigSupport = null;

            try
            {
                if (proxyConfigSupport == null || proxyConfigSupport?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        proxyConfigSupport = GetProxyConfigSupportCDM();
                    }
                    else
                    {
                        proxyConfigSupport = GetProxyConfigSupportLEDM();
                    }
                }
                response.Uri = HttpRequestResponse.Uri;
                response.ResponseCode = HttpRequestResponse.ResponseCode;
                response.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return response;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Treats PartialCDM as LEDM-capable alongside LEDM, whereas GetProxyConfigSupport sends
        /// PartialCDM devices to the CDM resource.
        /// </summary>
        public bool IsLedmSupported()
        {
            if (HPDevice.Type == HPDevice.DeviceType.LEDM || HPDevice.Type == HPDevice.DeviceType.PartialCDM)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Flattens the cached or fetched proxy JSON into Enabled, Port and Address strings, each
        /// null when httpProxy is absent; an empty dictionary, not null, comes back when no
        /// configuration could be read.
        /// </summary>
        private Dictionary<string, string> GetProxyConfigSupportCDM()
        {
            Dictionary<string, string> proxyConfigCollection = new Dictionary<string, string>();
            try
            {
                ProxyConfig proxyConfigs = GetProxyConfig();
                if (proxyConfigs != null)
                {
                    proxyConfigCollection.Add("Enabled", proxyConfigs.httpProxy?.enabled?.ToString());
                    proxyConfigCollection.Add("Port", proxyConfigs.httpProxy?.port.ToString());
                    proxyConfigCollection.Add("Address", proxyConfigs.httpProxy?.address?.ToString());
                    return proxyConfigCollection;
                }
                else
                {
                    logger.Info("proxy Config is null");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return proxyConfigCollection;
        }

        /// <summary>
        /// Returns an empty dictionary with no request for a CDM device, an empty dictionary when
        /// the response is empty, and null when the XML parses but no ProxyConfig child yields a
        /// value.
        /// </summary>
        private Dictionary<string, string> GetProxyConfigSupportLEDM()
        {
            Dictionary<string, string> networkInfo = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + DEVMGMT_NETAPPSDYN);
                    String responseString = null;
                    // A USB printer with a known PID is queried over USB, blocking on the task's
                    // Result; otherwise the request goes to HPDevice.IP.
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, DEVMGMT_NETAPPSDYN).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, DEVMGMT_NETAPPSDYN);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {

                        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                        document.LoadXml(responseString);
                        // GetElementsByTagName matches the qualified name, so only elements
                        // written with the nadyn prefix count; if two ProxyConfig elements both
                        // carry a Port, the second Add throws ArgumentException, which the catch
                        // logs and rethrows.
                        foreach (XmlNode ele in document.GetElementsByTagName("nadyn:ProxyConfig"))
                        {
                            if (ele["dd:ResourceURI"] != null)
                                networkInfo.Add("ResourceURI", ele["dd:ResourceURI"].InnerText);
                            if (ele["dd:Port"] != null)
                                networkInfo.Add("Port", ele["dd:Port"].InnerText);
                        }
                        networkInfo = networkInfo?.Count == 0 ? null : networkInfo;
                        return networkInfo;
                    }
                    else
                    {
                        logger.Info(DEVMGMT_NETAPPSDYN + " content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return networkInfo;
        }

        /// <summary>
        /// Makes no request: it clears the shared Uri and ResponseCode and returns an empty list,
        /// so after a CDM fallback the caller's UIOResponse carries a null Uri and code.
        /// </summary>
        private List<string> GetJobTypesSupportCDM()
        {
            List<string> jobTypesSupport = new List<string>();
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            return jobTypesSupport;
        }

        /// <summary>
        /// Collects the InnerText of each child of every ipcap:JobTypesSupport element in document
        /// order with duplicates kept, so two children give a two-item list; null comes back for a
        /// CDM device, an empty response or no children.
        /// </summary>
        private List<string> GetJobTypesSupportLEDM()
        {
            List<string> jobTypesSupport = new List<string>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + DEVMGMT_INTERNALPRINTCAP);
                    String responseString = null;
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, DEVMGMT_INTERNALPRINTCAP).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, DEVMGMT_INTERNALPRINTCAP);
                    }
                    

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                        document.LoadXml(responseString);
                        var jobTypesSupportElements = document.GetElementsByTagName("ipcap:JobTypesSupport");
                        foreach (XmlNode jobTypesSupportElement in jobTypesSupportElements)
                        {
                            foreach (XmlNode node in jobTypesSupportElement.ChildNodes)
                            {
                                jobTypesSupport.Add(node.InnerText);
                            }
                        }
                        jobTypesSupport = jobTypesSupport?.Count == 0 ? null : jobTypesSupport;
                        return jobTypesSupport;
                    }
                    else
                    {
                        logger.Info(DEVMGMT_INTERNALPRINTCAP + " content is empty");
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
        /// Serves the proxy JSON from _cdmCache when present, otherwise fetches, deserializes and
        /// caches it; an empty response returns null and caches nothing.
        /// </summary>
        private ProxyConfig GetProxyConfig()
        {
            try
            {

                if (_cdmCache.ContainsKey(NETWORK_PROXY_CONFIG))
                {
                    // A cache hit makes no request, so the shared status is set to OK with code
                    // 200 here for the caller to report.
                    HttpRequestResponse.Uri = NETWORK_PROXY_CONFIG;
                    HttpRequestResponse.ResponseCode = "200";
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                    logger.Info("Service available in cache : " + NETWORK_PROXY_CONFIG);
                    return (ProxyConfig)_cdmCache[NETWORK_PROXY_CONFIG];
                }

                logger.Info("GET  " + NETWORK_PROXY_CONFIG);
                String responseString = null;
                if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                {
                    responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, NETWORK_PROXY_CONFIG).Result;
                }
                else
                {
                    responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, NETWORK_PROXY_CONFIG);
                }

                if (!string.IsNullOrEmpty(responseString))
                {
                    logger.Info("Deserializing " + NETWORK_PROXY_CONFIG);
                    var proxyConfig = JsonConvert.DeserializeObject<ProxyConfig>(responseString);
                    logger.Info(NETWORK_PROXY_CONFIG + "Added to cache");
                    // The ContainsKey check above keeps this Add from meeting a duplicate key; a
                    // null deserialization result would also be stored and then returned by later
                    // cache hits.
                    _cdmCache.Add(NETWORK_PROXY_CONFIG, proxyConfig);
                    return proxyConfig;
                }
                else
                {
                    logger.Info(NETWORK_PROXY_CONFIG + " content is empty");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Strips one leading UTF-8 byte order mark, built by decoding the encoding's preamble,
        /// from a response string; a null argument throws at StartsWith.
        /// </summary>
        private string RemoveXmlHiddenCharacter(string responseString)
        {
            string utf8Bom = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
            if (responseString.StartsWith(utf8Bom))
            {
                responseString = responseString.Remove(0, utf8Bom.Length);
            }
            return responseString;
        }

    }
}
