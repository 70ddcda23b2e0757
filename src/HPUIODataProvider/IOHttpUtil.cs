/*
 * Sends HTTP requests to a device in one of two ways: as raw HTTP/1.1 text over a USB bulk pipe
 * pair, with the reply parsed byte by byte, or over the network with HttpClient. On the USB path,
 * each verb method finds the device by product id and drains stale bytes from the bulk-in pipe. It
 * then writes the request, waits two seconds, reads headers up to the blank line, reduces them to
 * one HttpHeaderFlag, and reads a Content-Length or chunked body from the same stream. The
 * instance fields usbPipeInputStream, rawResponse, httpHeaderFlag, httpContentLength and location
 * carry state between these steps, so the steps must run in that order and only one request at a
 * time may use an instance. Status codes and results are also written to static HPDevice and
 * HttpRequestResponse members, which GetCompletePayload and UsbGetCompletePayload clear first and
 * copy into a UIOResponse afterwards.
 */
namespace HPUIODataProvider
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using Windows.Devices.Usb;
    using Windows.Storage.Streams;
    using Hp.Bridge.Logging;

    /// <summary>
    /// Class to handle Rest GET and RUT. Response will be plain text
    /// </summary>
    public class IOHttpUtil
    {
        /// <summary>
        /// Logger variable
        /// </summary>
        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;

        /// <summary>
        /// Input stream of the USB bulk in pipe
        /// </summary>
        private Stream usbPipeInputStream;

        /// <summary>
        /// Stores Raw Response
        /// </summary>
        private StringBuilder rawResponse;

        /// <summary>
        /// Http header flags
        /// </summary>
        private HttpHeaderFlag httpHeaderFlag;

        /// <summary>
        /// Content length value
        /// </summary>
        private int httpContentLength;

        /// <summary>
        /// Redirected Uri
        /// </summary>
        private string location;

        /// <summary>
        /// HTTP GET Message
        /// </summary>
        public const string HTTP_GET = "GET ";

        /// <summary>
        /// HTTP PUT Message
        /// </summary>
        public const string HTTP_PUT = "PUT ";

        /// <summary>
        /// HTTP POST Message
        /// </summary>
        public const string HTTP_POST = "POST ";

        /// <summary>
        /// HTTP PATCH Message
        /// </summary>
        public const string HTTP_PATCH = "PATCH ";

        /// <summary>
        /// Http authentication scheme
        /// </summary>
        public const string AUTHSCHEME = "Basic";

        /// <summary>
        /// Http authentication scheme
        /// </summary>
        public const string AUTHSCHEME_BEARER = "Bearer";

        /// <summary>
        /// HTTP protocol version
        /// </summary>
        public const string HTTP_VERSION = " HTTP/1.1\r\n";

        /// <summary>
        /// Host localhost
        /// </summary>
        public const string LOCALHOST = "HOST: localhost\r\n\r\n";

        /// <summary>
        /// Content type
        /// </summary>
        public const string CONTENT_TYPE_JSON = "Content-Type:application/json\r\n";

        /// <summary>
        /// Content type json with authorization bearer header for USB HTTP GET
        /// </summary>
        public const string AUTHSCHEME_BEARER_USB = "Authorization:Bearer ";

        /// <summary>
        /// Http method for USB HTTP GET
        /// </summary>
        /// <param name="pid">Product id of device</param>
        /// <param name="uri">Uniform resource identifier</param>
        /// <param name="userName">User name</param>
        /// <param name="password">Password</param>
        /// <returns>Response data for the Usb HTTP GET</returns>
        internal async Task<string> UsbHttpGetAsync(string pid, string uri, [Optional] string userName, [Optional] string password)
        {
            // Record the requested path first, so that the status UsbGetCompletePayload copies out
            // names this URI even when the call fails early.
            HttpRequestResponse.Uri = uri;
            UsbDevice usbDevice = null;
            string responseData = string.Empty;
            logger.Info("UsbHttpGetAsync start");
            string[] headers = null;
            byte[] responseBody = null;

            try
            {
                // GetWinUsbDevice yields null when no WinUSB device matches pid. In that case the
                // whole request goes through RestUSBCommunication, and its code and text are
                // returned here without touching the bulk pipes or the finally cleanup.
                usbDevice = UsbDeviceProvider.GetWinUsbDevice(pid);
                if (null == usbDevice)
                {
                    var winUsbGetResponse = new RestUSBCommunication.HPCommunicationDevice().GetResponseFromRestPath(pid, uri);
                    HPDevice.UsbHttpResponseCode = winUsbGetResponse.ResponseCode;
                    HttpRequestResponse.ResponseCode = HPDevice.UsbHttpResponseCode;                    
                    HttpRequestResponse.SetUsbHttpResponseStatus(HPDevice.UsbHttpResponseCode);
                    return winUsbGetResponse.ResponseStringData;
                }

                if (usbDevice != null)
                {
                    // Discard bytes left over from an earlier exchange, so that header parsing
                    // starts at this reply's status line. This call also opens usbPipeInputStream,
                    // which the finally block disposes.
                    this.EmptyDevicePreviousResponse(usbDevice);
                    this.rawResponse = new StringBuilder();
                    // -1 means no Content-Length has been seen yet. Together with the Unknown
                    // flag, it makes ReadHttpResponseBody return null unless
                    // AnalyzeHttpResponseHeaders finds a Content-Length or chunked header.
                    this.httpContentLength = -1;
                    this.location = null;
                    this.httpHeaderFlag = HttpHeaderFlag.Unknown;
                    // Starts false and becomes true only when a body was read and the status is
                    // not 404.
                    HPDevice.IsUsbHttpGetSuccess = false;
                    await UsbBulkWriteAsync(usbDevice, uri);
                    // Blocks the calling thread for two seconds, giving the device time to produce
                    // its reply before the synchronous header read starts.
                    Task.Delay(2000).Wait();
                    // Returns the header block split into lines, with the status line at index 0
                    // and empty strings for the blank terminator.
                    headers = this.ReadHttpResponseHeaders(usbDevice);
                    if (headers != null)
                    {
                        // For a status line "HTTP/1.1 200 OK", Remove(0, 9) drops "HTTP/1.1 " to
                        // leave "200 OK", and Substring(0, 3) gives "200". A line shorter than 12
                        // characters throws, and the catch below handles it.
                        HPDevice.UsbHttpResponseCode = headers[0].Remove(0, 9).Substring(0, 3);
                        HttpRequestResponse.ResponseCode = HPDevice.UsbHttpResponseCode;                        
                        HttpRequestResponse.SetUsbHttpResponseStatus(HPDevice.UsbHttpResponseCode);
                        // The four header tests run in a fixed order and each can overwrite
                        // httpHeaderFlag. A later Location or Connection: close header therefore
                        // replaces ContentLength or Chunked, and then no body is read.
                        this.AnalyzeHttpResponseHeaders(headers);

                        // If Next line hangs then try removing line setting "http_ka_disable"
                        // as register in ES2.0
                        responseBody = this.ReadHttpResponseBody();
                        // A 404 body is still drained from the pipe but not returned, so the
                        // caller gets an empty string.
                        if (responseBody != null && HttpRequestResponse.ResponseCode != "404")
                        {
                            HPDevice.IsUsbHttpGetSuccess = true;
                            responseData = Encoding.UTF8.GetString(responseBody);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Exceptions are only logged; the method then returns whatever responseData held,
                // which is empty when the failure came before decoding.
                logger.Error(exp.Message);
            }
            finally
            {
                if (usbDevice != null)
                {
                    // Clear stalls on both pipes so the next request finds usable endpoints, then
                    // release the input stream and the device handle.
                    await usbDevice.DefaultInterface.BulkOutPipes[0].ClearStallAsync();
                    await usbDevice.DefaultInterface.BulkInPipes[0].ClearStallAsync();
                    this.usbPipeInputStream.Dispose();
                    usbDevice.Dispose();
                }
            }

            logger.Info("UsbHttpGetAsync end");
            return responseData;
        }

        private void EmptyDevicePreviousResponse(UsbDevice device)
        {
            logger.Info("EmptyDevicePreviousResponse start");
            // Reads in 4096-byte blocks, because only emptiness matters here, not where any
            // message boundary falls.
            int bufferSize = 4096;
            bool isPipeDrained = false;
            UsbBulkInPipe inUsbPipe = device.DefaultInterface.BulkInPipes[0];
            // AutoClearStall lets the pipe recover from a stall on its own during reads instead of
            // staying blocked.
            inUsbPipe.ReadOptions = UsbReadOptions.AutoClearStall;
            inUsbPipe.FlushBuffer();
            // This stream is stored in the field, and every later read in the request, header and
            // body alike, goes through it.
            this.usbPipeInputStream = inUsbPipe.InputStream.AsStreamForRead();
            if (this.usbPipeInputStream == null)
            {
                throw new Exception("ReadHttpResponseHeaders(): USB pipe input stream is null.");
            }
            byte[] byteBuffer = new byte[bufferSize];
            while (!isPipeDrained)
            {
                try
                {
                    // A read that returns zero bytes counts as the pipe being empty; any other
                    // count loops for another block.
                    if (this.usbPipeInputStream.Read(byteBuffer, 0, bufferSize) == 0)
                    {
                        isPipeDrained = true;
                    }
                }
                catch (Exception exception)
                {
                    logger.Error("Exception occured, header reading : error : " + exception.Message);
                    // Rethrown so the calling verb method's catch logs it and skips the request
                    // entirely.
                    throw exception;
                }
            }

            logger.Info("EmptyDevicePreviousResponse end");

        }

        /// <summary>
        /// Http method for Usb HTTP PUT
        /// </summary>
        /// <param name="pid">Product id of the device</param>
        /// <param name="url">URL</param>
        /// <param name="payload">Request payload</param>
        /// <returns>Response of the Usb HTTP put</returns>
        internal async Task<string> UsbHttpPutAsync(string pid, string url, string payload)
        {
            // Reset before anything else, so a failure anywhere below leaves the flag false.
            HPDevice.IsUsbHttpPutSuccess = false;
            HttpRequestResponse.Uri = url;
            UsbDevice usbDevice = null;
            string responseString = string.Empty;
            logger.Info("UsbHttpPutAsync start");
            try
            {
                usbDevice = UsbDeviceProvider.GetWinUsbDevice(pid);
                if (null != usbDevice)
                {
                    this.EmptyDevicePreviousResponse(usbDevice);
                    this.rawResponse = new StringBuilder();
                    // The request text is "PUT <url> HTTP/1.1\r\n", then the JSON content type,
                    // Content-Length, an optional bearer line, and "HOST: localhost\r\n\r\n". The
                    // blank line at the end of the host line closes the headers, and the payload
                    // follows.
                    string request = HTTP_PUT;
                    request += url;
                    request += HTTP_VERSION;
                    request += CONTENT_TYPE_JSON;
                    // UsbBulkOutAsync also encodes with ASCII, so this count matches the bytes
                    // sent. For example, the payload {"a":1} gives Content-Length: 7.
                    int payloadLength = Encoding.ASCII.GetBytes(payload).Length;
                    request += "Content-Length: " + payloadLength + "\r\n";
                    // The Authorization line is written only when a token is present; otherwise
                    // the device receives no credentials.
                    if (!string.IsNullOrEmpty(HPDevice.Token))
                    {
                        request += AUTHSCHEME_BEARER_USB;
                        request += HPDevice.Token;
                        request += "\r\n";
                    }

                    request += LOCALHOST;
                    request += payload;
                    // Clears stalls and writes the whole request in one store, limited to two
                    // seconds.
                    await UsbBulkOutAsync(usbDevice, request);
                    // Same two-second blocking pause as the GET path, before the header read.
                    Task.Delay(2000).Wait();

                    // Read the response header
                    string[] headers = null;
                    if (headers == null)
                    {
                        headers = this.ReadHttpResponseHeaders(usbDevice);
                        if (headers != null)
                        {
                            // The status code is the return value for PUT. The body of the reply
                            // is not read, though AnalyzeHttpResponseHeaders still records its
                            // framing.
                            HPDevice.UsbHttpResponseCode = headers[0].Remove(0, 9).Substring(0, 3);
                            responseString = HPDevice.UsbHttpResponseCode;
                            HttpRequestResponse.ResponseCode = HPDevice.UsbHttpResponseCode;
                            HttpRequestResponse.SetUsbHttpResponseStatus(HPDevice.UsbHttpResponseCode);
                            this.AnalyzeHttpResponseHeaders(headers);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Logged only; the caller gets an empty string if the failure came before the
                // status code was parsed.
                logger.Error(exp.Message);
            }
            finally
            {
                if (usbDevice != null)
                {
                    await usbDevice.DefaultInterface.BulkOutPipes[0].ClearStallAsync();
                    await usbDevice.DefaultInterface.BulkInPipes[0].ClearStallAsync();
                    this.usbPipeInputStream.Dispose();
                    usbDevice.Dispose();
                }
            }

            logger.Info("UsbHttpPutAsync end");
            return responseString;
        }

        /// <summary>
        /// Http method for Usb HTTP POST
        /// </summary>
        /// <param name="pid">product id</param>
        /// <param name="url">url</param>
        /// <param name="payload">json string payload</param>
        /// <returns>status</returns>
        internal async Task<string> UsbHttpPostAsync(string pid, string url, string payload)
        {
            // Reset first; it becomes true only once a body has been decoded.
            HPDevice.IsUsbHttpPostSuccess = false;
            HttpRequestResponse.Uri = url;
            UsbDevice usbDevice = null;
            string responseString = string.Empty;
            logger.Info("UsbHttpPostAsync start");
            try
            {
                usbDevice = UsbDeviceProvider.GetWinUsbDevice(pid);
                if (null != usbDevice)
                {
                    this.EmptyDevicePreviousResponse(usbDevice);
                    this.rawResponse = new StringBuilder();
                    // Same layout as PUT, but no Authorization line is added even when a token
                    // exists.
                    string request = HTTP_POST;
                    request += url;
                    request += HTTP_VERSION;
                    request += CONTENT_TYPE_JSON;
                    int payloadLength = Encoding.ASCII.GetBytes(payload).Length;
                    request += "Content-Length: " + payloadLength + "\r\n";
                    request += LOCALHOST;
                    request += payload;
                    await UsbBulkOutAsync(usbDevice, request);
                    Task.Delay(2000).Wait();

                    // Read the response header
                    string[] headers = null;
                    if (headers == null)
                    {
                        headers = this.ReadHttpResponseHeaders(usbDevice);
                        if (headers != null)
                        {
                            HPDevice.UsbHttpResponseCode = headers[0].Remove(0, 9).Substring(0, 3);
                            HttpRequestResponse.ResponseCode = HPDevice.UsbHttpResponseCode;
                            HttpRequestResponse.SetUsbHttpResponseStatus(HPDevice.UsbHttpResponseCode);
                            this.AnalyzeHttpResponseHeaders(headers);
                            // Unlike PUT and PATCH, POST reads the body and returns its UTF-8 text
                            // instead of the status code. It returns null when the headers had
                            // neither Content-Length nor chunked framing.
                            var responseBody = this.ReadHttpResponseBody();
                            if (responseBody != null)
                            {
                                responseString = Encoding.UTF8.GetString(responseBody);
                                HPDevice.IsUsbHttpPostSuccess = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // On failure the result is an empty string and IsUsbHttpPostSuccess stays false.
                logger.Error(exp.Message);
            }
            finally
            {
                if (usbDevice != null)
                {
                    await usbDevice.DefaultInterface.BulkOutPipes[0].ClearStallAsync();
                    await usbDevice.DefaultInterface.BulkInPipes[0].ClearStallAsync();
                    this.usbPipeInputStream.Dispose();
                    usbDevice.Dispose();
                }
            }

            logger.Info("UsbHttpPostAsync end");
            return responseString;
        }

        /// <summary>
        /// Http method for Usb HTTP PATCH
        /// </summary>
        /// <param name="pid">product id</param>
        /// <param name="url">url</param>
        /// <param name="payload">json string payload</param>
        /// <returns>status</returns>
        internal async Task<string> UsbHttpPatchAsync(string pid, string url, string payload)
        {
            // PATCH has the same flow as PUT: the request carries the optional bearer line, and
            // the method returns the three-digit status code, not a body.
            HttpRequestResponse.Uri = url;
            UsbDevice usbDevice = null;
            string responseString = string.Empty;
            logger.Info("UsbHttpPatchAsync start");
            try
            {
                usbDevice = UsbDeviceProvider.GetWinUsbDevice(pid);
                if (null != usbDevice)
                {
                    this.EmptyDevicePreviousResponse(usbDevice);
                    this.rawResponse = new StringBuilder();
                    // For example, "PATCH /x
                    // HTTP/1.1\r\nContent-Type:application/json\r\nContent-Length: 2\r\nHOST:
                    // localhost\r\n\r\n{}".
                    string request = HTTP_PATCH;
                    request += url;
                    request += HTTP_VERSION;
                    request += CONTENT_TYPE_JSON;
                    int payloadLength = Encoding.ASCII.GetBytes(payload).Length;
                    request += "Content-Length: " + payloadLength + "\r\n";
                    if (!string.IsNullOrEmpty(HPDevice.Token))
                    {
                        request += AUTHSCHEME_BEARER_USB;
                        request += HPDevice.Token;
                        request += "\r\n";
                    }

                    request += LOCALHOST;
                    request += payload;
                    await UsbBulkOutAsync(usbDevice, request);
                    Task.Delay(2000).Wait();

                    // Read the response header
                    string[] headers = null;
                    if (headers == null)
                    {
                        headers = this.ReadHttpResponseHeaders(usbDevice);
                        if (headers != null)
                        {
                            HPDevice.UsbHttpResponseCode = headers[0].Remove(0, 9).Substring(0, 3);
                            // The status code string is the return value; an empty string means no
                            // headers were parsed.
                            responseString = HPDevice.UsbHttpResponseCode;
                            HttpRequestResponse.ResponseCode = HPDevice.UsbHttpResponseCode;
                            HttpRequestResponse.SetUsbHttpResponseStatus(HPDevice.UsbHttpResponseCode);
                            this.AnalyzeHttpResponseHeaders(headers);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                logger.Error(exp.Message);
            }
            finally
            {
                if (usbDevice != null)
                {
                    await usbDevice.DefaultInterface.BulkOutPipes[0].ClearStallAsync();
                    await usbDevice.DefaultInterface.BulkInPipes[0].ClearStallAsync();
                    this.usbPipeInputStream.Dispose();
                    usbDevice.Dispose();
                }
            }

            logger.Info("UsbHttpPatchAsync end");
            return responseString;
        }

        /// <summary>Creates a new instance of the HttpClient class.</summary>
        /// <param name="mediaType">Media type.</param>
        /// <returns>New instance of HttpClient</returns>
        private static HttpClient GetHttpClient(string mediaType)
        {
            // Builds a client whose Accept header holds only mediaType, or returns null if
            // construction throws.
            HttpClient httpClient = null;
            try
            {
                httpClient = new HttpClient();
                // Clear all existing request headers safely
                httpClient.DefaultRequestHeaders.Accept.Clear();
                if (!string.IsNullOrWhiteSpace(mediaType))
                {
                    // ServicePointManager.ServerCertificateValidationCallback is process-wide and
                    // static. The += adds one more handler on each call that has a non-blank
                    // mediaType, and each handler accepts a certificate only when the policy check
                    // reports no errors.
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
                    // Trust only certificates that validate
                    ServicePointManager.ServerCertificateValidationCallback +=
                        (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                }

                logger.Info("Created HttpClient.");
            }
            catch (Exception exception)
            {
                // Callers receive null instead of an exception and must check for it.
                httpClient = null;
                logger.Error(exception.Message);
            }

            return httpClient;
        }

        /// <summary>
        /// Creates a new instance of the HttpContent class with the specified content and media type.
        /// </summary>
        /// <param name="content">The type.</param>
        /// <param name="mediaType">Media type.</param>
        /// <returns>New instance of HttpContent</returns>
        private static HttpContent GetHttpContent(string content, string mediaType)
        {
            HttpContent httpContent = null;
            try
            {
                // StringContent sets the Content-Type header to mediaType with a UTF-8 charset. A
                // null mediaType makes StringContent fall back to its default media type.
                httpContent = new StringContent(content, Encoding.UTF8, mediaType);
                logger.Info("Added content and mediatype in HTTP content header.");
            }
            catch (Exception exception)
            {
                // Null tells the caller that content creation failed; the cause is only logged.
                httpContent = null;
                logger.Error(exception.Message);
            }

            return httpContent;
        }

        /// <summary>
        /// Responsible for http message sending in XML formated response
        /// </summary>
        /// <param name="ip">network ip for FP</param>
        /// <param name="service">uri</param>
        /// <returns>response</returns>
        internal string ReadCdmServiceData(string ip, string service)
        {
            // Assert the Uri before sending
            HttpRequestResponse.Uri = service;
            // Builds an https URI from the address and the service path. ReadDataAsync may still
            // go on after a failed probe, as described there.
            string uri = null;
            if (HPDevice.IsIPv6Address)
            {
                // IPv6 literals need brackets, so that their colons are not read as a host and
                // port separator.
                uri = "https://[" + ip + "]" + service;
            }
            else
            {
                uri = "https://" + ip + service;
            }

            logger.Info("uri=" + uri);
            string responseData = string.Empty;
            if (string.IsNullOrEmpty(uri))
            {
                return responseData;
            }

            // The async read runs on the thread pool while this synchronous method blocks on it,
            // so the await inside ReadDataAsync never needs to resume on the caller's context.
            Task<string> readDataTask = Task.Run(async () =>
            {
                return await ReadDataAsync(uri);
            });
            // ReadDataAsync catches its own request errors and returns them as "ERROR:" strings,
            // so a fault here is uncommon.
            readDataTask.Wait();
            responseData = readDataTask.Result;
            logger.Info(string.Format("result={0}", responseData?.Length));
            return responseData;
        }

        /// <summary>
        /// Responsible action message sending in text formated response
        /// </summary>
        /// <param name="device">Usb device</param>
        /// <param name="url">url</param>
        /// <returns>response</returns>
        internal static async Task UsbBulkWriteAsync(UsbDevice device, string url)
        {
            try
            {
                // A GET carries no body but still sends the JSON content type. LOCALHOST supplies
                // the blank line that ends the request, for example "GET /x
                // HTTP/1.1\r\nContent-Type:application/json\r\nHOST: localhost\r\n\r\n".
                string request = HTTP_GET;
                request += url;
                request += HTTP_VERSION;
                request += CONTENT_TYPE_JSON;
                if (!string.IsNullOrEmpty(HPDevice.Token))
                {
                    request += AUTHSCHEME_BEARER_USB;
                    request += HPDevice.Token;
                    request += "\r\n";
                }

                request += LOCALHOST;
                await UsbBulkOutAsync(device, request);
            }
            catch (Exception exception)
            {
                // Logged only, so UsbHttpGetAsync goes on to read headers even when the write
                // failed.
                logger.Error(exception.Message);
            }
        }

        /// <summary>
        /// Responsible action message sending in text formated response
        /// </summary>
        /// <param name="device">Usb device</param>
        /// <param name="request">Request data</param>
        /// <returns>Boolean task</returns>
        private static async Task UsbBulkOutAsync(UsbDevice device, string request)
        {
            try
            {
                // Create a 2 second timeout for sending and receiving data
                logger.Info("UsbBulkOutAsync start");
                // This token is passed only to StoreAsync, so only the write itself is limited to
                // 2000 ms; the stall clearing before it is not.
                CancellationToken cancellationToken2Sec = new CancellationTokenSource(2000).Token;
                // Clear any stall on both endpoints before writing, so the write and the reply
                // read that follows can proceed.
                await device.DefaultInterface.BulkOutPipes[0].ClearStallAsync();
                await device.DefaultInterface.BulkInPipes[0].ClearStallAsync();
                // Characters outside ASCII become '?', so the bytes on the wire stay one per
                // character and agree with the Content-Length the callers compute the same way.
                byte[] requestBytes = Encoding.ASCII.GetBytes(request); // need to but in a buffer as per the initial line
                IOutputStream outBuffer = device.DefaultInterface.BulkOutPipes[0].OutputStream;
                // AutoClearStall lets the out pipe recover from a stall by itself during this
                // write.
                device.DefaultInterface.BulkOutPipes[0].WriteOptions = UsbWriteOptions.AutoClearStall;

                // Send the value
                logger.Error("Data written begins");
                // The DataWriter collects the bytes in memory; nothing reaches the pipe until
                // StoreAsync commits them.
                DataWriter writer = new DataWriter(outBuffer);
                writer.WriteBytes(requestBytes);

                //// Note that you must increase the timeout of the write operation.
                Task<UInt32> storeAsyncTask = writer.StoreAsync().AsTask(cancellationToken2Sec);
                logger.Error("Data written In Process");
                // Awaiting the store surfaces a cancellation after two seconds as an exception,
                // which the catch below logs.
                UInt32 bytesWritten = await storeAsyncTask;
                logger.Error("Data written Ends");
                writer.DetachBuffer();
                if (bytesWritten < 0)
                {
                    logger.Error("Unable to send message");
                }

                logger.Info("UsbBulkOutAsync end");
            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so callers cannot tell from this method
                // whether the write succeeded.
                logger.Error(exception.Message);
            }
        }

        /// <summary>
        /// Identifies headers
        /// </summary>
        /// <param name="headerChars">header</param>
        /// <param name="dataLength">length of header</param>
        /// <returns>position</returns>
        private int FindHeaderEnd(char[] headerChars, int dataLength)
        {
            // Scans for the CRLF CRLF sequence that ends an HTTP header block. It returns the
            // index just past it, which is the header length including the terminator. For
            // "HTTP/1.1 200 OK\r\n\r\n", the 15-character status line is followed by the
            // terminator at indices 15 to 18, so the result is 19.
            bool headerEndFound = false;
            logger.Info("isHeader start");
            int i;
            // Stopping at dataLength - 3 keeps the lookahead i + 3 inside the filled part of the
            // buffer.
            for (i = 0; i < dataLength - 3; i++)
            {
                if (headerChars[i] == '\r' &&
                    headerChars[i + 1] == '\n' &&
                    headerChars[i + 2] == '\r' &&
                    headerChars[i + 3] == '\n')
                {
                    /* Found all 4 chars that constitute the end of the header */
                    i = i + 4;
                    headerEndFound = true;
                    break;
                }
            }

            logger.Info("isHeader end");
            if (headerEndFound)
            {
                // Never 0 on success, because a match needs at least four characters. This is why
                // 0 can serve as the "not found" value.
                return i;
            }

            return 0;
        }

        /// <summary>
        /// Response for headers with string
        /// </summary>
        /// <param name="device">Usb device</param>
        /// <returns>header data</returns>
        private string[] ReadHttpResponseHeaders(UsbDevice device)
        {
            // Reads one byte at a time so reading stops exactly at the end of the headers, leaving
            // every body byte in the stream for ReadHttpResponseBody. After each byte it rescans
            // the whole buffer for the terminator.
            logger.Info("ReadHttpResponseHeaders start");
            int bufferSize = 4096;
            char[] headerBuffer = new char[bufferSize];
            int headerBufferAvailableLocation = 0;
            bool isLastCharInHeader = false;
            UsbBulkInPipe inUsbPipe = device.DefaultInterface.BulkInPipes[0];
            inUsbPipe.ReadOptions = UsbReadOptions.AutoClearStall;
            // Reopens the stream and replaces the field; the body readers later use this newest
            // stream.
            inUsbPipe.FlushBuffer();
            this.usbPipeInputStream = inUsbPipe.InputStream.AsStreamForRead();
            if (this.usbPipeInputStream == null)
            {
                throw new Exception("ReadHttpResponseHeaders(): USB pipe input stream is null.");
            }

            // A one-byte buffer is used on purpose: a larger read could pull body bytes past the
            // header end into this method, where they would be lost.
            byte[] byteBuffer = new byte[1];
            while (!isLastCharInHeader)
            {
                try
                {
                    this.usbPipeInputStream.Read(byteBuffer, 0, 1);
                }
                catch (Exception exception)
                {
                    logger.Error("Exception occured, header reading : error : " + exception.Message);
                    throw exception;
                }

                // Allows at most 4095 header characters. The exception is raised before the next
                // byte is stored, and the caller's catch handles it.
                if (headerBufferAvailableLocation == bufferSize - 1)
                {
                    string stringData = new string(headerBuffer);
                    string dumpString = "String Read : " + stringData;
                    logger.Info(dumpString);
                    logger.Error("ReadHttpResponseHeaders(): reached limit of header character buffer");
                    throw new Exception("ReadHttpResponseHeaders(): reached limit of header character buffer");
                }
                
                // Going to assume MNP sends back ASCII char set so 1 byte per character
                headerBuffer[headerBufferAvailableLocation] = (char)byteBuffer[0];
                // Each byte becomes one char, so the header count equals the byte count.
                headerBufferAvailableLocation++;
                // The terminator is four characters long, so there is nothing to search for until
                // four have arrived.
                if (headerBufferAvailableLocation >= 4)
                {
                    int headerLength = this.FindHeaderEnd(headerBuffer, headerBufferAvailableLocation);
                    if (headerLength > 0)
                    {
                        isLastCharInHeader = true;
                        // Since the scan runs after every byte, headerLength equals the current
                        // count, and the string below covers exactly the header block.
                        headerBufferAvailableLocation = headerLength;
                    }
                    else
                    {
                        isLastCharInHeader = false;
                    }
                }
            }

            // The raw header text, still containing CRs, goes into rawResponse before parsing.
            string headerString = new string(headerBuffer, 0, headerBufferAvailableLocation);
            this.rawResponse.Append(headerString);

            // ParseHeader Add CR
            headerString = headerString.Replace("\r", string.Empty);

            string headerValues = "header string : " + headerString;
            logger.Info(headerValues);
            // Environment.NewLine on Windows is "\r\n", and Split breaks on either character. With
            // CRs already removed, "HTTP/1.1 200 OK\nContent-Length: 5\n\n" becomes ["HTTP/1.1 200
            // OK", "Content-Length: 5", "", ""].
            string[] headerArray = headerString.Split(Environment.NewLine.ToCharArray());
            logger.Info("ReadHttpResponseHeaders end");
            return headerArray; 
        }

        /// <summary>
        /// Analyze header from the response
        /// </summary>
        /// <param name="headers">Http response headers</param>
        private void AnalyzeHttpResponseHeaders(string[] headers)
        {
            // Order matters because each test can overwrite the flag. A reply with both
            // Content-Length and Connection: close ends up as CloseConnection.
            this.TestResponseHeaderForContentLength(headers);
            this.TestResponseHeaderForTransferEncoding(headers);
            this.TestResponseHeaderForLocation(headers);
            this.TestResponseHeaderForConnectionClose(headers);
        }

        /// <summary>
        /// Test the response headers for content length
        /// </summary>
        /// <param name="headers">Http response headers</param>
        /// <returns>Test result</returns>
        private bool TestResponseHeaderForContentLength(string[] headers)
        {
            // GetHeaderValue upper-cases keys with the current culture, so this key must already
            // be in upper case.
            string contentLength = this.GetHeaderValue(headers, "CONTENT-LENGTH");
            if (contentLength != null)
            {
                // A missing or non-numeric value, such as "Content-Length:" with nothing after it,
                // throws here, and the exception reaches the verb method's catch.
                this.httpContentLength = int.Parse(contentLength, CultureInfo.InvariantCulture);
                this.httpHeaderFlag = HttpHeaderFlag.ContentLength;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Test the response headers for chunked transfer encoding
        /// </summary>
        /// <param name="headers">Http response headers</param>
        /// <returns>Test result</returns>
        private bool TestResponseHeaderForTransferEncoding(string[] headers)
        {
            // defect 34
            string rowTransferEncoding = "TRANSFER-ENCODING";
            // Under a Turkish culture, ToUpper maps 'i' to the dotted capital 'İ', so a
            // "Transfer-Encoding" header upper-cases to this key rather than to the ASCII one.
            string turkishTransferEncoding = "TRANSFER-ENCODİNG";
            string transferEncoding;
            // Any culture name starting with "tr" counts as Turkish.
            if (CultureInfo.CurrentCulture.Name.ToLower().StartsWith("tr", StringComparison.OrdinalIgnoreCase))
            {
                logger.Info("using Turkish transfer-encoding");
                transferEncoding = turkishTransferEncoding;
                // If the dotted key finds nothing or an empty value, the lookup falls back to the
                // ASCII key.
                if (string.IsNullOrEmpty(this.GetHeaderValue(headers, transferEncoding))) // defect 70
                {
                    logger.Info(" Turkish transfer-encoding value is empty. Using row transfer encoding");
                    transferEncoding = rowTransferEncoding;
                }
            }
            else
            {
                transferEncoding = rowTransferEncoding;
            }

            string transferEncodingValue = this.GetHeaderValue(headers, transferEncoding);
            // A value of "chunked", in any letter case, selects chunked reading; "CHUNKED"
            // contains no 'i', so culture does not affect this comparison.
            if (transferEncodingValue != null && transferEncodingValue.ToUpper().Equals("CHUNKED"))
            {
                this.httpHeaderFlag = HttpHeaderFlag.Chunked;
                return true;
            }

            //defect 70
            //Check transfer encoding without T value
            //this case happens when msgb is enable.
            transferEncodingValue = this.GetHeaderValue(headers, "-RANSFER-ENCODING");
            // This second lookup uses a key missing its first letter, so it matches a header line
            // that arrived without its leading 'T'.
            if (transferEncodingValue != null && transferEncodingValue.ToUpper().Equals("CHUNKED"))
            {
                this.httpHeaderFlag = HttpHeaderFlag.Chunked;
                return true;
            }

            return false;
        }

        /// <summary>test response header for location</summary>
        /// <param name="headers">Http response headers</param>
        /// <returns>Test result</returns>
        private bool TestResponseHeaderForLocation(string[] headers)
        {
            // Location follows the same culture logic as Transfer-Encoding, but without a fallback
            // to the ASCII key when the dotted lookup is empty.
            string rowLocation = "LOCATION";

            // defect 70
            string turkishLocation = "LOCATİON";
            string locationKey;
            // The same "tr" prefix test as in TestResponseHeaderForTransferEncoding picks the key.
            if (CultureInfo.CurrentCulture.Name.ToLower().StartsWith("tr", StringComparison.OrdinalIgnoreCase))
            {
                locationKey = turkishLocation;
            }
            else
            {
                locationKey = rowLocation;
            }

            // Any Location header, even with an empty value, sets the Location flag, and then
            // ReadHttpResponseBody returns null.
            string locationValue = this.GetHeaderValue(headers, locationKey);
            if (locationValue != null)
            {
                this.location = locationValue;
                this.httpHeaderFlag = HttpHeaderFlag.Location;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Test the response for connection close
        /// </summary>
        /// <param name="headers">Http response headers</param>
        /// <returns>Test result</returns>
        private bool TestResponseHeaderForConnectionClose(string[] headers)
        {
            // A Connection value of "close", in any case, sets CloseConnection, which also leads
            // ReadHttpResponseBody to return null.
            string connection = this.GetHeaderValue(headers, "CONNECTION");
            if (connection != null && connection.ToUpper().Equals("CLOSE"))
            {
                this.httpHeaderFlag = HttpHeaderFlag.CloseConnection;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parse the Response from Single String
        /// </summary>
        /// <param name="headers">Http headers</param>
        /// <param name="headerKeyToGet">Header Key</param>
        /// <returns>Response Data header values</returns>
        private string GetHeaderValue(string[] headers, string headerKeyToGet)
        {
            // Starts at index 1 to skip the status line and returns the value of the first
            // matching key.
            for (int i = 1; i < headers.Length; i++)
            {
                int index = headers[i].IndexOf(':');
                string key = string.Empty, value = string.Empty;
                if (index != -1)
                {
                    // Response has Header Key and Header Values
                    key = headers[i].Substring(0, index).ToUpper();
                    // The key is not trimmed, so "Content-Length : 5" would be stored as
                    // "CONTENT-LENGTH " and not match. The value is trimmed on both sides.
                    value = headers[i].Substring(index + 1).Trim();
                }
                else
                {
                    // Response has only KEY
                    key = headers[i];
                }

                // A line with no colon is compared whole and, if it matches, yields an empty value
                // rather than null. Empty lines, such as the blank terminator, never match.
                if (!string.IsNullOrEmpty(key) && key.Equals(headerKeyToGet))
                {
                    return value;
                }
            }

            // Null means the key is absent; callers treat that differently from an empty value.
            return null;
        }

        /// <summary>
        /// Reads the stream in usb for http response body
        /// </summary>
        /// <returns>Stream in bytes</returns>
        private byte[] ReadHttpResponseBody()
        {
            // Picks a reader from httpHeaderFlag: Chunked and ContentLength read a body, and every
            // other flag returns null.
            logger.Info("ReadHttpResponseBody start");

            // read input stream content based on http header flag
            if (HttpHeaderFlag.Chunked == this.httpHeaderFlag)
            {
                logger.Info("TRANSFER-ENCODING: CHUNKED");
                // A null return from the chunked reader means it failed or received no chunk data.
                return this.ReadChunkedResponseBody();
            }
            else
            {
                logger.Info("Data No CHUNKED");

                /* If data is Content-Length then: */
                if (HttpHeaderFlag.ContentLength == this.httpHeaderFlag)
                {
                    byte[] buff = null;
                    try
                    {
                        // Content-Length: 0 yields an empty array rather than null, so callers
                        // decode it as an empty string and still count the request as successful.
                        if (this.httpContentLength > 0)
                        {
                            buff = new byte[this.httpContentLength];
                            int offset = 0;
                            // The first read starts at offset 0 and reports how many bytes
                            // arrived. The inner loop then keeps reading at that offset until the
                            // buffer is full.
                            while ((offset = this.usbPipeInputStream.Read(buff, 0, this.httpContentLength)) != -1)
                            {
                                while (offset < this.httpContentLength)
                                {
                                    // For a length of 10, if the first read returns 6, this call
                                    // asks for the remaining 4 bytes starting at offset 6.
                                    offset += this.usbPipeInputStream.Read(buff, offset, this.httpContentLength - offset);
                                }

                                if (offset >= this.httpContentLength)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A zero-length array keeps the Append and the caller's decode working
                            // without a null check.
                            buff = new byte[0];
                        }
                    }
                    catch (Exception exception)
                    {
                        throw exception;
                    }

                    logger.Info("ReadHttpResponseBody end");
                    // The body text is added after the headers in rawResponse.
                    this.rawResponse.Append(Encoding.UTF8.GetString(buff));
                    return buff;
                }
            }

            logger.Info("ReadHttpResponseBody end");
            return null;
        }

        /// <summary>
        /// Reads the response in chunks in usb
        /// </summary>
        /// <returns>Stream in bytes</returns>
        private byte[] ReadChunkedResponseBody()
        {
            // Raw Bytes
            byte[] chunkReceivedValue = null;
            // Reads chunk-size lines and chunk data until a size of 0 arrives, building the body
            // by copying the previous bytes plus the new chunk into a fresh array. For chunks of 5
            // and 3 bytes, body holds 5 bytes, then 8.
            byte[] previousBody = null;
            byte[] body = null;

            // Create a byte array for response
            int responseValLength = 0;
            // The loop condition overwrites this initial -1 before it is ever used.
            int chunkSize = -1;
            int receivedLen = 0;
            logger.Info("ReadChunkedResponseBody start");
            try
            {
                // A first chunk of size 0 ends the loop at once and leaves body null, which
                // callers treat as having no body.
                while ((chunkSize = this.ReadChunkSize()) != 0)
                {
                    // Raw Chunk Response
                    chunkReceivedValue = new byte[chunkSize];

                    // Read data to chunk structure
                    receivedLen = this.usbPipeInputStream.Read(chunkReceivedValue, 0, chunkSize);

                    // Read data chunk waits until fully received the data chunk
                    while (receivedLen < chunkSize)
                    {
                        // Keeps reading until the chunk is complete. The CRLF that follows the
                        // chunk data stays in the stream for ReadChunkSize to discard.
                        receivedLen += this.usbPipeInputStream.Read(chunkReceivedValue, receivedLen, chunkSize - receivedLen);
                    }

                    // Initialize Temp Tlv buffer from the original previousBody
                    body = new byte[responseValLength + receivedLen];

                    // Copy the chunking of data
                    if (previousBody != null)
                    {
                        // responseValLength equals previousBody.Length here, so the whole earlier
                        // body is copied.
                        Array.Copy(previousBody, body, responseValLength);
                    }

                    // The new chunk is placed right after the earlier bytes.
                    Array.Copy(chunkReceivedValue, 0, body, responseValLength, receivedLen);

                    // Update buffer and Value length to the temp buffer
                    previousBody = body;
                    // From here on, the length tracks the running body size used for the next
                    // allocation.
                    responseValLength = previousBody.Length;
                    // Only the chunk data is added here; ReadChunkSize adds the size lines.
                    this.rawResponse.Append(Encoding.UTF8.GetString(chunkReceivedValue));
                }
            }
            catch (Exception exception)
            {
                logger.Error(exception.Message);
                return null;
            }

            logger.Info("ReadChunkedResponseBody end");
            return body;
        }

        /// <summary>
        /// Reads the response in chunks
        /// </summary>
        /// <returns>integer value</returns>
        private int ReadChunkSize()
        {
            // Reads one chunk-size line byte by byte up to CRLF and parses it as hexadecimal, so
            // "1a\r\n" gives 26.
            char[] chunkSizeBuffer = new char[4096];
            int chunkSizeBufferAvailableLocation = 0;
            bool isLastCharInSize = false;
            char CHAR_CARRIAGERETURN = '\r';
            char CHAR_LINEFEED = '\n';
            int byteRead = 0;

            logger.Info("ReadChunkSize start");
            while (!isLastCharInSize)
            {
                try
                {
                    // Reading a single byte at a time stops the read at the line's end, leaving
                    // the chunk data in the stream.
                    byteRead = this.usbPipeInputStream.ReadByte();
                    chunkSizeBuffer[chunkSizeBufferAvailableLocation] = (char)byteRead;
                }
                catch (Exception exception)
                {
                    string exceptionDump = "Exception caught while chunk reading : " + exception.Message;
                    logger.Error(exceptionDump);
                    throw exception;
                }

                ++chunkSizeBufferAvailableLocation;

                // One of first codeblocks added becausee of printer allocating buffer of 2 char
                // defect id : 60
                if (chunkSizeBufferAvailableLocation == chunkSizeBuffer.Length - 1)
                {
                    // The string covers the whole array, including slots not yet written, which
                    // hold '\0'.
                    string stringData = new string(chunkSizeBuffer);
                    /*
                    If the chunksBuffer is almost overFlow then,
                    Following the simple  steps to release buffer

                    Step 1: Wait for next chunk to be read
                    Step 2: Confirm that buffer has left over null char continously.
                    */
                    Task.Delay(100).Wait();
                    // Checks for any NUL character anywhere in the captured string.
                    Regex rx = new Regex(@"\0");
                    if (rx.IsMatch(stringData))
                    {
                        /*
                        If \0 is the last recoived char, we bypass the error exception
                        and to the fix step 1 and  step 2 to
                        reset the direct char buffer.
                        */
                        logger.Info("string with only '\0'.");
                        // Reading starts over in a new 12-character buffer. From then on this
                        // check fires after 11 characters.
                        chunkSizeBufferAvailableLocation = 0;
                        // Any partial line read so far is discarded along with the old buffer.
                        chunkSizeBuffer = new char[12];
                    }
                    else
                    {
                        logger.Error("ReadChunkSize(): reached limit of character buffer");
                        string dumpString = "String Read : " + stringData;
                        logger.Info(dumpString);
                        logger.Error("ReadChunkSize(): reached limit of character buffer");
                        throw new Exception("ReadChunkSize():: reached limit of character buffer");
                    }
                }

                if (chunkSizeBufferAvailableLocation >= 2)
                {
                    // A line is complete when its last two characters are CR and LF.
                    isLastCharInSize = chunkSizeBuffer[chunkSizeBufferAvailableLocation - 2].Equals(CHAR_CARRIAGERETURN) &&
                        chunkSizeBuffer[chunkSizeBufferAvailableLocation - 1].Equals(CHAR_LINEFEED);

                    //defect 60 
                    if (isLastCharInSize && chunkSizeBufferAvailableLocation == 2)
                    {
                        // A CRLF arriving as the first two characters is the line end after the
                        // previous chunk's data. It is discarded, and reading restarts in a fresh
                        // 12-character buffer.
                        isLastCharInSize = false;
                        chunkSizeBufferAvailableLocation = 0;
                        chunkSizeBuffer = new char[12];
                    }
                }
            }

            // Appends the entire array to rawResponse, including any unwritten '\0' slots after
            // the line.
            this.rawResponse.Append(chunkSizeBuffer);
            // Drops the final CRLF and trims, so "1a\r\n" with a count of 4 becomes "1a".
            string chunkingString = new string(chunkSizeBuffer, 0, chunkSizeBufferAvailableLocation - 2).Trim();

            //Defect 61
            if (chunkingString == "\00")
            {
                // The two-character string "\00" is a NUL followed by '0', which is read as the
                // last-chunk size 0.
                chunkingString = "0";
            }

            //Defect 12
            if (chunkingString.Contains("\0"))
            {
                // If any NUL remains, only the first character is removed, so "\01a" becomes "1a".
                chunkingString = chunkingString.Substring(1);
            }

            try
            {
                // Base 16 turns "1a" into 26 and "0" into 0. Any other characters throw, and the
                // exception is logged and rethrown below.
                int value = Convert.ToInt32(chunkingString, 16);
                if (value == 0)
                {
                    // The last chunk "0\r\n" is followed by one more CRLF. Those two bytes are
                    // consumed here so nothing is left in the pipe, which assumes the reply has no
                    // trailer fields.
                    int trailingCarriageReturn = 0, trailingLineFeed = 0;
                    trailingCarriageReturn = this.usbPipeInputStream.ReadByte();
                    trailingLineFeed = this.usbPipeInputStream.ReadByte();
                    this.rawResponse.Append((char)trailingCarriageReturn);
                    this.rawResponse.Append((char)trailingLineFeed);
                }

                // A value of 0 ends the loop in ReadChunkedResponseBody.
                return value;
            }
            catch (Exception exp)
            {
                string exceptionDump = string.Format("Exception caught while reading the {0} chunk value '{1}' error message : '{2}'",
                    chunkingString.GetType().Name, chunkingString, exp.Message);
                logger.Error(exceptionDump);
                throw exp;
            }
        }

        /// <summary>
        /// Read From URI
        /// </summary>
        /// <param name="uri">URL to read</param>
        /// <returns>Printer SOAP Envelope</returns>
        internal static async Task<string> ReadDataAsync(string uri)
        {
            logger.Info(string.Format("uri={0}", uri));
            string responseData = null;
            try
            {
                if (string.IsNullOrEmpty(uri))
                {
                    // This error string is returned as if it were data, so callers must look for
                    // the "ERROR:" prefix.
                    return "ERROR: Null Uri";
                }

                // A malformed uri throws here, and the outer catch returns null.
                Uri requestUri = new Uri(uri);
                // TryHttps returns true when its probe request failed. This block therefore runs
                // only after a failed probe and reapplies the same certificate rule and TLS 1.2
                // setting before the real request.
                if (TryHttps(requestUri))
                {
                    // Trust only certificates that validate
                    ServicePointManager.ServerCertificateValidationCallback =
                        (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                    // Forces TLS 1.2 for the process before the real request is made.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }

                // Each call creates its own client and does not dispose it.
                HttpClient httpClient = new HttpClient();
                HttpResponseMessage response = new HttpResponseMessage();
                try
                {
                    // The first request goes without credentials; a bearer header is added only
                    // after a 401.
                    response = await httpClient.GetAsync(requestUri);

                    // Without a token, a 401 is not retried and goes straight to the status check
                    // below.
                    if (!string.IsNullOrEmpty(HPDevice.Token))
                    {
                        if (response.StatusCode.Equals(HttpStatusCode.Unauthorized))
                        {
                            // For the retry, the client's default Authorization header is set to
                            // "Bearer <token>".
                            httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(IOHttpUtil.AUTHSCHEME_BEARER, HPDevice.Token);
                            response = await httpClient.GetAsync(requestUri);
                        }
                    }

                    // The status is recorded before EnsureSuccessStatusCode, so the shared code
                    // reflects failures as well.
                    HPDevice.NetResponseCode = response.StatusCode;
                    HttpRequestResponse.SetSystemNetHttpStatusCode(response.StatusCode);
                    // Any non-2xx status throws here, and the catch turns it into an error string.
                    response.EnsureSuccessStatusCode();
                    responseData = await response.Content.ReadAsStringAsync();
                }
                catch (Exception exception)
                {
                    // Produces "ERROR:[<HResult in hex>][<message>]", preferring the inner
                    // exception's message when there is one.
                    responseData = "ERROR:[" + exception.HResult.ToString("X") + "][" + (exception.InnerException ?? exception).Message + "]";
                    logger.Error(exception.Message);
                }

                logger.Info(string.Format("DataLength = [{0}]", responseData?.Length));
                // On success this is the response body text.
                return responseData;
            }
            catch (Exception exception)
            {
                logger.Error(exception.Message);
            }

            // This is reached only when the outer try threw, for example on a malformed URI, and
            // returns null.
            return responseData;
        }

        /// <summary>Checks if TLS/SSL is enable.</summary>
        /// <param name="requestUri">Uniform resource identifier</param>
        /// <returns>bool</returns>
        internal static bool TryHttps(Uri requestUri)
        {
            // Blocks on TryHttpsAsync from the thread pool. It returns true when the probe failed,
            // and false when the probe succeeded or this wrapper itself threw.
            bool error = false;
            try
            {
                logger.Info(string.Format("uri={0}", requestUri));
                // Running on the thread pool keeps the await inside from needing to resume on the
                // caller's context.
                var tryHttpsTask = Task.Run(async () =>
                {
                    return await TryHttpsAsync(requestUri);
                });
                tryHttpsTask.Wait();
                // The probe's result is passed through unchanged: true means the request failed.
                error = tryHttpsTask.Result;
                logger.Info(string.Format("result={0}", error));
                return error;
            }
            catch (Exception exception)
            {
                logger.Error(exception.Message);
            }

            return error;
        }

        /// <summary>Checks if TLS/SSL is enable.</summary>
        /// <param name="requestUri">Uniform resource identifier</param>
        /// <returns>bool</returns>
        internal static async Task<bool> TryHttpsAsync(Uri requestUri)
        {
            // Replaces, rather than adds to, the process-wide certificate callback and forces TLS
            // 1.2, then sends one GET to the URI. Any exception, including a non-2xx status,
            // counts as failure.
            bool requestFailed = false;
            // Each call creates its own client for the probe and does not dispose it.
            HttpClient httpClient = new HttpClient();

            // Trust only certificates that validate
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            // This setting applies to the whole process and stays in effect after the probe.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            HttpResponseMessage response = new HttpResponseMessage();
            try
            {
                // The probe sends no Authorization header, so a device that requires a token
                // reports failure here.
                response = await httpClient.GetAsync(requestUri);
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exception)
            {
                logger.Error("Detailed Message=" + exception.InnerException?.Message + ",Brief Message=" + exception.InnerException?.InnerException?.Message + "\n");
                logger.Error(exception.Message);
                // Failure is signalled only by the return value; the exception itself is logged
                // here and goes no further.
                requestFailed = true;
            }

            // Returns true when the probe failed, false when it got a 2xx response.
            return requestFailed;
        }

        /// <summary>
        /// Http response code
        /// </summary>
        internal enum HttpHeaderFlag
        {
            /// <summary>
            /// Only ContentLength and Chunked make ReadHttpResponseBody read a body; Unknown,
            /// Location and CloseConnection make it return null.
            /// </summary>
            Unknown = 0,
            ContentLength = 1,
            Chunked = 2,
            Location = 3,
            CloseConnection = 4
        }

        /// <summary>
        /// Get complete payload in string format
        /// </summary>
        /// <param name="ip">printers Ip Address</param>
        /// <param name="service">Third party service name</param>
        /// <param name="uIOResponse">Http Response code</param>
        /// <returns>Payload received from URI</returns>
        public string GetCompletePayload(string ip, string service, out UIOResponse uIOResponse)
        {
            // Clears the shared static status before the call, because the network read overwrites
            // it. Afterwards it copies the values into the out parameter.
            uIOResponse = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Reset so that values from an earlier request cannot leak into this response.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            try
            {
                // ReadCdmServiceData stores the service path, not the full https URI, in
                // HttpRequestResponse.Uri.
                string result = this.ReadCdmServiceData(ip, service);
                uIOResponse.Uri = HttpRequestResponse.Uri;
                uIOResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                // The status enum is converted to its description text before being copied out.
                uIOResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return result;
            }
            catch (Exception exception)
            {
                logger.Error(exception.Message);
                throw exception;
            }
        }

        /// <summary>
        /// Get complete payload in string format
        /// </summary>
        /// <param name="pid">Product id for the USB connection</param>
        /// <param name="service">Third party service name</param>
        /// <param name="uIOResponse">Http Response code</param>
        /// <returns>Payload received from URI</returns>
        public string UsbGetCompletePayload(string pid, string service, out UIOResponse uIOResponse)
        {
            // USB counterpart of GetCompletePayload, with the same reset-then-copy of the shared
            // static status.
            uIOResponse = new UIOResponse
            {
                ResponseCode = null,
                Uri = null,
                ResponseStatus = null
            };
            // Cleared so the UIOResponse reflects only this USB request.
            HttpRequestResponse.Uri = null;
            HttpRequestResponse.ResponseCode = null;
            HttpRequestResponse.Status = HttpRequestResponse.ResponseStatus.None;
            try
            {
                // .Result blocks the caller through the whole GET, including its two-second wait.
                // Failures inside UsbHttpGetAsync are logged there and show up here as an empty
                // string.
                string result = this.UsbHttpGetAsync(pid, service).Result;
                uIOResponse.Uri = HttpRequestResponse.Uri;
                uIOResponse.ResponseCode = HttpRequestResponse.ResponseCode;
                uIOResponse.ResponseStatus = HttpRequestResponse.Status.GetDescription();
                return result;
            }
            catch (Exception exception)
            {
                logger.Error(exception.Message);
                throw exception;
            }
        }
    }
}
