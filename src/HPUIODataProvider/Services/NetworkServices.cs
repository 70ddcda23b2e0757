/*
 * Reports whether the printer can reach the internet as State and FailureReason strings, read from
 * an LEDM XML status document or a CDM JSON diagnostics resource. GetInternetConnectionStatus
 * resets the shared static HttpRequestResponse and tries the XML reader first. It calls the CDM
 * reader only when that gave null or nothing and the device type is not LEDM, then copies the
 * shared Uri, code and status into a UIOResponse. Nothing is cached here, so each call makes a
 * fresh request. A 401 code left by the JSON fetch yields an empty result rather than an error.
 */
using HPUIODataProvider.Model.InternetDiagnostics;
using Hp.Bridge.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;


namespace HPUIODataProvider.Services
{
    public class NetworkServices
    {
        private const string INTERNET_DIAGNOSTICS = @"/cdm/network/v1/internetDiagnostics";
        private const string ICC_STATUS = @"/Utilities/ICCStatus";

        /// <summary>
        /// Copied from HPDevice.IP when non-empty; the requests read HPDevice.IP directly.
        /// </summary>
        public string _ip;
        private IOHttpUtil httpUtil = new IOHttpUtil();
        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;

        public NetworkServices()
        {
            if (!string.IsNullOrEmpty(HPDevice.IP))
            {
                _ip = HPDevice.IP;
            }
        }

        public UIOResponse GetInternetConnectionStatus(out Dictionary<string, string> connectionStatus)
        {
            UIOResponse response = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            connectionStatus = null;

            try
            {
                connectionStatus = GetInternetConnectionStatusLEDM();
                if (connectionStatus == null || connectionStatus?.Count == 0)
                {
                    if (HPDevice.Type != HPDevice.DeviceType.LEDM)
                    {
                        connectionStatus = GetInternetConnectionStatusCDM();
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
        /// For a CDM device or an empty response this returns an empty dictionary without parsing,
        /// which lets non-LEDM types fall back to CDM. Otherwise it fills from the XML without a
        /// null conversion, so an XML document with neither element also returns empty and triggers
        /// that fallback.
        /// </summary>
        private Dictionary<string, string> GetInternetConnectionStatusLEDM()
        {
            Dictionary<string, string> connectionStatus = new Dictionary<string, string>();

            if (HPDevice.Type != HPDevice.DeviceType.CDM)
            {
                try
                {
                    logger.Info("GET  " + ICC_STATUS);
                    String responseString = null;
                    if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                    {
                        responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, ICC_STATUS).Result;
                    }
                    else
                    {
                        responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, ICC_STATUS);
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                        document.LoadXml(responseString);
                        // State comes from every ut:State element and FailureReason from ut:Type
                        // children of ut:ErrorDetails; a second State or Type element repeats a
                        // key and Add throws.
                        var errorDetails = document.GetElementsByTagName("ut:ErrorDetails");
                        var status = document.GetElementsByTagName("ut:State");

                        foreach (var item in status)
                        {
                            System.Xml.XmlNode connectionDetail = (System.Xml.XmlNode)item;
                            if (connectionDetail.Name == "ut:State")
                            {
                                connectionStatus.Add("State", connectionDetail != null ? connectionDetail.InnerText : null);
                            }
                        }

                        foreach (System.Xml.XmlNode itemElement in errorDetails)
                        {
                            foreach (System.Xml.XmlNode childNode in itemElement.ChildNodes)
                            {
                                if (childNode.Name == "ut:Type")
                                {
                                    connectionStatus.Add("FailureReason", childNode != null ? childNode.InnerText : null);
                                }
                            }
                        }
                        return connectionStatus;
                    }
                    else
                    {
                        logger.Info(ICC_STATUS + " content is empty");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            return connectionStatus;
        }

        /// <summary>
        /// The 401 check reads the code left in the shared HttpRequestResponse by the fetch and
        /// returns an empty dictionary, so the caller reports that code instead of values.
        /// Otherwise State and FailureReason are each added only when non-null.
        /// </summary>
        private Dictionary<string, string> GetInternetConnectionStatusCDM()
        {
            Dictionary<string, string> connectionStatus = new Dictionary<string, string>();
            try
            {
                InternetDiagnostics connectionDetails = GetInternetDiagnostics();
                if (HttpRequestResponse.ResponseCode != null && HttpRequestResponse.ResponseCode.Equals("401"))
                {
                    return connectionStatus;
                }
                else if (connectionDetails != null)
                {
                    if (connectionDetails.State != null)
                    {
                        connectionStatus.Add("State", connectionDetails.State);
                    }

                    if (connectionDetails.FailureReason != null)
                    {
                        connectionStatus.Add("FailureReason", connectionDetails.FailureReason);
                    }

                    return connectionStatus;
                }
                else
                {
                    logger.Info("InternetDiagnostics is null");
                    return connectionStatus;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw ex;
            }
        }

        private InternetDiagnostics GetInternetDiagnostics()
        {
            try
            {
                logger.Info("GET  " + INTERNET_DIAGNOSTICS);
                String responseString = null;
                if (HPDevice.IsUsbPrinter && !string.IsNullOrEmpty(HPDevice.PID))
                {
                    responseString = httpUtil.UsbHttpGetAsync(HPDevice.PID, INTERNET_DIAGNOSTICS).Result;
                }
                else
                {
                    responseString = httpUtil.ReadCdmServiceData(HPDevice.IP, INTERNET_DIAGNOSTICS);
                }

                if (!string.IsNullOrEmpty(responseString))
                {
                    logger.Info("Deserializing " + INTERNET_DIAGNOSTICS);
                    return JsonConvert.DeserializeObject<InternetDiagnostics>(responseString);
                }
                else if (HttpRequestResponse.ResponseCode != null && !HttpRequestResponse.ResponseCode.Equals("401"))
                {
                    HttpRequestResponse.Uri = INTERNET_DIAGNOSTICS;
                    HttpRequestResponse.ResponseCode = null;
                    HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.CdmElementNotAvailable;
                    logger.Info("Element not found");
                    logger.Info(INTERNET_DIAGNOSTICS + " content is empty");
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
        /// Strips one leading UTF-8 byte order mark, decoded from the encoding's preamble, from a
        /// non-null response string.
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
