/*
 * Requests an OAuth2 access token from a USB-connected printer by posting a password-grant JSON
 * body to the device's CDM token path, and stores any returned access token in HPDevice.Token.
 * Before sending, it clears the shared static HttpRequestResponse fields and
 * HPDevice.UsbHttpResponseCode, then reads them back into the returned UIOResponse once the call
 * ends. For other connectivity or an empty pid, no request is sent and the response carries the
 * cleared values.
 */
using Hp.Bridge.Logging;
using HPUIODataProvider.Model;
using Newtonsoft.Json;
using System;

namespace HPUIODataProvider.Services
{
    public class CDMOauth2Token
    {
        const string CDM_OAUTH2_V1_TOKEN = "/cdm/oauth2/v1/token";
        IOHttpUtil httpUtil = new IOHttpUtil();
        private static DiagnosticsEventSource logger = Hp.Bridge.Logging.DiagnosticsEventSource.Log;

        /// <summary>
        /// To Get the CDM Token
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="printerConnectivity"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns>Response details of the token request</returns>
        public UIOResponse CreateCDMToken(string pid, HPDevice.SelectedPrinterConnectivity printerConnectivity, string username, string password)
        {
            UIOResponse uioResponse = new UIOResponse() { ResponseCode = null, Uri = null, ResponseStatus = null };
            // Clears the shared static request state so the returned response describes only this
            // call, not an earlier one.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            if (printerConnectivity == HPDevice.SelectedPrinterConnectivity.Usb && !string.IsNullOrEmpty(pid))
            {
                try
                {
                    string inputDataJsonString = JsonConvert.SerializeObject(new CDMBaseObjects.CDMTokenRequestsDunePin() 
                                                                            { grant_type = "password", username = username, password= password });
                    string cdmTokenResponse = null;
                    // Cleared first so that the check below can only pass on a code set during
                    // this request.
                    HPDevice.UsbHttpResponseCode = null;
                    // Blocks on .Result until the USB post completes.
                    cdmTokenResponse = httpUtil.UsbHttpPostAsync(pid, CDM_OAUTH2_V1_TOKEN, inputDataJsonString).Result;
                    if (!string.IsNullOrEmpty(cdmTokenResponse) && !string.IsNullOrEmpty(HPDevice.UsbHttpResponseCode))
                    {
                        try
                        {
                            // Only 200 or 201 lead to parsing; any other code leaves
                            // HPDevice.Token unchanged.
                            if (HPDevice.UsbHttpResponseCode == "200" || HPDevice.UsbHttpResponseCode == "201")
                            {
                                CDMBaseObjects.CDMTokenResponsedune tokenResponse = JsonConvert.DeserializeObject<CDMBaseObjects.CDMTokenResponsedune>(cdmTokenResponse);
                                // A reply without access_token keeps whatever token was stored
                                // before.
                                if (null != tokenResponse && null != tokenResponse.access_token)
                                {
                                    HPDevice.Token = tokenResponse.access_token;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex.Message);
                            throw ex;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the post or from parsing are logged and then passed on to the
                    // caller.
                    logger.Error(ex.Message);
                    throw ex;
                }
            }
            uioResponse.Uri = HttpRequestResponse.Uri;
            uioResponse.ResponseCode = HttpRequestResponse.ResponseCode;
            uioResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
            return uioResponse;
        }


    }

}
