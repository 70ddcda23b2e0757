/*
 * Reads printer identity data (firmware version, serial number, service ID, product and model
 * details) and derives a born-on date and a warranty status from the service ID. Each public
 * getter first tries the XML resource under /DevMgmt, unless the device type is CDM. If that
 * yields nothing and the device type is not LEDM, it falls back to the JSON resource under /cdm.
 * The raw XML and the deserialized identity object are each fetched once per instance and cached.
 * The static HttpRequestResponse fields act as shared status: every getter resets them, the
 * helpers overwrite them as they fetch or parse, and the getter copies the final values into the
 * UIOResponse it returns.
 */
using HPUIODataProvider.Model.SystemIdentity;
using Hp.Bridge.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml;

namespace HPUIODataProvider.Services
{
    /// <summary>
    /// Both caches are per instance, so a new ProductConfigDetails fetches from the device again. A
    /// reused instance keeps serving the first response it cached for the life of the object.
    /// </summary>
    public class ProductConfigDetails
    {
        /// <summary>
        /// Holds the raw ProductConfigDyn XML text, keyed by its resource path. Every XML extractor
        /// re-parses this string on each call instead of keeping a parsed document.
        /// </summary>
        private Dictionary<string, string> _productConfigDynCache = new Dictionary<string, string>();
        /// <summary>
        /// Holds the deserialized SystemIdentity object, keyed by the identity resource path.
        /// GetSystemIdentity casts entries back to SystemIdentity, so only that type may be stored
        /// under this key.
        /// </summary>
        private Dictionary<string, object> _cdmCache = new Dictionary<string, object>();
        private const string LEDM_RESOURCE_PRODUCT_CONFIG_DYN = "/DevMgmt/ProductConfigDyn.xml";
        /// <summary>
        /// Public so callers can match the Uri that GetSystemIdentity writes into
        /// HttpRequestResponse.
        /// </summary>
        public const string SYSTEM_IDENTITY = "/cdm/system/v1/identity";
        /// <summary>
        /// A single helper is used for both transports, USB by PID and network by IP.
        /// </summary>
        IOHttpUtil httpUtil = new IOHttpUtil();
        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;
        /// <summary>
        /// Set only from HPDevice.IP in the constructor. The fetch paths in this class read
        /// HPDevice.IP directly at call time and do not use this field.
        /// </summary>
        public string _ip;
        public ProductConfigDetails()
        {
            // An empty or null device IP leaves _ip null.
            if (!string.IsNullOrEmpty(HPDevice.IP))
            {
                _ip = HPDevice.IP;
            }
        }
        /// <summary>
        /// Gets FW Version
        /// </summary>
        /// <param Name="fWVersion">out string  </param>
        /// <returns></returns>

