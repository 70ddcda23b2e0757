using System;
using System.IO;

namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Implementation of HttpLib for hp components who need connection via USB
    /// </summary>
    internal class HttpCompUSBCommunication : IHttpCommunication
    {
        /// <summary>
        /// Holds a reference to the HttpProxy
        /// </summary>
        private IHttpProxy m_httpProxy;

        /// <summary>
        /// Default constructor
        /// </summary>
        public HttpCompUSBCommunication()
        {
        }

        /// <summary>
        /// Opens the connection with defined device
        /// </summary>
        /// <param name="ioStream">The opened device stream, or null</param>
        /// <param name="connectionTimeout">Connection timeout</param>
        /// <returns>Response with code 200 on success, otherwise 904</returns>
        public HttpResponse OpenConnection(out Stream ioStream, int connectionTimeout)
        {
            // Assigned before the try so that it is null on every failure path.
            ioStream = null;
            try
            {
                var connManager = new RawUsbConnectionManager();

                // A null stream means no device was opened and is reported as 904 rather than
                // thrown.
                ioStream = connManager.OpenConnection();

                HttpResponse response = null;
                if (ioStream != null)
                {
                    response = new HttpResponse("200");
                }
                else
                {
                    response = new HttpResponse("904");
                }

                return response;
            }
            catch (Exception)
            {
                // Any exception while opening becomes 904, so callers only ever see a response
                // code.
                return new HttpResponse("904");
            }
        }

        /// <summary>
        /// Handles the HTTP request
        /// </summary>
        /// <param name="request">The HTTP request</param>
        /// <returns>Returns the HTTP response</returns>
        private HttpResponse HandleHttpRequest(HttpRequest request)
        {
            Stream ioStream;
            var iConnectionTimeout = request.ConnectionTimeout;
            var httpResponse = this.OpenConnection(out ioStream, iConnectionTimeout);

            // Both checks are needed: the using block below disposes the stream only when one was
            // opened.
            if (httpResponse.ResponseCode.Equals("200") && ioStream != null)
            {
                // The stream is closed after each request, so every request opens a new
                // connection.
                using (ioStream)
                {
                    // Initialize Proxy Class
                    this.m_httpProxy = new HttpProxy();

                    // Do the Http Request and get the returned value
                    var retVal = this.m_httpProxy.DoRequest(ioStream, request.Request);

                    // SuccessClose also counts as success; the stream is closed here in either
                    // case.
                    if (retVal == HttpProxyReturnValue.Success ||
                        retVal == HttpProxyReturnValue.SuccessClose)
                    {
                        // get the response from the proxy
                        httpResponse = this.m_httpProxy.Response;
                    }// end if
                    else
                    {
                        // Proxy write or read failures become 904, the code HPCommunicationDevice
                        // retries once.
                        httpResponse = new HttpResponse("904");
                    }
                }
            }
            return httpResponse;
        }

        public override HttpResponse HttpGetRequest(HttpRequest request, Boolean secure)
        {
            // secure is ignored by this class; requests always go over the USB stream.
            return this.HandleHttpRequest(request);
        }
    }
}
