/*
 * Reads a printer's firmware auto-update settings as string pairs, from an LEDM XML document or,
 * failing that, a CDM JSON configuration resource. GetFirmwareUpdateConfig resets the shared
 * static HttpRequestResponse and asks the LEDM reader first. It falls back to the CDM reader when
 * nothing came back and the device type is not LEDM, then copies the shared Uri, code and status
 * into a UIOResponse. The XML path records its own outcomes there (nodes missing, invalid XML,
 * parse error), while the JSON path caches the deserialized object per instance. Errors are logged
 * and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using FirmwareUpdateConfigs = CDMBaseObjects.CDMAFUUpdateConfig;
using Hp.Bridge.Logging;
using Newtonsoft.Json;

namespace HPUIODataProvider.Services
{
    public class FirmwareUpdateDetails
    {
        private const string LEDM_ELEMENT_FIRMWARE_UPDATE_DYN = @"/FirmwareUpdate/FirmwareUpdateDyn.xml";
        private const string CDM_FIRMWARE_UPDATE_CONFIGURATION = @"/cdm/firmwareUpdate/v2/configuration";

        /// <summary>
        /// Copied from HPDevice.IP when that is non-empty; requests below read HPDevice.IP directly
        /// instead.
        /// </summary>
        public string _ip;
        /// <summary>
        /// Per-instance cache of deserialized CDM objects keyed by resource path, so repeated calls
        /// on one instance fetch the JSON once.
        /// </summary>
        private Dictionary<String, Object> _cdmCache = new Dictionary<string, object>();
        private IOHttpUtil httpUtil = new IOHttpUtil();
        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;

        public FirmwareUpdateDetails()
        {
            if (!string.IsNullOrEmpty(HPDevice.IP))
            {
                _ip = HPDevice.IP;
            }
        }

        /// <summary>
        /// Traced outcomes: an LEDM device whose XML has no WebFWUpdate config ends with null and
        /// status XmlNodeDoesNotExist, with no CDM attempt. A CDM device gets an empty dictionary
        /// from the LEDM reader without a request, then the CDM values. A PartialCDM device may try
        /// both.
        /// </summary>
        public UIOResponse GetFirmwareUpdateConfig(out Dictionary<string, string> firmwareUpdateConfig)
        {
            UIOResponse response = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            firmwareUpdateConfig = null;

            try
            {
                firmwareUpdateConfig = GetFirmwareUpdateConfigLEDM();
                if (firmwareUpdateConfig == null || firmwareUpdateConfig?.Count == 0)
                {
                    // LEDM devices skip the fallback, so they report the XML outcome rather than
                    // making a CDM request.
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        firmwareUpdateConfig = GetFirmwareUpdateConfigCDM();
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
        /// Maps the two CDM flags to AutoUpdateEnabled and AutoUpdateEnabledIsEditable strings,
        /// each null when its property is null; an empty dictionary comes back when no
        /// configuration was read.
        /// </summary>
        private Dictionary<string, string> GetFirmwareUpdateConfigCDM()
        {
            Dictionary<string, string> firmwareUpdateConfigCollection = new Dictionary<string, string>();
            try
            {
                FirmwareUpdateConfigs firmwareUpdateConfigs = GetFirmwareUpdateConfigs();
                if (firmwareUpdateConfigs != null)
                {
                    firmwareUpdateConfigCollection.Add("AutoUpdateEnabled", firmwareUpdateConfigs.autoUpdateEnabled?.ToString());
                    firmwareUpdateConfigCollection.Add("AutoUpdateEnabledIsEditable", firmwareUpdateConfigs.autoUpdateEnabledIsEditable?.ToString());
                    return firmwareUpdateConfigCollection;
                }
                else
                {
                    logger.Info("firmware update config is null");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return firmwareUpdateConfigCollection;
        }

        /// <summary>
        /// Returns an empty dictionary with no request for a CDM device, and also for an empty or
        /// invalid response. It returns a filled dictionary when values are found, and null when
        /// the XML parses but holds no matching values.
        /// </summary>
        private Dictionary<string, string> GetFirmwareUpdateConfigLEDM()
        {
            Dictionary<string, string> firmwareUpdateConfig = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + LEDM_ELEMENT_FIRMWARE_UPDATE_DYN);
                    String responseString = null;
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_FIRMWARE_UPDATE_DYN).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_FIRMWARE_UPDATE_DYN);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        try
                        {
                            // The text is parsed once by ValidateXml and again below, so malformed
                            // XML becomes an InvalidXml status instead of an exception.
                            if (ValidateXml(responseString))
                            {
                                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                                document.LoadXml(responseString);
                                var firmwareUpdateList = document.GetElementsByTagName("fwudyn:FirmwareUpdate");
                                foreach (System.Xml.XmlNode fwuElement in firmwareUpdateList)
                                {
                                    // Only FirmwareUpdate entries whose Class text is exactly
                                    // WebFWUpdate (ordinal, case-sensitive) are read, and the four
                                    // settings come from their Config children, each added only if
                                    // present. A second Config, or a second WebFWUpdate entry,
                                    // repeats a key and makes Add throw.
                                    if (fwuElement["fwudyn:Class"] != null && fwuElement["fwudyn:Class"].InnerText.Equals("WebFWUpdate"))
                                    {
                                        foreach (System.Xml.XmlNode node in fwuElement.ChildNodes)
                                        {
                                            if (node.Name.Equals("fwudyn:Config"))
                                            {
                                                if (node["fwudyn:AutomaticCheck"] != null)
                                                    firmwareUpdateConfig.Add("AutomaticCheck", node["fwudyn:AutomaticCheck"].InnerText);
                                                if (node["fwudyn:AutomaticUpdate"] != null)
                                                    firmwareUpdateConfig.Add("AutomaticUpdate", node["fwudyn:AutomaticUpdate"].InnerText);
                                                if (node["fwudyn:UpdateLockOption"] != null)
                                                    firmwareUpdateConfig.Add("UpdateLockOption", node["fwudyn:UpdateLockOption"].InnerText);
                                                if (node["fwudyn:UpdateLockState"] != null)
                                                    firmwareUpdateConfig.Add("UpdateLockState", node["fwudyn:UpdateLockState"].InnerText);
                                            }
                                        }
                                    }
                                }
                                // An empty result becomes null and is marked XmlNodeDoesNotExist
                                // with no response code, telling the caller the document was read
                                // but the nodes were absent.
                                firmwareUpdateConfig = firmwareUpdateConfig?.Count == 0 ? null : firmwareUpdateConfig;
                                if (firmwareUpdateConfig?.Count == 0 || firmwareUpdateConfig == null)
                                {
                                    HttpRequestResponse.Uri = LEDM_ELEMENT_FIRMWARE_UPDATE_DYN;
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.ResponseCode = null;
                                }
                                return firmwareUpdateConfig;
                            }
                            else
                            {
                                // This branch falls through to return the still-empty dictionary,
                                // which lets the caller try the CDM resource for non-LEDM devices.
                                HttpRequestResponse.Uri = LEDM_ELEMENT_FIRMWARE_UPDATE_DYN;
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                logger.Info("Invalid XML");
                            }
                        }
                        catch (System.Xml.XmlException ex)
                        {
                            // The XmlException is recorded as XmlParsingException and rethrown;
                            // the outer catch then logs it a second time and rethrows again.
                            HttpRequestResponse.Uri = LEDM_ELEMENT_FIRMWARE_UPDATE_DYN;
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlParsingException;
                            logger.Error(ex.Message);
                            throw ex;
                        }
                    }
                    else
                    {
                        logger.Info(LEDM_ELEMENT_FIRMWARE_UPDATE_DYN + " content not available");
                    }
                    return firmwareUpdateConfig;
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            else
                return firmwareUpdateConfig;
        }

        /// <summary>
        /// Reports whether the string loads as an XmlDocument; any exception yields false rather
        /// than propagating.
        /// </summary>
        private bool ValidateXml(string xml)
        {
            try
            {
                var doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Follows the same cache pattern as the proxy lookup. A hit sets OK and code 200 without a
        /// request. A miss fetches over USB or by IP, then deserializes and stores the object. An
        /// empty response returns null without caching.
        /// </summary>
        private FirmwareUpdateConfigs GetFirmwareUpdateConfigs()
        {
            try
            {

                if (_cdmCache.ContainsKey(CDM_FIRMWARE_UPDATE_CONFIGURATION))
                {
                    HttpRequestResponse.Uri = CDM_FIRMWARE_UPDATE_CONFIGURATION;
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                    HttpRequestResponse.ResponseCode = "200";
                    logger.Info("Service available in cache : " + CDM_FIRMWARE_UPDATE_CONFIGURATION);
                    return (FirmwareUpdateConfigs)_cdmCache[CDM_FIRMWARE_UPDATE_CONFIGURATION];
                }

                logger.Info("GET  " + CDM_FIRMWARE_UPDATE_CONFIGURATION);
                String responseString = null;
                if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                {
                    responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, CDM_FIRMWARE_UPDATE_CONFIGURATION).Result;
                }
                else
                {
                    responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, CDM_FIRMWARE_UPDATE_CONFIGURATION);
                }

                if (!string.IsNullOrEmpty(responseString))
                {
                    logger.Info("Deserializing " + CDM_FIRMWARE_UPDATE_CONFIGURATION);
                    var firmwareUpdateConfig = JsonConvert.DeserializeObject<FirmwareUpdateConfigs>(responseString);
                    logger.Info(CDM_FIRMWARE_UPDATE_CONFIGURATION + "Added to cache");
                    _cdmCache.Add(CDM_FIRMWARE_UPDATE_CONFIGURATION, firmwareUpdateConfig);
                    return firmwareUpdateConfig;
                }
                else
                {
                    logger.Info(CDM_FIRMWARE_UPDATE_CONFIGURATION + " content is empty");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return null;
        }
    }
}
