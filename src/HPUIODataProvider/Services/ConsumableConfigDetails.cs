/*
 * Reads consumable and usage data from an attached printer and returns it as dictionaries or
 * strings, while recording how the read went in the static HttpRequestResponse fields. Each public
 * Get method first clears that shared status. It then tries the LEDM XML endpoint and, if that
 * yields nothing and the device is not typed LEDM, falls back to the matching CDM JSON endpoint.
 * Finally it copies the Uri, code and status into a UIOResponse. Reads go over USB when the device
 * is a USB printer with a PID, otherwise over the network to HPDevice.IP. The SuppliesPublic and
 * LifetimeCounters CDM replies are cached per instance.
 */
using HPUIODataProvider.Model.DeviceUsage;
using HPUIODataProvider.Model.Supplies.SuppliesPublic;
using HPUIODataProvider.Model.SupplyAssessment;
using Hp.Bridge.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml;

namespace HPUIODataProvider.Services
{
    /// <summary>
    /// Callers must reuse an instance to benefit from the CDM cache, and create a new one to force
    /// fresh CDM reads, because cached entries are only ever added, never removed.
    /// </summary>
    public class ConsumableConfigDetails
    {
        /// <summary>
        /// Shared diagnostics sink; every fetch logs the path it requests, and every catch logs the
        /// message before rethrowing.
        /// </summary>
        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;
        /// <summary>
        /// LEDM document read by the supplies, ink-level, warranty and usage-info methods; each of
        /// them fetches it separately rather than sharing one download.
        /// </summary>
        private const string LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN = "/DevMgmt/ConsumableConfigDyn.xml";
        private const string LEDM_ELEMENT_PRODUCT_USAGE_DYN = "/DevMgmt/ProductUsageDyn.xml";
        /// <summary>
        /// Maps a CDM path such as SUPPLIES_PUBLIC or LIFETIME_COUNTERS to its deserialized reply,
        /// so repeated queries on one instance do not hit the device again.
        /// </summary>
        private Dictionary<String, Object> _cdmCache = new Dictionary<String, Object>();
        /// <summary>
        /// Set once from HPDevice.IP at construction; the fetch methods read HPDevice.IP directly
        /// at call time instead.
        /// </summary>
        public string _ip;
        /// <summary>
        /// CDM endpoint whose reply feeds the CDM fallbacks for supplies status, ink level and
        /// warranty, and is cached under this same string.
        /// </summary>
        public const string SUPPLIES_PUBLIC = "/cdm/supply/v1/suppliesPublic";
        public const string SUPPLY_ASSESSMENT = "/cdm/supply/v1/supplyAssessment";
        public const string LIFETIME_COUNTERS = "/cdm/deviceUsage/v1/lifetimeCounters";
        /// <summary>
        /// Transport helper used for both USB (UsbHttpGetAsync by PID) and network
        /// (ReadCdmServiceData by IP) reads.
        /// </summary>
        private IOHttpUtil httpUtil = new IOHttpUtil();

        /// <summary>
        /// Creates an instance of ConsumableConfigDetails 
        /// </summary>
        public ConsumableConfigDetails()
        {
            // Only a non-empty IP is copied; with a null or empty HPDevice.IP, _ip stays null.
            if (string.IsNullOrEmpty(HPDevice.IP) == false)
            {
                this._ip = HPDevice.IP;
            }
        }

        /// <summary>
        /// Fills SuppliesStatus with label or color code mapped to brand text, trying LEDM first
        /// and CDM second. The return value describes only the last endpoint touched, because the
        /// helpers overwrite the shared HttpRequestResponse fields as they go.
        /// </summary>
        public UIOResponse GetSuppliesStatus(out Dictionary<string, string> SuppliesStatus)
        {
            UIOResponse response = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Clearing the static status first keeps a previous call's Uri, code or status from
            // leaking into this response when the helpers set nothing.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            // Nulled before the try so the out parameter is assigned even if the first fetch
            // throws.
            SuppliesStatus = null;
            try
            {
                SuppliesStatus = GetSuppliesStatusLEDM();
                // A null or empty LEDM result both count as "nothing found"; the LEDM helper
                // returns an empty dictionary without any request when the device is typed CDM.
                if (SuppliesStatus == null || SuppliesStatus?.Count == 0)
                {
                    // LEDM-typed devices never fall back to CDM. A device typed CDM gets only the
                    // CDM read, and a device of any other type gets both reads in order.
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        SuppliesStatus = GetSuppliesStatusCDM();
                    }
                }

                // Snapshot of the shared status after all helpers ran; with a CDM fallback it
                // reflects the CDM read, not the LEDM one.
                response.Uri = HttpRequestResponse.Uri;
                response.ResponseCode = HttpRequestResponse.ResponseCode;
                response.ResponseStatus = HttpRequestResponse.Status.GetDescription();

                return response;
            }
            catch (Exception ex)
            {
                //This is possible that header is received without body 
                logger.Error(ex.Message);
                // Exceptions from either helper reach the caller after being logged here as well
                // as inside the helper.
                throw ex;
            }
        }