        public UIOResponse GetFWVersion(out string fWVersion)
        {
            // All fields start null so a path that never touches the shared status still returns a
            // well-defined object.
            UIOResponse response = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Clears the static status left by earlier calls, so the response reflects only the
            // steps run for this request.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            fWVersion = string.Empty;
            try
            {
                // The XML path returns an empty string when it is skipped because the type is CDM.
                // It returns null when the node is missing. Either way IsNullOrEmpty triggers the
                // CDM fallback.
                fWVersion = GetFWVersionLEDM();
                // A device typed LEDM never tries the CDM resource. An empty result then stays
                // empty, and the status keeps whatever the XML path recorded.
                if (string.IsNullOrEmpty(fWVersion) && HPDevice.Type != HPDevice.DeviceType.LEDM)
                {
                    fWVersion = GetFWVersionCDM();
                }
                // These values come from whichever helper ran last. When the CDM fallback runs,
                // its status overwrites the status of the XML attempt.
                response.Uri = HttpRequestResponse.Uri;
                response.ResponseCode = HttpRequestResponse.ResponseCode;
                response.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return response;
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the exception is rethrown to the caller. No
                // UIOResponse is returned on failure.
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Gets Serial Number
        /// </summary>
        /// <param Name="serialNumber">out string  </param>
        /// <returns></returns>

        private UIOResponse GetSerialNumber(out string serialNumber)
        {
            UIOResponse response = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            serialNumber = string.Empty;
            try
            {
                // Same LEDM-then-CDM fallback as GetFWVersion. An empty or null serial number from
                // the XML triggers the JSON lookup unless the type is LEDM.
                serialNumber = GetSerialNumberLEDM();
                if (string.IsNullOrEmpty(serialNumber) && HPDevice.Type != HPDevice.DeviceType.LEDM)
                {
                    serialNumber = GetSerialNumberCDM();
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
        /// Gets Service ID from ProductConfigDyn.xml
        /// </summary>
        /// <param Name="serviceID">out string </param>
        /// <returns></returns>
        private UIOResponse GetServiceID(out string serviceID)
        {
            UIOResponse response = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            serviceID = string.Empty;
            try
            {
                // Also used internally by GetProductDetailsLEDM, GetBornOnDateLEDM and both
                // warranty helpers. Each such call resets the shared status fields before the
                // outer method copies them.
                serviceID = GetServiceIDLEDM();
                if (string.IsNullOrEmpty(serviceID) && HPDevice.Type != HPDevice.DeviceType.LEDM)
                {
                    serviceID = GetServiceIDCDM();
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

        private UIOResponse GetProductInformation(out Dictionary<string, string> productInformation)
        {
            UIOResponse response = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            productInformation = null;
            try
            {
                // The XML helper returns null when it could not read the resource. It returns an
                // empty dictionary when both the product and serial number nodes are missing. Both
                // cases lead to the CDM fallback.
                productInformation = GetProductInformationLEDM();
                if (productInformation == null || productInformation?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        productInformation = GetProductInformationCDM();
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
        /// Gets Product details
        /// </summary>
        /// <param Name="productInformation"></param>
        /// <returns></returns>
        public UIOResponse GetProductInfo(out ProductInformation productInformation)
        {
            UIOResponse response = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            productInformation = null;
            try
            {
                // Any ProductInformation returned by the XML path counts as success, even if some
                // of its properties are null. The CDM fallback runs only when the XML path
                // returned null.
                productInformation = GetProductDetailsLEDM();
                if (productInformation == null && HPDevice.Type != HPDevice.DeviceType.LEDM)
                {
                    productInformation = GetProductDetailsCDM();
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
        /// Gets Product Born On Date (Service ID /1000 + 1990)+(ServiceID %1000)
        /// </summary>
        /// <param Name="bornOnDate">out string bornOnDate</param>
        /// <returns></returns>
        public UIOResponse GetBornOnDate(out string bornOnDate)
        {
            // The born-on date string is produced by CalculateBODFromServiceID, either from the
            // XML service ID or from the CDM identity.
            UIOResponse response = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            bornOnDate = null;
            try
            {
                // A service ID of zero or less gives null here with status OK and an empty
                // response code. When the type is not LEDM, that null still sends control on to
                // the CDM path.
                bornOnDate = GetBornOnDateLEDM();
                if (string.IsNullOrEmpty(bornOnDate) && HPDevice.Type != HPDevice.DeviceType.LEDM)
                {
                    bornOnDate = GetBornOnDateCDM();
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
        /// Gets Device Warranty (manufacture date+ 13 months)
        /// </summary>
        /// <param Name="deviceWarrantyStatus">out string deviceWarrantyStatus</param>
        /// <returns></returns>
        public UIOResponse GetDeviceWarrantyStatus(out string deviceWarrantyStatus)
        {
            UIOResponse response = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            deviceWarrantyStatus = null;
            try
            {
                // The XML helper itself calls GetServiceID and possibly GetBornOnDate. These
                // nested calls reset and rewrite the shared status fields before this method reads
                // them.
                deviceWarrantyStatus = GetDeviceWarrantyStatusLEDM();
                if (string.IsNullOrEmpty(deviceWarrantyStatus) && HPDevice.Type != HPDevice.DeviceType.LEDM)
                {
                    deviceWarrantyStatus = GetDeviceWarrantyStatusCDM();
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
        /// Returns the cached SystemIdentity if present, otherwise fetches and deserializes the
        /// JSON and caches it. Returns null when the body is empty. Network or JSON errors are
        /// logged and rethrown.
        /// </summary>
        private SystemIdentity GetSystemIdentity()
        {
            try
            {
                if (_cdmCache.ContainsKey(SYSTEM_IDENTITY))
                {
                    // A cache hit reports success with code "200" without contacting the device.
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                    HttpRequestResponse.ResponseCode = "200";
                    HttpRequestResponse.Uri = SYSTEM_IDENTITY;
                    logger.Info("Service available in cache : /cdm/system/v1/identity");
                    return (SystemIdentity)_cdmCache[SYSTEM_IDENTITY];
                }
                else
                {
                    logger.Info("GET  /cdm/system/v1/identity");
                    var responseData = "";
                    // USB is used only when the device is flagged as USB and has a non-empty PID.
                    // Otherwise the IP path is taken, even if IsUsbPrinter is true.
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        // .Result blocks until the asynchronous USB request completes. A failed
                        // task surfaces here as an exception that the catch logs and rethrows.
                        responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, SYSTEM_IDENTITY).Result;
                    }
                    else
                    {
                        responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, SYSTEM_IDENTITY);
                    }

                    // An empty body is not cached, so the next call tries the device again.
                    if (!string.IsNullOrEmpty(responseData))
                    {
                        logger.Info("Deserializing /cdm/system/v1/identity");
                        // Deserialization failures throw and are rethrown by the catch without
                        // touching the cache.
                        SystemIdentity systemIdentity = JsonConvert.DeserializeObject<SystemIdentity>(responseData);
                        logger.Info("/cdm/system/v1/identityAdded to cache");
                        // The fetch branch runs only when the key is absent, so Add cannot meet a
                        // duplicate key from this method.
                        _cdmCache.Add(SYSTEM_IDENTITY, systemIdentity);
                        return systemIdentity;
                    }
                    else
                    {
                        logger.Info("/cdm/system/v1/identity content is empty");
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            // Reached only for an empty body. Callers treat null as "identity unavailable" and log
            // it.
            return null;
        }

        /// <summary>
        /// Gets Firmware version from SystemIdentity.json
        /// </summary>
        /// <returns></returns>
        private string GetFWVersionCDM()
        {
            // Returns the firmware version from the CDM identity, or an empty string when no
            // identity could be read. A null FirmwareVersion in the JSON is passed through as
            // null.
            string fwVersion = string.Empty;
            try
            {
                SystemIdentity systemIdentity = GetSystemIdentity();
                if (systemIdentity != null)
                {
                    logger.Info("FirmwareVersion : " + systemIdentity.FirmwareVersion);
                    fwVersion = systemIdentity.FirmwareVersion;
                    return fwVersion;
                }
                else
                {
                    logger.Info("SystemIdentity is null");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return fwVersion;
        }

        /// <summary>
        /// Gets Firmware version from ProductConfigDyn.xml
        /// </summary>
        /// <returns></returns>
        private string GetFWVersionLEDM()
        {
            // Starts as empty, so a device typed CDM, an empty body or invalid XML all return ""
            // rather than null. Null is returned only when the XML parsed but the version node is
            // absent.
            string fwVersion = string.Empty;
            try
            {
                // Devices typed CDM skip the XML resource entirely.
                if (HPDevice.Type != HPDevice.DeviceType.CDM)
                {
                    // A cache hit parses the stored XML again and reports status OK with code
                    // "200", unless the version node is absent.
                    if (_productConfigDynCache.ContainsKey(LEDM_RESOURCE_PRODUCT_CONFIG_DYN))
                    {
                        HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                        HttpRequestResponse.ResponseCode = "200";
                        logger.Info("Service available in cache : /DevMgmt/ProductConfigDyn.xml");
                        fwVersion = FWVersion(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]);
                        // A missing node turns the status into XmlNodeDoesNotExist and clears the
                        // response code, overriding the OK set just above.
                        if (fwVersion == null)
                        {
                            HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                            HttpRequestResponse.ResponseCode = null;
                            logger.Info("Xml node not found");
                        }
                        else
                        {
                            HttpRequestResponse.ResponseCode = "200";
                        }
                        return fwVersion;
                    }
                    else
                    {
                        logger.Info("GET  /DevMgmt/ProductConfigDyn.xml");
                        string xmlData = null;
                        // The XML resource is requested through the same transport selection as
                        // the JSON identity: USB by PID when available, otherwise by device IP.
                        if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                        {
                            xmlData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_RESOURCE_PRODUCT_CONFIG_DYN).Result;
                        }
                        else
                        {
                            // ReadCdmServiceData is used here for the XML resource path as well,
                            // so it fetches whatever path it is given.
                            xmlData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_RESOURCE_PRODUCT_CONFIG_DYN);
                        }
                        if (!string.IsNullOrEmpty(xmlData))
                        {
                            // ValidateXml parses the text only to check it is well formed.
                            // Malformed XML is never cached, so a later call will fetch it again.
                            if (ValidateXml(xmlData))
                            {
                                logger.Info("/DevMgmt/ProductConfigDyn.xml Added to cache");
                                // Only well-formed XML reaches the cache, so later extractors can
                                // call LoadXml on cached text without a validation step.
                                _productConfigDynCache.Add(LEDM_RESOURCE_PRODUCT_CONFIG_DYN, xmlData);

                                // On success with a found node this branch leaves the status as
                                // set by the fetch. The cache-hit branch, by contrast, sets code
                                // "200" explicitly.
                                fwVersion = FWVersion(xmlData);
                                if (fwVersion == null)
                                {
                                    HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.ResponseCode = null;
                                    logger.Info("Xml node not found");
                                }
                                return fwVersion;
                            }
                            else
                            {
                                // Invalid XML records InvalidXml but leaves the response code as
                                // the fetch left it. The method then falls through to return an
                                // empty string.
                                HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                logger.Info("Invalid XML");
                            }
                        }
                        else
                        {
                            logger.Info("/DevMgmt/ProductConfigDyn.xml content is empty");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return fwVersion;
        }

        /// <summary>
        /// Gets Serial Number from ProductConfigDyn.xml
        /// </summary>
        /// <returns></returns>
        private string GetSerialNumberLEDM()
        {
            // Mirrors GetFWVersionLEDM for the serial number node: empty string when skipped or
            // unreadable, null when the node is missing from valid XML.
            string serialNumber = string.Empty;
            try
            {
                if (HPDevice.Type != HPDevice.DeviceType.CDM)
                {
                    if (_productConfigDynCache.ContainsKey(LEDM_RESOURCE_PRODUCT_CONFIG_DYN))
                    {
                        HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                        HttpRequestResponse.ResponseCode = "200";
                        logger.Info("Service available in cache : /DevMgmt/ProductConfigDyn.xml");
                        serialNumber = SerialNumber(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]);
                        if (serialNumber == null)
                        {
                            HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                            HttpRequestResponse.ResponseCode = null;
                            logger.Info("Xml node not found");
                        }
                        else
                        {
                            HttpRequestResponse.ResponseCode = "200";
                        }
                        return serialNumber;
                    }
                    else
                    {
                        logger.Info("GET  /DevMgmt/ProductConfigDyn.xml");
                        string xmlData = null;
                        if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                        {
                            xmlData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_RESOURCE_PRODUCT_CONFIG_DYN).Result;
                        }
                        else
                        {
                            xmlData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_RESOURCE_PRODUCT_CONFIG_DYN);
                        }
                        if (!string.IsNullOrEmpty(xmlData))
                        {
                            if (ValidateXml(xmlData))
                            {
                                logger.Info("/DevMgmt/ProductConfigDyn.xml added to cache");
                                _productConfigDynCache.Add(LEDM_RESOURCE_PRODUCT_CONFIG_DYN, xmlData);
                                serialNumber = SerialNumber(xmlData);
                                if (serialNumber == null)
                                {
                                    HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.ResponseCode = null;
                                    logger.Info("Xml node not found");
                                }
                                return serialNumber;
                            }
                            else
                            {
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                logger.Info("Invalid XML");
                            }
                        }
                        else
                        {
                            logger.Info("/DevMgmt/ProductConfigDyn.xml content is empty");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return serialNumber;
        }

        /// <summary>
        /// Gets Serial number from SystemIdentity.json
        /// </summary>
        /// <returns></returns>
        private string GetSerialNumberCDM()
        {
            // Returns the JSON SerialNumber when it is non-null. It returns null both when the
            // identity is unavailable and when the field is absent.
            try
            {
                SystemIdentity systemIdentity = GetSystemIdentity();
                if (systemIdentity != null)
                {
                    if (systemIdentity.SerialNumber != null)
                    {
                        logger.Info("SerialNumber : " + systemIdentity.SerialNumber);
                        return systemIdentity.SerialNumber;
                    }
                }
                else
                {
                    logger.Info("SystemIdentity is null");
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
        /// Gets service Id from SystemIdentity.json
        /// </summary>
        /// <returns></returns>
        private string GetServiceIDCDM()
        {
            // Same shape as GetServiceIDCDM's siblings: null when there is no identity or no
            // ServiceId, otherwise the JSON value unchanged.
            try
            {
                SystemIdentity systemIdentity = GetSystemIdentity();
                if (systemIdentity != null)
                {
                    if (systemIdentity.ServiceId != null)
                    {
                        logger.Info("ServiceId : " + systemIdentity.ServiceId);
                        return systemIdentity.ServiceId;
                    }
                }
                else
                {
                    logger.Info("SystemIdentity is null");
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
        /// Builds a full ProductInformation from the XML resource. On a cache hit every field is
        /// read directly from the cached text. After a fresh fetch, the service ID and firmware
        /// version come through the public getters instead. Returns null when the type is CDM or
        /// the XML could not be read.
        /// </summary>
        private ProductInformation GetProductDetailsLEDM()
        {
            try
            {
                if (HPDevice.Type != HPDevice.DeviceType.CDM)
                {
                    // This instance is replaced in both branches. Null is returned only on paths
                    // where the XML was not usable.
                    ProductInformation productInformation = new ProductInformation();
                    if (_productConfigDynCache.ContainsKey(LEDM_RESOURCE_PRODUCT_CONFIG_DYN))
                    {
                        HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                        HttpRequestResponse.ResponseCode = "200";
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                        logger.Info("Service available in cache : /DevMgmt/ProductConfigDyn.xml");
                        // Each extractor re-parses the whole cached XML string, so this
                        // initializer loads the document seven times. A missing node just leaves
                        // the matching property null.
                        productInformation = new ProductInformation
                        {
                            SerialNumber = SerialNumber(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]),
                            ProductNumber = ProductNumber(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]),
                            DeviceUuid = DeviceUuid(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]),
                            ServiceID = ServiceID(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]),
                            CountryAndRegionName = CountryAndRegionName(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]),
                            MakeAndModel = MakeAndModel(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]),
                            FWVersion = FWVersion(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]),
                        };
                        // The object was just constructed, so this null test does not detect
                        // missing nodes. Missing nodes surface only as null properties.
                        if (productInformation == null)
                        {
                            HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                            HttpRequestResponse.ResponseCode = null;
                            logger.Info("Xml node not found");
                            return productInformation;
                        }
                        HttpRequestResponse.ResponseCode = "200";
                        return productInformation;
                    }
                    else
                    {
                        logger.Info("GET  /DevMgmt/ProductConfigDyn.xml");
                        // The Uri is set before the fetch, so failures below still report the XML
                        // resource path.
                        HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                        string xmlData = null;
                        if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                        {
                            xmlData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_RESOURCE_PRODUCT_CONFIG_DYN).Result;
                        }
                        else
                        {
                            xmlData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_RESOURCE_PRODUCT_CONFIG_DYN);
                        }
                        if (!string.IsNullOrEmpty(xmlData))
                        {
                            if (ValidateXml(xmlData))
                            {
                                logger.Info("/DevMgmt/ProductConfigDyn.xml added to cache");
                                // The XML must be cached before the two getter calls below. They
                                // then take their cache-hit branch. If they ran first, they would
                                // fetch and add the same key, and this Add would throw on the
                                // duplicate.
                                _productConfigDynCache.Add(LEDM_RESOURCE_PRODUCT_CONFIG_DYN, xmlData);
                                string serviceId = string.Empty;
                                // GetServiceID and GetFWVersion reset the shared status fields and
                                // then rewrite them from the cache hit. The status seen by
                                // GetProductInfo reflects the last of these calls, not the
                                // original fetch.
                                GetServiceID(out serviceId);
                                string fwVersion = string.Empty;
                                GetFWVersion(out fwVersion);

                                // Fields other than ServiceID and FWVersion are read straight from
                                // the freshly fetched text.
                                productInformation = new ProductInformation
                                {
                                    SerialNumber = SerialNumber(xmlData),
                                    ProductNumber = ProductNumber(xmlData),
                                    DeviceUuid = DeviceUuid(xmlData),
                                    ServiceID = serviceId,
                                    CountryAndRegionName = CountryAndRegionName(xmlData),
                                    MakeAndModel = MakeAndModel(xmlData),
                                    FWVersion = fwVersion,
                                };
                                if (productInformation == null)
                                {
                                    HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.ResponseCode = null;
                                    logger.Info("Xml node not found");
                                    return productInformation;
                                }
                                return productInformation;
                            }
                            else
                            {
                                HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                logger.Info("Invalid XML");
                            }
                        }
                        else
                        {
                            logger.Info("/DevMgmt/ProductConfigDyn.xml content is empty");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return null;
        }
        private ProductInformation GetProductDetailsCDM()
        {
            ProductInformation productInformation = new ProductInformation();
            try
            {
                SystemIdentity systemIdentity = GetSystemIdentity();
                if (systemIdentity != null)
                {
                    // ProductInformation is built from the CDM identity. MakeAndModel must be
                    // present, since its Name is read directly. A null there throws, and the
                    // exception is logged and rethrown.
                    productInformation = new ProductInformation
                    {
                        SerialNumber = systemIdentity.SerialNumber,
                        ProductNumber = systemIdentity.ProductNumber,
                        DeviceUuid = systemIdentity.DeviceUuid,
                        ServiceID = systemIdentity.ServiceId,
                        CountryAndRegionName = systemIdentity.CountryRegion.ToString(),
                        MakeAndModel = systemIdentity.MakeAndModel.Name,
                        FWVersion = systemIdentity.FirmwareVersion
                    };
                    return productInformation;
                }
                else
                {
                    logger.Info("SystemIdentity is null");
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
        /// Gets ServiceID from ProductConfigDyn.xml
        /// </summary>
        /// <returns></returns>
        private string GetServiceIDLEDM()
        {
            // Same contract as the other XML getters: empty string when skipped or unreadable,
            // null when the ServiceID node is missing, otherwise its inner text.
            string serviceId = string.Empty;
            try
            {
                if (HPDevice.Type != HPDevice.DeviceType.CDM)
                {
                    if (_productConfigDynCache.ContainsKey(LEDM_RESOURCE_PRODUCT_CONFIG_DYN))
                    {
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                        HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                        HttpRequestResponse.ResponseCode = "200";
                        logger.Info("Service available in cache : /DevMgmt/ProductConfigDyn.xml");
                        serviceId = ServiceID(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]);
                        if (serviceId == null)
                        {
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                            HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                            HttpRequestResponse.ResponseCode = null;
                            logger.Info("Xml node not found");
                        }
                        else
                        {
                            HttpRequestResponse.ResponseCode = "200";
                        }
                        return serviceId;
                    }
                    else
                    {
                        logger.Info("GET  /DevMgmt/ProductConfigDyn.xml");
                        string xmlData = null;
                        if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                        {
                            xmlData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_RESOURCE_PRODUCT_CONFIG_DYN).Result;
                        }
                        else
                        {
                            xmlData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_RESOURCE_PRODUCT_CONFIG_DYN);
                        }
                        if (!string.IsNullOrEmpty(xmlData))
                        {
                            if (ValidateXml(xmlData))
                            {
                                logger.Info("/DevMgmt/ProductConfigDyn.xml added to cache");
                                _productConfigDynCache.Add(LEDM_RESOURCE_PRODUCT_CONFIG_DYN, xmlData);
                                serviceId = ServiceID(xmlData);
                                if (serviceId == null)
                                {
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                    HttpRequestResponse.ResponseCode = null;
                                    logger.Info("Xml node not found");
                                }
                                return serviceId;
                            }
                            else
                            {
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                logger.Info("Invalid XML");
                            }
                        }
                        else
                        {
                            logger.Info("/DevMgmt/ProductConfigDyn.xml content is empty");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return serviceId;
        }

        /// <summary>
        /// Gets serial number and product number
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetProductInformationLEDM()
        {
            // An empty dictionary is returned when both nodes are missing, and null when the XML
            // could not be read or the type is CDM. GetProductInformation treats both as "try
            // CDM".
            Dictionary<string, string> productInformation = new Dictionary<string, string>();
            try
            {
                if (HPDevice.Type != HPDevice.DeviceType.CDM)
                {

                    if (_productConfigDynCache.ContainsKey(LEDM_RESOURCE_PRODUCT_CONFIG_DYN))
                    {
                        HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                        HttpRequestResponse.ResponseCode = "200";
                        logger.Info("Service available in cache : /DevMgmt/ProductConfigDyn.xml");
                        var productNumber = ProductNumber(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]);
                        var serialNumber = SerialNumber(_productConfigDynCache[LEDM_RESOURCE_PRODUCT_CONFIG_DYN]);
                        // The result counts as missing only when both values are null. If just one
                        // is found, the other is stored with a null value.
                        if (productNumber == null && serialNumber == null)
                        {
                            HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                            HttpRequestResponse.ResponseCode = null;
                            logger.Info("Xml node not found");
                            return productInformation;
                        }
                        HttpRequestResponse.ResponseCode = "200";
                        // Fixed keys "ProductNumber" and "SerialNumber" are shared with the CDM
                        // variant, so callers can read either source the same way.
                        productInformation.Add("ProductNumber", productNumber);
                        productInformation.Add("SerialNumber", serialNumber);
                        return productInformation;
                    }
                    else
                    {
                        logger.Info("GET  /DevMgmt/ProductConfigDyn.xml");
                        string xmlData = null;
                        if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                        {
                            xmlData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_RESOURCE_PRODUCT_CONFIG_DYN).Result;
                        }
                        else
                        {
                            xmlData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_RESOURCE_PRODUCT_CONFIG_DYN);
                        }
                        if (!string.IsNullOrEmpty(xmlData))
                        {
                            if (ValidateXml(xmlData))
                            {
                                logger.Info("/DevMgmt/ProductConfigDyn.xml added to cache");
                                _productConfigDynCache.Add(LEDM_RESOURCE_PRODUCT_CONFIG_DYN, xmlData);
                                string productNumber = ProductNumber(xmlData);
                                string serialNumber = SerialNumber(xmlData);
                                if (productNumber == null && serialNumber == null)
                                {
                                    HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.ResponseCode = null;
                                    logger.Info("Xml node not found");
                                    return productInformation;
                                }
                                productInformation.Add("ProductNumber", productNumber);
                                productInformation.Add("SerialNumber", serialNumber);
                                return productInformation;
                            }
                            else
                            {
                                HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                logger.Info("Invalid XML");
                            }
                        }
                        else
                        {
                            logger.Info("/DevMgmt/ProductConfigDyn.xml content is empty");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            // Reached for a CDM-typed device, an empty body or invalid XML.
            return null;
        }

        /// <summary>
        /// Gets serial number and product number
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetProductInformationCDM()
        {
            // Returns an empty dictionary, never null, when the identity is unavailable.
            // GetProductInformation then passes it on as an empty result.
            Dictionary<string, string> productInformation = new Dictionary<string, string>();
            try
            {
                SystemIdentity systemIdentity = GetSystemIdentity();
                if (systemIdentity != null)
                {
                    logger.Info("ProductNumber : " + systemIdentity.ProductNumber);
                    logger.Info("SerialNumber : " + systemIdentity.SerialNumber);
                    productInformation.Add("ProductNumber", systemIdentity.ProductNumber);
                    productInformation.Add("SerialNumber", systemIdentity.SerialNumber);
                    return productInformation;
                }
                else
                {
                    logger.Info("SystemIdentity is null");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return productInformation;
        }

        /// <summary>
        /// Calculate Born on date
        /// </summary>
        /// <returns></returns>
        private string GetBornOnDateCDM()
        {
            // Returns "" when there is no identity or when its ServiceId is null or empty.
            // Otherwise it returns the formatted date or null from CalculateBODFromServiceID.
            string manufacturingDate = string.Empty;
            try
            {
                SystemIdentity systemIdentity = GetSystemIdentity();
                if (systemIdentity != null)
                {
                    // An empty ServiceId skips the calculation, which would otherwise throw in
                    // Int32.Parse.
                    if (!string.IsNullOrEmpty(systemIdentity.ServiceId))
                    {
                        logger.Info("ServiceID : " + systemIdentity.ServiceId);
                        manufacturingDate = CalculateBODFromServiceID(systemIdentity.ServiceId);
                    }
                    return manufacturingDate;
                }
                else
                {
                    logger.Info("SystemIdentity is null");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            return manufacturingDate;
        }

        /// <summary>
        /// Calculates BOD
        /// </summary>
        /// <param Name="serviceId"></param>
        /// <returns></returns>
        private string CalculateBODFromServiceID(string serviceId)
        {
            // Splits the numeric service ID into a year offset from 1990 (the thousands) and a
            // day-of-year index (the last three digits). It then walks the month lengths to find
            // the month and day.
            try
            {
                // A non-numeric or out-of-range string throws FormatException or
                // OverflowException, which is logged and rethrown.
                int serviceIdNum = Int32.Parse(serviceId);
                // Zero or negative IDs mean no date. The status is left OK with an empty response
                // code, and null is returned.
                if (serviceIdNum <= 0)
                {
                    HttpRequestResponse.ResponseCode = "";
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                    return null;
                }
                // Example: 25123 gives 25123 / 1000 = 25, so the year is 2015.
                int year = serviceIdNum / 1000 + 1990;
                int indexOnDate;
                int month;
                int day;
                int isleap = 0;
                // Gregorian rule: divisible by 400 is leap (2000), else divisible by 100 is not
                // (2100), else divisible by 4 is leap (2016).
                if (year % 400 == 0)
                    isleap = 1;
                else if (year % 100 == 0)
                    isleap = 0;
                else if (year % 4 == 0)
                    isleap = 1;

                // February gets 29 days in leap years so the day-of-year walk lands on the right
                // month.
                int[] daysInMonth = { 31, 28 + isleap, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

                // For 25123 the index is 123.
                indexOnDate = serviceIdNum % 1000;
                month = 0;
                day = 0;

                // Subtracts each full month until the remaining index fits. For 123 in 2015:
                // 123-31=92, 92-28=64, 64-31=33, 33-30=3, and 3 fits in May, giving month 5, day
                // 3.
                for (int i = 1; i < 13; i++)
                {
                    if (indexOnDate <= daysInMonth[i - 1])
                    {
                        month = i;
                        break;
                    }
                    else
                    {
                        indexOnDate -= daysInMonth[i - 1];
                    }
                }
                // An index of 0 leaves month 1 and day 0. An index past the year's last day leaves
                // month 0. DateTime rejects both with an exception that is logged and rethrown.
                day = indexOnDate;
                var manufactureDate = new DateTime(year, month, day);
                // Formatted with the current culture. CalculateDeviceWarrantyStatus parses it back
                // with Convert.ToDateTime in the same culture.
                var result = manufactureDate.ToString();
                HttpRequestResponse.ResponseCode = "200";
                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                return result;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Gets Born on date
        /// </summary>
        /// <returns></returns>
        private string GetBornOnDateLEDM()
        {
            // For CDM-typed devices this returns null without any lookup, leaving GetBornOnDate to
            // use the CDM identity.
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    string serviceId = string.Empty;
                    // GetServiceID resets and rewrites the shared status and may itself fall back
                    // to CDM. The ID used here can therefore come from either source.
                    GetServiceID(out serviceId);
                    if (!string.IsNullOrEmpty(serviceId))
                    {
                        return CalculateBODFromServiceID(serviceId);
                    }
                    else
                    {
                        // A missing service ID clears the response code and points the Uri at the
                        // XML resource. The status set by GetServiceID is left unchanged.
                        HttpRequestResponse.ResponseCode = null;
                        HttpRequestResponse.Uri = LEDM_RESOURCE_PRODUCT_CONFIG_DYN;
                        logger.Info("Xml node not found");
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
        /// Calculates device warranty status from the born on date
        /// </summary>
        /// <returns></returns>
        private string CalculateDeviceWarrantyStatus()
        {
            // Returns "expired" or "active" based on the number of days between the born-on date
            // and the current local time.
            string status = null;
            try
            {
                string bornOnDate;
                // Goes through the public getter, so both sources are tried and the shared status
                // is reset and rewritten.
                GetBornOnDate(out bornOnDate);
                // Convert.ToDateTime returns DateTime.MinValue for a null string. A null born-on
                // date therefore yields a very large day count and the result "expired".
                DateTime bornDate = Convert.ToDateTime(bornOnDate);
                DateTime currentDate = DateTime.Now;
                // TotalDays is fractional and uses local time. Example: 400.5 days gives "active",
                // 406.2 gives "expired".
                var totalDays = (currentDate - bornDate).TotalDays;
                HttpRequestResponse.ResponseCode = "200";
                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                // Exactly 406.0 days or fewer counts as active. Only a strictly larger gap is
                // expired.
                if (totalDays > 406)
                {
                    status = "expired";
                }
                else
                {
                    status = "active";
                }
                return status;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Gets Device Warranty Status
        /// </summary>
        /// <returns></returns>
        private string GetDeviceWarrantyStatusLEDM()
        {
            // Null is returned for CDM-typed devices, for a missing service ID and for a service
            // ID of zero or less. The last case is marked InformationNotAvailable.
            string status = null;
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    string serviceId = string.Empty;
                    // The service ID is checked here before the warranty calculation.
                    // CalculateDeviceWarrantyStatus looks it up again through GetBornOnDate.
                    GetServiceID(out serviceId);
                    if (!string.IsNullOrEmpty(serviceId))
                    {
                        // A non-numeric ID throws FormatException here, which is logged and
                        // rethrown.
                        if (Int32.Parse(serviceId) <= 0)
                        {
                            HttpRequestResponse.ResponseCode = null;
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InformationNotAvailable;
                            return status;
                        }
                        // CalculateDeviceWarrantyStatus sets code "200" and status OK after its
                        // own nested lookups. That becomes the status GetDeviceWarrantyStatus
                        // reports.
                        status = CalculateDeviceWarrantyStatus();
                        return status;
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return status;
        }

        /// <summary>
        /// Gets Device Warranty Status
        /// </summary>
        /// <returns></returns>
        private string GetDeviceWarrantyStatusCDM()
        {
            // Same checks as the XML variant, but without the device-type guard. GetServiceID
            // decides which source supplies the ID.
            string status = null;
            try
            {
                string serviceId = string.Empty;
                // GetServiceID tries the XML resource first, then CDM. A CDM-only device still
                // goes through the XML helper's type check before reaching the identity.
                GetServiceID(out serviceId);
                if (!string.IsNullOrEmpty(serviceId))
                {
                    if (Int32.Parse(serviceId) <= 0)
                    {
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InformationNotAvailable;
                        HttpRequestResponse.ResponseCode = null;
                        return status;
                    }
                    status = CalculateDeviceWarrantyStatus();
                    return status;
                }
                return status;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other extractors, this one uses null-conditional access instead of a Count
        /// check. A missing element or child yields null the same way.
        /// </summary>
        private string FWVersion(string responseData)
        {
            // The XmlElement indexer returns the first child whose qualified name matches. The
            // "dd:" prefix must appear literally in the device's XML for the lookup to succeed.
            return GetProductInformationNodes(responseData).Item(0)?["dd:Version"]?.InnerText;
        }

        /// <summary>
        /// Parses the whole string on every call. Malformed text throws XmlException, which the
        /// calling getter logs and rethrows.
        /// </summary>
        private XmlNodeList GetProductInformationNodes(string responseData)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(responseData);
            // GetElementsByTagName matches the qualified name, so the document must use the
            // "prdcfgdyn" prefix for this element.
            return doc.GetElementsByTagName("prdcfgdyn:ProductInformation");
        }

        /// <summary>
        /// The country and region setting lives under a different element, using the "prdcfgdyn2"
        /// prefix, so it needs its own node lookup.
        /// </summary>
        private XmlNodeList GetProductSettingsNodes(string responseData)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(responseData);
            return doc.GetElementsByTagName("prdcfgdyn2:ProductSettings");
        }

        /// <summary>
        /// Any exception from LoadXml, including a null argument, is treated as invalid XML.
        /// </summary>
        private bool ValidateXml(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Only the first ProductInformation element is read. An empty list returns null before the
        /// indexer runs.
        /// </summary>
        private string SerialNumber(string responseData)
        {
            var info = GetProductInformationNodes(responseData);
            // GetElementsByTagName does not return null, so the Count check is what guards
            // Item(0).
            if (info == null || info.Count <= 0)
                return null;
            return info.Item(0)["dd:SerialNumber"]?.InnerText;
        }
        /// <summary>
        /// Reads the PasswordStatus node with the same first-element rule.
        /// </summary>
        private string PasswordStatus(string responseData)
        {
            var info = GetProductInformationNodes(responseData);
            if (info == null || info.Count <= 0)
                return null;
            return info.Item(0)["dd:PasswordStatus"]?.InnerText;
        }
        private string MakeAndModel(string responseData)
        {
            var info = GetProductInformationNodes(responseData);
            if (info == null || info.Count <= 0)
                return null;
            return info.Item(0)["dd:MakeAndModel"]?.InnerText;
        }
        /// <summary>
        /// Reads from the ProductSettings element rather than ProductInformation. Its child still
        /// uses the "prdcfgdyn" prefix.
        /// </summary>
        private string CountryAndRegionName(string responseData)
        {
            var info = GetProductSettingsNodes(responseData);
            if (info == null || info.Count <= 0)
                return null;
            return info.Item(0)["prdcfgdyn:CountryAndRegionName"]?.InnerText;
        }

        private string DeviceUuid(string responseData)
        {
            var info = GetProductInformationNodes(responseData);
            if (info == null || info.Count <= 0)
                return null;
            return info.Item(0)["dd:UUID"]?.InnerText;
        }

        /// <summary>
        /// Returns the raw text of the ServiceID node. Callers parse it with Int32.Parse, so
        /// non-numeric text fails there, not here.
        /// </summary>
        private string ServiceID(string responseData)
        {
            var info = GetProductInformationNodes(responseData);
            if (info == null || info.Count <= 0)
                return null;
            return info.Item(0)["dd:ServiceID"]?.InnerText;
        }
        private string ProductNumber(string responseData)
        {
            var info = GetProductInformationNodes(responseData);
            if (info == null || info.Count <= 0)
                return null;
            return info.Item(0)["dd:ProductNumber"]?.InnerText;
        }
    }
}