        /// <summary>
        /// Dictionary of color name and percentage ink level
        /// </summary>
        public UIOResponse GetInkLevel(out Dictionary<string, string> inkLevel)
        {
            UIOResponse response = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            inkLevel = null;
            try
            {

                // Yields label code mapped to percent remaining. The LEDM helper returns null, not
                // an empty dictionary, when the document has no levels, and that also triggers the
                // CDM fallback below.
                inkLevel = GetInkLevelLEDM();
                if (inkLevel == null || inkLevel?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        inkLevel = GetInkLevelCDM();
                    }
                }

                // When LEDM found no levels but a consumable state, that state (set via
                // GetConsumableState) is what the caller sees here unless the CDM fallback
                // overwrote it.
                response.Uri = HttpRequestResponse.Uri;
                response.ResponseCode = HttpRequestResponse.ResponseCode;
                response.ResponseStatus = HttpRequestResponse.Status.GetDescription();

                return response;
            }
            catch (Exception ex)
            {
                //This is possible that header is received without body 
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Value of total impression count
        /// </summary>
        public UIOResponse GetTotalImpressionsCount(out string totalImpressions)
        {
            UIOResponse response = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            totalImpressions = null;
            try
            {
                // Null means either that the device is typed CDM, that the LEDM document was empty
                // or invalid, or that no PrinterSubunit carried TotalImpressions.
                totalImpressions = GetTotalImpressionCountLEDM();
                // Unlike the dictionary methods there is no empty case, so only null triggers the
                // CDM fallback.
                if (totalImpressions == null && HPDevice.Type != HPDevice.DeviceType.LEDM)
                {
                    totalImpressions = GetTotalImpressionCountCDM();
                }

                response.Uri = HttpRequestResponse.Uri;
                response.ResponseCode = HttpRequestResponse.ResponseCode;
                response.ResponseStatus = HttpRequestResponse.Status.GetDescription();

                return response;

            }
            catch (Exception ex)
            {
                //This is possible that header is received without body 
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Gets warranty status of consumable items
        /// </summary>
        /// <param name="warrantyStatus">True if is still under warranty, else false for expired. Null for unknown</param>
        public UIOResponse GetSupplyWarrantyStatus(out Dictionary<string, string> warrantyStatus)
        {
            UIOResponse response = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            warrantyStatus = null;

            try
            {
                // Yields label code mapped to the WarrantyStatus text of each consumable.
                warrantyStatus = GetSupplyWarrantyStatusLEDM();
                if (warrantyStatus == null || warrantyStatus?.Count == 0)
                {
                    // If LEDM parsed the document but found no warranty entries it marks
                    // XmlNodeDoesNotExist, and that suppresses the CDM fallback, so a valid LEDM
                    // reply without warranty data ends the search. An empty or invalid LEDM reply
                    // leaves another status, and CDM is still tried on non-LEDM devices.
                    if (HttpRequestResponse.Status != HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist &&
                        HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        // The CDM helper may return null when SuppliesPublic could not be read;
                        // the out value is then null rather than empty.
                        warrantyStatus = GetSupplyWarrantyStatusCDM();
                    }
                }
                response.Uri = HttpRequestResponse.Uri;
                response.ResponseCode = HttpRequestResponse.ResponseCode;
                response.ResponseStatus = HttpRequestResponse.Status.GetDescription();

                return response;
            }
            catch (Exception ex)
            {
                //This is possible that header is received without body 
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Gets the consumable usage information
        /// </summary>
        /// <param name="peptoData">Consumable usage info</param>
        public UIOResponse GetPeptoData(out Dictionary<string, PeptoData> peptoData)
        {
            UIOResponse response = new UIOResponse()
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            peptoData = null;
            try
            {
                // Yields one PeptoData per consumable label code from LEDM, or per color code from
                // CDM supplyAssessment.
                peptoData = GetPeptoDataLEDM();
                if (peptoData == null || peptoData?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        peptoData = GetPeptoDataCDM();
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
        /// Gets the consumable usage information
        /// </summary>
        private Dictionary<string, PeptoData> GetPeptoDataCDM()
        {
            // Returned even when the assessment is missing, so callers get an empty dictionary,
            // never null, from this path.
            Dictionary<string, PeptoData> peptoData = new Dictionary<string, PeptoData>();

            try
            {
                // Not cached, unlike SuppliesPublic and LifetimeCounters, so every call fetches
                // supplyAssessment again.
                SupplyAssessment supplyAssessment = GetSupplyAssessment();
                if (supplyAssessment != null)
                {
                    ///cyan

                    if (supplyAssessment.SupplyStates.C != null)
                    {
                        // Cyan slot. Fields with no CDM counterpart (last-used date, selectability
                        // number) are set to empty strings. Installation takes the laser
                        // manufacture date, RegionalCartridge the region code and ConsumableState
                        // the EMB value. If two slots report the same ColorCode, or ColorCode is
                        // null, Add throws; the exception is logged and rethrown below.
                        peptoData.Add(supplyAssessment.SupplyStates.C?.ColorCode,
                            new PeptoData
                            {
                                ConsumableTypeEnum = supplyAssessment.SupplyStates.C.SupplyModelType,
                                ConsumableLabelCode = supplyAssessment.SupplyStates.C.ColorCode,
                                ConsumableLastUsedDate = "",
                                ConsumablePercentageLevelRemaining = supplyAssessment.SupplyStates.C?.PctLevelRemaining.ToString(),
                                SerialNumber = supplyAssessment.SupplyStates.C?.LaserDetailInfo?.SerialNumber,
                                ConsumableSelectibilityNumber = "",
                                Installation = supplyAssessment.SupplyStates.C?.LaserDetailInfo?.ManufactureDate,
                                RegionalCartridge = supplyAssessment.SupplyStates.C?.LaserDetailInfo?.RegionCode,
                                ConsumableState = supplyAssessment.SupplyStates.C?.LaserDetailInfo?.EMB,
                                IsRefilled = supplyAssessment.SupplyStates.C?.IsRefill
                            });
                    }

                    ///black

                    if (supplyAssessment.SupplyStates.K != null)
                    {
                        // Black slot, mapped field for field the same way as cyan; insertion order
                        // into the dictionary is cyan, black, magenta, yellow.
                        peptoData.Add(supplyAssessment.SupplyStates.K?.ColorCode,
                            new PeptoData
                            {
                                ConsumableTypeEnum = supplyAssessment.SupplyStates.K?.SupplyModelType,
                                ConsumableLabelCode = supplyAssessment.SupplyStates.K?.ColorCode,
                                ConsumableLastUsedDate = "",
                                ConsumablePercentageLevelRemaining = supplyAssessment.SupplyStates.K?.PctLevelRemaining.ToString(),
                                SerialNumber = supplyAssessment.SupplyStates.K?.LaserDetailInfo?.SerialNumber,
                                ConsumableSelectibilityNumber = "",
                                Installation = supplyAssessment.SupplyStates.K?.LaserDetailInfo?.ManufactureDate,
                                RegionalCartridge = supplyAssessment.SupplyStates.K?.LaserDetailInfo?.RegionCode,
                                ConsumableState = supplyAssessment.SupplyStates.K?.LaserDetailInfo?.EMB,
                                IsRefilled = supplyAssessment.SupplyStates.K?.IsRefill
                            });
                    }

                    ///magenta

                    if (supplyAssessment.SupplyStates.M != null)
                    {
                        // Magenta slot; absent slots (null) are simply skipped, so a mono device
                        // may yield only the black entry.
                        peptoData.Add(supplyAssessment.SupplyStates.M?.ColorCode,
                            new PeptoData
                            {
                                ConsumableTypeEnum = supplyAssessment.SupplyStates.M?.SupplyModelType,
                                ConsumableLabelCode = supplyAssessment.SupplyStates.M?.ColorCode,
                                ConsumableLastUsedDate = "",
                                ConsumablePercentageLevelRemaining = supplyAssessment.SupplyStates.M?.PctLevelRemaining.ToString(),
                                SerialNumber = supplyAssessment.SupplyStates.M?.LaserDetailInfo?.SerialNumber,
                                ConsumableSelectibilityNumber = "",
                                Installation = supplyAssessment.SupplyStates.M?.LaserDetailInfo?.ManufactureDate,
                                RegionalCartridge = supplyAssessment.SupplyStates.M?.LaserDetailInfo?.RegionCode,
                                ConsumableState = supplyAssessment.SupplyStates.M?.LaserDetailInfo?.EMB,
                                IsRefilled = supplyAssessment.SupplyStates.M?.IsRefill
                            });
                    }

                    ///yellow
                    if (supplyAssessment.SupplyStates.Y != null)
                    {
                        // Yellow slot, the last of the four fixed C, K, M, Y slots read from
                        // SupplyStates; any other supply in the assessment is not reported.
                        peptoData.Add(supplyAssessment.SupplyStates.Y?.ColorCode,
                            new PeptoData
                            {
                                ConsumableTypeEnum = supplyAssessment.SupplyStates.Y?.SupplyModelType,
                                ConsumableLabelCode = supplyAssessment.SupplyStates.Y?.ColorCode,
                                ConsumableLastUsedDate = "",
                                ConsumablePercentageLevelRemaining = supplyAssessment.SupplyStates.Y?.PctLevelRemaining.ToString(),
                                SerialNumber = supplyAssessment.SupplyStates.Y?.LaserDetailInfo?.SerialNumber,
                                ConsumableSelectibilityNumber = "",
                                Installation = supplyAssessment.SupplyStates.Y?.LaserDetailInfo?.ManufactureDate,
                                RegionalCartridge = supplyAssessment.SupplyStates.Y?.LaserDetailInfo?.RegionCode,
                                ConsumableState = supplyAssessment.SupplyStates.Y?.LaserDetailInfo?.EMB,
                                IsRefilled = supplyAssessment.SupplyStates.Y?.IsRefill
                            });
                    }
                }
                else
                {
                    // An empty or missing supplyAssessment reply is reported against
                    // SUPPLY_ASSESSMENT with no response code, and the caller's response carries
                    // this status.
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    HttpRequestResponse.Uri = SUPPLY_ASSESSMENT;
                    HttpRequestResponse.ResponseCode = null;
                    logger.Info("Element not found");
                    logger.Info("Couldn't find any active wifi profile");
                }

                return peptoData;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Gets the consumable usage information
        /// </summary>
        private Dictionary<string, PeptoData> GetPeptoDataLEDM()
        {
            // Returned unchanged for CDM-typed devices and for empty replies, so this method
            // yields an empty dictionary rather than null in those cases.
            Dictionary<string, PeptoData> peptoData = new Dictionary<string, PeptoData>();

            // Skipping the LEDM request for devices typed CDM avoids querying a document those
            // devices are not read for here.
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  /DevMgmt/ConsumableConfigDyn.xml");

                    string responseData = null;
                    // USB is used only when both IsUsbPrinter is set and a PID is known; otherwise
                    // the request goes to HPDevice.IP. The .Result blocks until the USB read
                    // completes.
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN).Result;
                    }
                    else
                    {
                        responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN);
                    }

                    // No ValidateXml step here, unlike the other LEDM readers; malformed XML makes
                    // LoadXml throw, and the outer catch logs and rethrows it.
                    if (!string.IsNullOrEmpty(responseData))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        xDoc.LoadXml(responseData);
                        // Tag names are matched with their prefixes as literal strings, so the
                        // document must use the ccdyn and dd prefixes exactly.
                        var consumableInfoList = xDoc.GetElementsByTagName("ccdyn:ConsumableInfo");
                        foreach (XmlNode consumableInfo in consumableInfoList)
                        {
                            var consumableState = string.Empty;
                            var isRefilled = string.Empty;

                            // State and refill flag live under a ConsumableLifeState child; if
                            // several such children exist, the last one's values win. They default
                            // to empty strings when absent.
                            foreach (XmlNode childNode in consumableInfo.ChildNodes)
                            {
                                if (childNode.Name.Equals("dd:ConsumableLifeState"))
                                {
                                    if (childNode["dd:ConsumableState"] != null)
                                    {
                                        consumableState = childNode["dd:ConsumableState"].InnerText;
                                    }

                                    if (childNode["dd:IsRefilled"] != null)
                                    {
                                        isRefilled = childNode["dd:IsRefilled"].InnerText;
                                    }
                                }
                            }

                            // Keyed by label code text. A repeated label code makes Add throw, as
                            // does a missing ConsumableLabelCode (null key). Any other missing
                            // element becomes a null field through the ?. access.
                            peptoData.Add(consumableInfo["dd:ConsumableLabelCode"]?.InnerText,
                                new PeptoData
                                {
                                    ConsumableTypeEnum = consumableInfo["dd:ConsumableTypeEnum"]?.InnerText,
                                    ConsumableLabelCode = consumableInfo["dd:ConsumableLabelCode"]?.InnerText,
                                    ConsumableLastUsedDate = consumableInfo["dd:ConsumableLastUsedDate"]?.InnerText,
                                    ConsumablePercentageLevelRemaining = consumableInfo["dd:ConsumablePercentageLevelRemaining"]?.InnerText,
                                    SerialNumber = consumableInfo["dd:SerialNumber"]?.InnerText,
                                    ConsumableSelectibilityNumber = consumableInfo["dd:ConsumableSelectibilityNumber"]?.InnerText,
                                    Installation = consumableInfo["dd:Installation"]?.InnerText,
                                    RegionalCartridge = consumableInfo["dd:RegionalCartridge"]?.InnerText,
                                    ConsumableState = consumableState,
                                    IsRefilled = isRefilled
                                });
                        }
                        return peptoData;
                    }
                    else
                    {
                        logger.Info("/DevMgmt/ConsumableConfigDyn.xml content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }

            // Reached for CDM-typed devices and for an empty reply; both yield the empty
            // dictionary created above.
            return peptoData;
        }

        /// <summary>
        /// Gets warranty status of consumable items
        /// </summary>
        /// <returns>True if is still under warranty, else false for expired. Null for unknown</returns>
        private Dictionary<string, string> GetSupplyWarrantyStatusCDM()
        {
            // Carries color code mapped to WarrantyExpired text; only this CDM helper returns null
            // (at the end) when SuppliesPublic is unavailable.
            Dictionary<string, string> warrantyStatus = new Dictionary<string, string>();
            try
            {
                SuppliesPublic suppliesPublic = GetSuppliesPublic();

                if (suppliesPublic != null)
                {
                    // SuppliesList comes from the cached or freshly fetched SuppliesPublic, so a
                    // second call on the same instance reuses the earlier reply.
                    foreach (var supply in suppliesPublic.SuppliesList)
                    {
                        if (supply != null)
                        {
                            // Only supplies with a WarrantyExpired value are kept; null supply
                            // entries were already skipped above. A repeated color code makes Add
                            // throw.
                            if (supply.SupplyColorCode.ToString() != null && supply.WarrantyExpired != null)
                            {
                                warrantyStatus.Add(supply.SupplyColorCode.ToString(),
                                    supply.WarrantyExpired);
                            }
                        }
                    }

                    // An empty result is marked CdmElementNotAvailable with no response code. The
                    // Uri set by GetSuppliesPublic is left as it is, so it still names
                    // SUPPLIES_PUBLIC.
                    if (warrantyStatus != null && warrantyStatus.Count <= 0)
                    {
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                        HttpRequestResponse.ResponseCode = null;
                    }
                    return warrantyStatus;
                }
                else
                {
                    logger.Info("SuppliesPublic is null");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            // Reached only when GetSuppliesPublic returned null, meaning the device sent an empty
            // reply.
            return null;
        }

        /// <summary>
        /// Gets warranty status of consumable items
        /// </summary>
        /// <returns>True if is still under warranty, else false for expired. Null for unknown</returns>
        private Dictionary<string, string> GetSupplyWarrantyStatusLEDM()
        {
            // Returned empty for CDM-typed devices, empty replies and invalid XML, with the status
            // telling those last two apart.
            Dictionary<string, string> warrantyStatus = new Dictionary<string, string>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  /DevMgmt/ConsumableConfigDyn.xml");

                    string responseData = null;

                    // Same transport choice as the other readers: USB by PID when available,
                    // otherwise the network address.
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN).Result;
                    }
                    else
                    {
                        responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN);
                    }


                    if (!string.IsNullOrEmpty(responseData))
                    {
                        try
                        {
                            // Parsing once to check well-formedness lets malformed content be
                            // reported as InvalidXml instead of surfacing as an exception.
                            if (ValidateXml(responseData))
                            {
                                XmlDocument xDoc = new XmlDocument();
                                xDoc.LoadXml(responseData);
                                foreach (XmlNode consumableInfo in xDoc.GetElementsByTagName("ccdyn:ConsumableInfo"))
                                {
                                    // Consumables without a Warranty child, or whose Warranty
                                    // lacks WarrantyStatus, are left out entirely rather than
                                    // added with a null value.
                                    XmlElement warranty = consumableInfo["dd:Warranty"];
                                    if (warranty != null)
                                    {
                                        if (consumableInfo["dd:ConsumableLabelCode"] != null &&
                                            warranty["dd:WarrantyStatus"] != null)
                                        {
                                            // The first entry per label code wins; later
                                            // duplicates are ignored so that Add cannot throw
                                            // here.
                                            if (!warrantyStatus.ContainsKey(consumableInfo["dd:ConsumableLabelCode"].InnerText))
                                            {
                                                warrantyStatus.Add(
                                                consumableInfo["dd:ConsumableLabelCode"].InnerText,
                                                warranty["dd:WarrantyStatus"].InnerText);
                                            }
                                        }
                                    }
                                }

                                // Marking XmlNodeDoesNotExist is what stops
                                // GetSupplyWarrantyStatus from trying CDM; both branches return
                                // the same empty dictionary.
                                if (warrantyStatus?.Count == 0)
                                {
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                                    HttpRequestResponse.ResponseCode = null;
                                    return warrantyStatus;
                                }

                                return warrantyStatus;
                            }
                            else
                            {
                                // Invalid XML sets the status but does not return here; control
                                // falls through to return the empty dictionary, so the caller may
                                // still try CDM.
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                                logger.Info("Invalid XML");
                            }
                        }
                        catch (XmlException e)
                        {
                            // Recorded before rethrowing; the outer catch then logs the same
                            // message a second time and rethrows again.
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlParsingException;
                            HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                            logger.Error(e.Message);
                            throw e;
                        }
                    }
                    else
                    {
                        logger.Info(" content not available" + LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return warrantyStatus;
        }

        /// <summary>
        /// Gets states of consumable items estimated by printer
        /// </summary>
        private Dictionary<string, string> GetSuppliesStatusLEDM()
        {
            // Carries label code mapped to the Brand text under ConsumableLifeState, which the CDM
            // counterpart fills from each supply's Brand.
            Dictionary<string, string> suppliesStatus = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  /DevMgmt/ConsumableConfigDyn.xml");

                    string responseData = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN).Result;
                    }
                    else
                    {
                        responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN);
                    }

                    if (!string.IsNullOrEmpty(responseData))
                    {
                        try
                        {
                            if (ValidateXml(responseData))
                            {
                                XmlDocument xDoc = new XmlDocument();
                                xDoc.LoadXml(responseData);
                                foreach (XmlNode consumableInfo in xDoc.GetElementsByTagName("ccdyn:ConsumableInfo"))
                                {
                                    // Consumables with no ConsumableLifeState, or whose life state
                                    // has no Brand, do not appear in the result.
                                    XmlElement consumableLifeState = consumableInfo["dd:ConsumableLifeState"];

                                    if (consumableLifeState != null)
                                    {
                                        if (consumableInfo["dd:ConsumableLabelCode"] != null &&
                                            consumableLifeState["dd:Brand"] != null)
                                        {
                                            // The first brand seen for a label code is kept;
                                            // duplicates are skipped rather than overwritten.
                                            if (!suppliesStatus.ContainsKey(consumableInfo["dd:ConsumableLabelCode"].InnerText))
                                            {
                                                suppliesStatus.Add(
                                               consumableInfo["dd:ConsumableLabelCode"].InnerText,
                                               consumableLifeState["dd:Brand"].InnerText);
                                            }
                                        }
                                    }
                                }

                                // No brand entries at all is reported as XmlNodeDoesNotExist
                                // against the LEDM path; GetSuppliesStatus still tries CDM
                                // afterwards on non-LEDM devices.
                                if (suppliesStatus?.Count == 0)
                                {
                                    HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.ResponseCode = null;
                                    return suppliesStatus;
                                }

                                return suppliesStatus;
                            }
                            else
                            {
                                // Malformed XML is reported as InvalidXml and falls through to
                                // return the empty dictionary.
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                                logger.Info("Invalid XML");
                            }
                        }
                        catch (XmlException e)
                        {
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlParsingException;
                            HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                            logger.Error(e.Message);
                            throw e;
                        }
                    }
                    else
                    {
                        logger.Info("/DevMgmt/ConsumableConfigDyn.xml content not available");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            // Empty here also for CDM-typed devices, where no request was made and the status
            // fields keep their reset values.
            return suppliesStatus;
        }

        /// <summary>
        /// Gets states of consumable items estimated by printer
        /// </summary>
        /// <returns>Ex : 
        /// Label Code Black
        /// Original/Genuine IXVEVO
        /// </returns>
        private Dictionary<string, string> GetSuppliesStatusCDM()
        {
            // The returned dictionary is never null on this path; when SuppliesPublic is
            // unavailable it comes back empty.
            Dictionary<string, string> suppliesStatus = new Dictionary<string, string>();
            try
            {
                SuppliesPublic suppliesPublic = GetSuppliesPublic();

                if (suppliesPublic != null)
                {
                    foreach (var supply in suppliesPublic.SuppliesList)
                    {
                        // Supplies without a Brand are left out; a repeated color code makes Add
                        // throw, which is logged and rethrown.
                        if (supply.SupplyColorCode.ToString() != null && supply.Brand != null)
                        {
                            suppliesStatus.Add(supply.SupplyColorCode.ToString(), supply.Brand);
                        }
                    }

                    // Marked CdmElementNotAvailable with no code when no supply carried a brand;
                    // the Uri keeps the value GetSuppliesPublic set.
                    if (suppliesStatus != null && suppliesStatus.Count <= 0)
                    {
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                        HttpRequestResponse.ResponseCode = null;
                    }
                    return suppliesStatus;
                }
                else
                {
                    logger.Info("SuppliesPublic is null");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
            // Reached when the SuppliesPublic reply was empty; the status then stays as the
            // transport or earlier steps left it.
            return suppliesStatus;
        }

        /// <summary>
        /// Gets percentage ink level estimated by printer
        /// </summary>
        /// <returns>Ex :
        /// Label Code Black
        /// 78
        /// </returns>
        private Dictionary<string, string> GetInkLevelLEDM()
        {
            // Carries label code mapped to the percent-remaining text, for example a black
            // cartridge mapped to 78.
            Dictionary<string, string> inkLevel = new Dictionary<string, string>();
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  /DevMgmt/ConsumableConfigDyn.xml");

                    string responseData = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN).Result;
                    }
                    else
                    {
                        responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN);
                    }

                    if (!string.IsNullOrEmpty(responseData))
                    {
                        // Preset so that, if no levels and no consumable state are found, the
                        // caller sees InformationNotAvailable for this path.
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InformationNotAvailable;
                        HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;

                        try
                        {
                            if (ValidateXml(responseData))
                            {
                                XmlDocument xDoc = new XmlDocument();
                                xDoc.LoadXml(responseData);
                                // Only consumables that have both a label code and a percentage
                                // are counted; the others are treated as having no level.
                                foreach (XmlNode consumableInfo in xDoc.GetElementsByTagName("ccdyn:ConsumableInfo"))
                                {
                                    if (consumableInfo["dd:ConsumableLabelCode"] != null &&
                                        consumableInfo["dd:ConsumablePercentageLevelRemaining"] != null)
                                    {
                                        // Keeps the first percentage per label code so duplicate
                                        // label codes cannot make Add throw.
                                        if (!inkLevel.ContainsKey(consumableInfo["dd:ConsumableLabelCode"].InnerText))
                                        {
                                            inkLevel.Add(
                                            consumableInfo["dd:ConsumableLabelCode"].InnerText,
                                            consumableInfo["dd:ConsumablePercentageLevelRemaining"].InnerText);
                                        }
                                    }
                                }

                                // With no levels the document is searched for a consumable state
                                // instead. The first ConsumableLifeState that has one sets the
                                // status via GetConsumableState, and null is returned so
                                // GetInkLevel can fall back to CDM.
                                if (inkLevel?.Count == 0)
                                {
                                    // Searches the whole document rather than each ConsumableInfo,
                                    // so the state reported may belong to any consumable.
                                    foreach (XmlNode consumableLifeState in xDoc.GetElementsByTagName("dd:ConsumableLifeState"))
                                    {
                                        if (consumableLifeState["dd:ConsumableState"] != null)
                                        {
                                            HttpRequestResponse.Status = HttpRequestResponse.GetConsumableState(consumableLifeState["dd:ConsumableState"].InnerText);
                                            HttpRequestResponse.ResponseCode = null;
                                            return null;
                                        }
                                    }


                                    // No state found either: the InformationNotAvailable status
                                    // set earlier stands, and null is returned.
                                    HttpRequestResponse.ResponseCode = null;
                                    return null;
                                }
                                else
                                {
                                    // Success is marked OK explicitly, replacing the
                                    // InformationNotAvailable preset.
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                                    HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                                    return inkLevel;
                                }

                            }
                            else
                            {
                                // Invalid XML falls through to return the empty dictionary rather
                                // than null; GetInkLevel treats both the same way.
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                                logger.Info("Invalid XML");
                            }
                        }
                        catch (XmlException e)
                        {
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlParsingException;
                            HttpRequestResponse.Uri = LEDM_ELEMENT_CONSUMABLE_CONFIG_DYN;
                            logger.Error(e.Message);
                            throw e;
                        }
                    }
                    else
                    {
                        logger.Info("/DevMgmt/ConsumableConfigDyn.xml content not available");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return inkLevel;
        }

        /// <summary>
        /// Get total count of prints taken so far
        /// </summary>
        /// <returns>Ex : 17410</returns>
        private string GetTotalImpressionCountLEDM()
        {
            // Stays null unless a PrinterSubunit with TotalImpressions is found, for example
            // 17410.
            string totalImpressions = null;
            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  /DevMgmt/ProductUsageDyn.xml");
                    string responseData = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LEDM_ELEMENT_PRODUCT_USAGE_DYN).Result;
                    }
                    else
                    {
                        responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, LEDM_ELEMENT_PRODUCT_USAGE_DYN);
                    }

                    if (!string.IsNullOrEmpty(responseData))
                    {
                        // Marked OK as soon as content arrives; later steps downgrade it to
                        // XmlNodeDoesNotExist or InvalidXml when needed.
                        HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;
                        HttpRequestResponse.Uri = LEDM_ELEMENT_PRODUCT_USAGE_DYN;
                        try
                        {
                            if (ValidateXml(responseData))
                            {
                                XmlDocument xDoc = new XmlDocument();
                                xDoc.LoadXml(responseData);
                                // Every PrinterSubunit is visited and each match overwrites the
                                // previous one, so the last subunit carrying TotalImpressions
                                // supplies the value.
                                foreach (XmlNode printerSubunit in xDoc.GetElementsByTagName("pudyn:PrinterSubunit"))
                                {
                                    if (printerSubunit["dd:TotalImpressions"] != null)
                                    {
                                        totalImpressions = printerSubunit["dd:TotalImpressions"].InnerText;
                                    }
                                }

                                // Both branches return the same value; the null case only adds the
                                // XmlNodeDoesNotExist status for the caller's response.
                                if (totalImpressions == null)
                                {
                                    HttpRequestResponse.Uri = LEDM_ELEMENT_PRODUCT_USAGE_DYN;
                                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlNodeDoesNotExist;
                                    HttpRequestResponse.ResponseCode = null;
                                    return totalImpressions;
                                }

                                return totalImpressions;

                            }
                            else
                            {
                                // Malformed XML is reported as InvalidXml; the method then returns
                                // null, which lets GetTotalImpressionsCount try CDM.
                                HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.InvalidXml;
                                HttpRequestResponse.Uri = LEDM_ELEMENT_PRODUCT_USAGE_DYN;
                                logger.Info("Invalid XML");
                            }
                        }
                        catch (XmlException e)
                        {
                            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.XmlParsingException;
                            HttpRequestResponse.Uri = LEDM_ELEMENT_PRODUCT_USAGE_DYN;
                            logger.Error(e.Message);
                            throw e;
                        }
                    }
                    else
                    {
                        logger.Info("/DevMgmt/ProductUsageDyn.xml content not available");
                    }
                }
                catch (Exception ex)
                {
                    //This is possible that header is received without body 
                    logger.Error(ex.Message);
                    throw ex;
                }
            }

            // Null here for CDM-typed devices, empty replies and invalid XML.
            return totalImpressions;
        }

        /// <summary>
        /// Get total count of prints taken so far
        /// </summary>
        /// <returns>Ex : 17410</returns>
        private string GetTotalImpressionCountCDM()
        {
            try
            {
                // Served from the per-instance cache after the first successful read.
                LifetimeCounters lifetimeCounters = GetLifetimeCounters();

                // A missing reply, PrintUsage or Impressions section all lead to the log line and
                // a null result.
                if (lifetimeCounters?.PrintUsage?.Impressions != null)
                {
                    return lifetimeCounters?.PrintUsage?.Impressions?.Total.ToString();
                }
                else
                {
                    logger.Info("totalImpressionsCount is null");
                }
            }
            catch (Exception ex)
            {
                //This is possible that header is received without body 
                logger.Error(ex.Message);
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Gets percentage ink level estimated by printer
        /// </summary>
        /// <returns>Ex
        /// Label Code Black
        /// 78
        /// </returns>
        private Dictionary<string, string> GetInkLevelCDM()
        {
            // Carries color code mapped to PercentLifeDisplay from each supply in SuppliesPublic.
            Dictionary<string, string> inkLevel = new Dictionary<string, string>();
            try
            {
                SuppliesPublic suppliesPublic = GetSuppliesPublic();
                if (suppliesPublic != null)
                {
                    foreach (var supply in suppliesPublic.SuppliesList)
                    {
                        // Supplies without a display percentage are skipped; a repeated color code
                        // makes Add throw.
                        if (supply.SupplyColorCode.ToString() != null && supply.PercentLifeDisplay != null)
                        {
                            inkLevel.Add(supply.SupplyColorCode.ToString(), supply.PercentLifeDisplay);
                        }
                    }

                    // With no levels, the status is taken from the consumables' state reasons
                    // instead of being left at whatever GetSuppliesPublic set.
                    if (inkLevel?.Count <= 0)
                    {
                        string status = string.Empty;
                        // Each supply that has StateReasons overwrites status with its first
                        // reason, so the last such supply in the list decides the result.
                        foreach (var supply in suppliesPublic.SuppliesList)
                        {
                            if (supply.StateReasons != null)
                            {
                                status = supply.StateReasons[0].ToString();
                            }
                        }
                        // Response code is cleared so the caller's response carries only the
                        // derived consumable state, not the HTTP code from the fetch.
                        HttpRequestResponse.Status = HttpRequestResponse.GetConsumableState(status);
                        HttpRequestResponse.ResponseCode = null;
                    }
                    // Always a dictionary on this path, possibly empty; GetInkLevel passes it out
                    // as is, since no further fallback exists.
                    return inkLevel;
                }
                else
                {
                    logger.Info("SuppliesPublic is null");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }

            return inkLevel;
        }

        /// <summary>
        /// Returns the SuppliesPublic reply, fetching and caching it on first use; null means the
        /// device sent no content.
        /// </summary>
        private SuppliesPublic GetSuppliesPublic()
        {
            SuppliesPublic suppliesPublic;

            try
            {
                // A cache hit makes no request, so the shared status is set to SUPPLIES_PUBLIC
                // with code "200" and OK to match a successful read.
                if (_cdmCache.ContainsKey(SUPPLIES_PUBLIC) == true)
                {
                    HttpRequestResponse.Uri = SUPPLIES_PUBLIC;
                    HttpRequestResponse.ResponseCode = "200";
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;

                    logger.Info("Service available in cache : " + SUPPLIES_PUBLIC);
                    suppliesPublic = (SuppliesPublic)_cdmCache[SUPPLIES_PUBLIC];
                }
                else
                {
                    logger.Info("GET  " + SUPPLIES_PUBLIC);
                    string responseData = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, SUPPLIES_PUBLIC).Result;
                    }
                    else
                    {
                        responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, SUPPLIES_PUBLIC);
                    }

                    // On a fetch, the status fields are left as the transport or earlier steps set
                    // them; this method sets them only on a cache hit.
                    if (string.IsNullOrEmpty(responseData) == false)
                    {
                        logger.Info("Deserializing " + SUPPLIES_PUBLIC);
                        SuppliesPublic suppliesPublicServiceResponse = JsonConvert.DeserializeObject<SuppliesPublic>(responseData);
                        logger.Info(SUPPLIES_PUBLIC + "Added to cache");
                        // Only a non-empty reply is cached, and only after deserialization
                        // succeeds; a deserialization failure throws before Add, so the next call
                        // retries.
                        _cdmCache.Add(SUPPLIES_PUBLIC, suppliesPublicServiceResponse);
                        suppliesPublic = suppliesPublicServiceResponse;
                    }
                    else
                    {
                        logger.Info(SUPPLIES_PUBLIC + " content is empty");
                        // An empty reply is not cached, so a later call on the same instance asks
                        // the device again.
                        return null;
                    }
                }

                return suppliesPublic;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the deserialized supplyAssessment reply, or null when the device sent no
        /// content. Unlike the other two CDM readers it is fetched on every call.
        /// </summary>
        private SupplyAssessment GetSupplyAssessment()
        {
            try
            {
                logger.Info("GET  " + SUPPLY_ASSESSMENT);
                string responseData = null;

                // Same USB-or-network choice as every other reader in this class.
                if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                {
                    responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, SUPPLY_ASSESSMENT).Result;
                }
                else
                {
                    responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, SUPPLY_ASSESSMENT);
                }

                // Empty content is reported as null; JSON that does not fit SupplyAssessment makes
                // the deserializer throw, and the exception is logged and rethrown.
                if (string.IsNullOrEmpty(responseData) == false)
                {
                    logger.Info("Deserializing  " + SUPPLY_ASSESSMENT);
                    return JsonConvert.DeserializeObject<SupplyAssessment>(responseData);
                }
                else
                {
                    logger.Info(SUPPLY_ASSESSMENT + " content is empty");
                    return null;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Validates whether its a well formed xml or not.
        /// There are devices which are sending invalid xml content
        /// </summary>
        private bool ValidateXml(string xml)
        {
            // Loads into a throwaway document, so callers parse the same text again after a true
            // result.
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(xml);
                return true;
            }
            catch
            {
                // Any exception, not only XmlException, counts as malformed, so this method never
                // throws.
                return false;
            }
        }

        /// <summary>
        /// Returns the lifetimeCounters reply, fetching and caching it on first use, in the same
        /// way GetSuppliesPublic handles suppliesPublic.
        /// </summary>
        private LifetimeCounters GetLifetimeCounters()
        {
            LifetimeCounters lifetimeCounters;

            try
            {
                // A cache hit makes no request and reports LIFETIME_COUNTERS with code "200" and
                // OK.
                if (_cdmCache.ContainsKey(LIFETIME_COUNTERS) == true)
                {

                    HttpRequestResponse.Uri = LIFETIME_COUNTERS;
                    HttpRequestResponse.ResponseCode = "200";
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.OK;

                    logger.Info("Service available in cache : " + LIFETIME_COUNTERS);
                    lifetimeCounters = (LifetimeCounters)_cdmCache[LIFETIME_COUNTERS];
                }
                else
                {
                    logger.Info("GET  " + LIFETIME_COUNTERS);
                    string responseData = null;

                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseData = httpUtil.UsbHttpGetAsync(HPDevice.PID, LIFETIME_COUNTERS).Result;
                    }
                    else
                    {
                        responseData = httpUtil.ReadCdmServiceData(HPDevice.IP, LIFETIME_COUNTERS);
                    }

                    if (string.IsNullOrEmpty(responseData) == false)
                    {
                        logger.Info("Deserializing " + LIFETIME_COUNTERS);
                        LifetimeCounters lifetimeCountersServiceResponse = JsonConvert.DeserializeObject<LifetimeCounters>(responseData);
                        logger.Info(LIFETIME_COUNTERS + "Added to cache");
                        // Cached under its path so GetTotalImpressionCountCDM reads the device
                        // once per instance.
                        _cdmCache.Add(LIFETIME_COUNTERS, lifetimeCountersServiceResponse);
                        lifetimeCounters = lifetimeCountersServiceResponse;
                    }
                    else
                    {
                        logger.Info(LIFETIME_COUNTERS + " content is empty");
                        // Empty replies are not cached and yield null, which
                        // GetTotalImpressionCountCDM turns into a null count.
                        return null;
                    }
                }

                return lifetimeCounters;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }
    }
}
