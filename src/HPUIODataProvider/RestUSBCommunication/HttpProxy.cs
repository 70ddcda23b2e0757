using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Threading;

namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Sends an HTTP request over a stream and reads the HTTP response.
    /// </summary>
    public class HttpProxy : IHttpProxy, IDisposable
    {
        #region Members  

        /// <summary>
        /// Generic stream
        /// </summary>			
        protected Stream _streams = null;

        /// <summary>
        /// Stores the request message
        /// </summary>
        protected string _theRequest;

        /// <summary>
        /// Indicates whether the HTTP protocol version of the request is 1.0
        /// </summary>
        protected bool _bHttp1_0;

        /// <summary>
        /// Set when the last response had Connection: close; DoRequest then returns SuccessClose.
        /// </summary>
        protected bool _connectionClosed;

        /// <summary>
        /// Stores the requested method
        /// </summary>
        protected string _requestMethod;

        /// <summary>
        /// Stores the requested URL
        /// </summary>
        protected string _requestURL;

        /// <summary>
        /// Represents the character encoding
        /// </summary>
        protected Encoding _charEncoding;

        /// <summary>
        /// Stores the exception message received while reading HTTP response
        /// </summary>
        protected string _readExceptionMsg;

        /// <summary>
        /// Stores the exception message received while writing HTTP request
        /// </summary>
        protected string _writeExceptionMsg;

        /// <summary>
        /// Stores the HTTP request
        /// </summary>
        protected string _request;

        /// <summary>
        /// Stores the HTTP response
        /// </summary>
        protected HttpResponse _response;

        /// <summary>
        /// Stores the data received from HTTP response
        /// </summary>
        protected byte[] _responseData;

        /// <summary>
        /// Stores the binary values received from the HTTP response
        /// </summary>
        protected StringBuilder _rawResponse;

        /// <summary>
        /// Bit flags combined in _actionResult. A response can set several, e.g. content length and
        /// close give 2 | 4 = 6.
        /// </summary>
        private const short ACTION_CHUNKED = 1;

        private const short ACTION_CONTENT_LENGTH = 2;

        private const short ACTION_CLOSE_CONNECTION = 4;

        private const short ACTION_LOCATION = 8;

        /// <summary>
        /// int to hold the flags
        /// if <value>1</value>, chunked transfer has to be done
        /// if <value>2</value>, contenct-length based transfer has to be done
        /// if <value>4</value>, target has to be closed
        /// if <value>8</value>, URL location has to be fetched
        /// </summary>
        protected int _actionResult;

        /// <summary>
        /// Stores the value of the content length
        /// </summary>
        protected int _contentLengthValue;

        /// <summary>
        /// Stores the target URL
        /// </summary>
        protected string _location;

        /// <summary>
        /// The proxy version
        /// </summary>
        private const string _proxyVersion = "hp Proxy/3.0";

        /// <summary>
        /// Delegate use in Callback Method for Writting data
        /// </summary>
        public event EventHandler<ConnectionEventArgs> DataWrite;

        /// <summary>
        /// Delegate use in Callback Method for Reaing data
        /// </summary>
        public event EventHandler<ConnectionEventArgs> DataRead;

        #endregion
                
        #region Constructor       

        public HttpProxy()
        {
            // InitProxy sets UTF-8 again on every request.
            _charEncoding = Encoding.UTF8;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the proxy version
        /// </summary>
        public static string ProxyVersion
        {
            get { return _proxyVersion; }
        }

        #endregion

        #region Public Methods

        #region DoRequest

        /// <summary>
        /// Send the HTTP request and receive the response  
        /// </summary>	
        /// <param name="request">Requested message</param>  
        /// <returns>Result of handling method</returns>
        public HttpProxyReturnValue DoRequest(Stream connection, string request)
        {
            // Only a Connection: close header turns Success into SuccessClose, and only
            // WriteException or ReadException turn it into failures. Any other exception leaves
            // DoRequest, and the event handlers in finally then get null args.
            HttpProxyReturnValue returnValue = HttpProxyReturnValue.Success;

            // Per-request state is reset so a reused proxy does not return the previous response,
            // location or error text.
            _connectionClosed = false;
            _readExceptionMsg = null;
            _writeExceptionMsg = null;
            _theRequest = null;
            _requestURL = null;
            _response = null;
            _responseData = null;
            _location = null;
            _request = request;
            _rawResponse = new StringBuilder();

            ConnectionEventArgs args = null;            

            try
            {                
                _responseData = HandleHttpRequest(connection, request);

                args = new ConnectionEventArgs(true);

                if (_connectionClosed)
                {
                    returnValue = HttpProxyReturnValue.SuccessClose;
                }
            }
            catch (WriteException ex)
            {
                Console.WriteLine("Failed in HTTPPROXY WriteException");
                args = new ConnectionEventArgs(false);

                _writeExceptionMsg = string.Format(CultureInfo.InvariantCulture,
                                                  "Write exception occurred: {0}\r\n{1}",
                                                  ex.ExceptionInside.Message,
                                                  ex.ExceptionInside.StackTrace);
                returnValue = HttpProxyReturnValue.WriteException;
            }
            catch (ReadException ex)
            {
                Console.WriteLine("Failed in HTTPPROXY ReadException");
                args = new ConnectionEventArgs(false);
                // ExceptionInside is null when a ReadException was built from a message only, such
                // as the header buffer limit, so ex itself is used instead.
                _readExceptionMsg = string.Format(CultureInfo.InvariantCulture,
                                                  "Read exception occurred: {0}\r\n{1}",
                                                  (ex.ExceptionInside ?? ex).Message,
                                                  (ex.ExceptionInside ?? ex).StackTrace);
                returnValue = HttpProxyReturnValue.ReadException;

                // Any partial data carried by the exception is kept in place of the body.
                _responseData = ex.DataRead;
            }
            finally
            {
                // inform registered client about success/failure 
                if (DataWrite != null)
                    DataWrite(this, args);

                // inform registered client about success/failure 
                if (DataRead != null)
                    DataRead(this, args);
            }

            return returnValue;
        }


        /// <summary>
        /// Returns the HTTP request
        /// </summary>
        public string Request
        {
            get
            {
                return _request;
            }
        }

        /// <summary>
        /// Returns the HTTP response
        /// </summary>
        public HttpResponse Response
        {
            get
            {
                return _response;
            }
        }

        /// <summary>
        /// Returns the received data of HTTP response
        /// </summary>
        public byte[] ResponseData
        {
            get
            {
                return _responseData;
            }
        }

        /// <summary>
        /// Return the binary data from http response
        /// </summary>
        public string RawResponse
        {
            get
            {
                // Valid only after DoRequest; before the first call _rawResponse is null.
                return _rawResponse.ToString();
            }
        }

        /// <summary>
        /// Returns the exception message while reading the HTTP response
        /// </summary>
        public string ReadExceptionMsg
        {
            get
            {
                return _readExceptionMsg;
            }
        }

        /// <summary>
        /// Returns the exception message while writing the HTTP request
        /// </summary>
        public string WriteExceptionMsg
        {
            get
            {
                return _writeExceptionMsg;
            }
        }

        #endregion

        #endregion

        #region Private Methods

        #region MainMethodHandler

        /// <summary>
        /// Handles the HTTP request
        /// </summary>
        /// <param name="connection">Connection with client</param>        
        /// <param name="request">Requested message</param>
        /// <returns>Response data from target server</returns>
        protected byte[] HandleHttpRequest(Stream connection, string request)
        {
            // Manage the proxy server
            InitProxy(connection, request);

            // Send HTTP request to target server
            SendHttpRequest(request);

            // Receive the HTTP response
            return ReceiveHttpResponse();
        }

        #endregion

        #region InitProxy

        /// <summary>
        /// Manage the proxy server
        /// </summary>
        /// <param name="connection">Stream of connection with client</param>        
        /// <param name="request">Requested data</param>
        protected void InitProxy(Stream connection, string request)
        {
            // -1 marks the content length as not given; the flags start empty for each response.
            _actionResult = 0;
            _contentLengthValue = -1;

            // Init the stream for connection
            if (connection is FileStream || connection == null || connection is UsbRawStream)
            {
                // FileStream, UsbRawStream and null are used as given. A null stream then fails at
                // the first write or read, as WriteException or ReadException.
                this._streams = connection;

                if (connection is UsbRawStream)
                {
                    var stream = connection as UsbRawStream;
                    stream.EmptyDeviceRespone();
                }
            }
            else
            {
                // Buffering serves the byte-by-byte ReadByte loops used for headers and chunk
                // sizes.
                this._streams = new BufferedStream(connection);
            }

            // Parse and set the request to proxy
            PickApartRequest(request);

            // Initilize the character encoding
            SetCharacterEncoding(Encoding.UTF8);
        }

        /// <summary>
        /// Parse the requested data and set to the proxy properties
        /// </summary>
        /// <param name="request">Requested message</param>
        protected void PickApartRequest(string request)
        {
            // For an empty or null request, the method and the HTTP 1.0 flag keep the values from
            // the previous request.
            if (string.IsNullOrEmpty(request))
                return;

            // Pick apart the request string, and set each value in controller
            string requestLine = request.Substring(0, request.IndexOf("\r\n", StringComparison.OrdinalIgnoreCase));
            // The first line must hold method, URL and version separated by single spaces, e.g.
            // "GET /path HTTP/1.1". Fewer than three parts throws IndexOutOfRangeException, and a
            // request without CRLF makes Substring throw.
            string[] requestLineParts = requestLine.Split(' ');
            SetRequestMethod(requestLineParts[0]);
            SetRequestURL(requestLineParts[1]);

            string protocolVersion = requestLineParts[2];
            // The compare is ordinal and case-sensitive, so only the exact text "Http/1.0" sets
            // the flag.
            SetHttp1_0(protocolVersion.Equals("Http/1.0"));

            //Set request            
            SetRequest(request);
        }



        /// <summary>
        /// Sets the request method 
        /// </summary>
        /// <param name="method">Request method</param>
        protected void SetRequestMethod(string method)
        {
            this._requestMethod = method;
        }

        /// <summary>
        /// Returns the specified request method
        /// </summary>
        /// <returns>Request method</returns>
        protected string GetRequestMethod()
        {
            return this._requestMethod;
        }

        /// <summary>
        /// Sets the request url
        /// </summary>
        /// <param name="URL">Request url</param>
        protected void SetRequestURL(string URL)
        {
            this._requestURL = URL;
        }

        /// <summary>
        /// Sets the http version
        /// </summary>
        /// <param name="isVersion1_0">Specifies whether the http version is 1.0</param>
        protected void SetHttp1_0(bool isVersion1_0)
        {
            this._bHttp1_0 = isVersion1_0;
        }

        /// <summary>
        /// Sets the request message
        /// </summary>
        /// <param name="request">Request message</param>
        protected void SetRequest(string request)
        {
            this._theRequest = request;
        }

        /// <summary>
        /// Sets the character encoding
        /// </summary>
        /// <param name="charEncoding">Specifies the character encoding</param>
        protected void SetCharacterEncoding(Encoding charEncoding)
        {
            // Replaces only an encoding already set; a null current encoding stays null.
            if (this._charEncoding != null)
                this._charEncoding = charEncoding;
        }

        #endregion

        #region HttpCommands

        #region SendHttpRequest

        /// <summary>
        /// Sends the HTTP request
        /// </summary>
        /// <param name="request">Requested message</param>     
        /// <exception cref="WriteException">If any error when trying to write the response</exception>
        protected void SendHttpRequest(String request)
        {
            // FileStream connections are only read from; no request is written to them.
            if (!(this._streams is FileStream))
            {
                // Always sent as UTF-8, whatever _charEncoding holds.
                byte[] bytes = Encoding.UTF8.GetBytes(request);
                int bytesLength = bytes.Length;
                // DataWrite handlers get this result here and again from DoRequest, so they run
                // twice per request.
                ConnectionEventArgs args = null;

                try
                {
                    // Send the request to server
                    this._streams.Write(bytes, 0, bytesLength);
                    args = new ConnectionEventArgs(true);
                }
                catch (Exception e)
                {
                    args = new ConnectionEventArgs(false);
                    // Wrapped so that DoRequest can tell a write failure from a read failure.
                    throw new WriteException(e);
                }
                finally
                {
                    // inform anyone about the failure or success
                    if (DataWrite != null) DataWrite(this, args);

                }
            }
        }

        #endregion

        #region ReceiveHttpResponse

        /// <summary>
        /// Receives the HTTP response 
        /// </summary>
        /// <returns>Response data</returns>
        protected byte[] ReceiveHttpResponse()
        {
            //Read the http Headers.
            string[] headers = ReadHttpResponseHeaders();

            // The flags must be set before the body is read, because they choose chunked or
            // content-length reading.
            AnalyzeHttpResponseHeaders(headers);

            byte[] bytes;
            //For head method, we don't need to read the body.
            if (GetRequestMethod().Equals("HEAD"))
            {
                // HEAD responses have no body; this fixed text becomes the response data and no
                // more bytes are read.
                bytes = Encoding.UTF8.GetBytes("HEAD request, no content");
            }
            else
            {
                //Read the response body sent from server.
                bytes = ReadHttpResponseBody();
            }

            // Set only after the whole body was read; after a read failure _response stays null.
            _response = new HttpResponse(headers, bytes);

            return bytes;
        }

        private string[] ReadHttpResponseHeaders()
        {
            // Headers are capped at 39999 characters; reaching index 39999 throws before the
            // character is stored.
            int iBufLen = 40000;
            char[] buf = new char[iBufLen];
            int i = 0;
            bool bDone = false;
            char cr = (char)Convert.ToInt32("13");
            char nl = (char)Convert.ToInt32("10");
            string strData;

            while (!bDone)
            {
                int b;
                try
                {
                    b = _streams.ReadByte();
                }
                catch (Exception ex)
                {
                    throw new ReadException(ex);
                }

                if (i == (iBufLen - 1))
                {
                    throw (new ReadException("HttpProxy.ReadHttpResponseHeaders(): reached limit of header character buffer"));
                }

                buf[i] = (char)b;
                i++;

                // Ends at "\r\n\r\n" or "\r\n\n"; a lone "\n\n" does not end the headers.
                if (i >= 4)
                {
                    bDone = buf[i - 4].Equals(cr) && buf[i - 3].Equals(nl)
                        && buf[i - 2].Equals(cr) && buf[i - 1].Equals(nl);

                    if (!bDone)
                    {
                        bDone = buf[i - 3].Equals(cr) && buf[i - 2].Equals(nl) && buf[i - 1].Equals(nl);
                    }

                }//for the '\n\n' case                
            }//end while

            strData = new String(buf, 0, i);

            // The raw text keeps CR and NUL characters; only the parsed copy has them removed.
            _rawResponse.Append(strData);

            strData = strData.Replace("\r", string.Empty);
            strData = strData.Replace("\0", string.Empty);

            // With CR removed, this splits on LF on both Windows and Unix. Example: "HTTP/1.1 200
            // OK\r\nContent-Length: 5\r\n\r\n" gives "HTTP/1.1 200 OK", "Content-Length: 5", "",
            // "".
            return strData.Split(Environment.NewLine.ToCharArray());
        }

        /// <summary>
        /// Handle the response headers.
        /// </summary>
        /// <param name="headers">All headers from the response</param>
        private void AnalyzeHttpResponseHeaders(string[] headers)
        {
            // Each test only adds flags. InitProxy cleared _actionResult, so flags from the
            // previous response do not carry over.
            TestResponseHeaderForContentLength(headers);
            TestResponseHeaderForTransferEncoding(headers);
            TestResponseHeaderForLocation(headers);
            _connectionClosed = TestResponseHeaderForConnectionClose(headers);
        }

        /// <summary>
        /// Determine if the response is returned with a content length
        /// </summary>
        /// <param name="headers">all headers from the response</param>		
        private bool TestResponseHeaderForContentLength(string[] headers)
        {
            string value = GetHeaderValue(headers, "CONTENT-LENGTH");
            if (value != null)
            {
                // A non-numeric value makes Int32.Parse throw FormatException. It is not wrapped
                // in ReadException, so it leaves DoRequest.
                _contentLengthValue = Int32.Parse(value, CultureInfo.InvariantCulture);
                SetHeaderFlags(ACTION_CONTENT_LENGTH);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determine if the response is returned with an attribute "Transfer-Encoding"
        /// </summary>
        /// <param name="headers">all headers from the response</param>		
        private bool TestResponseHeaderForTransferEncoding(string[] headers)
        {
            string headerName = "TRANSFER-ENCODING";
            // Keys are uppercased with the invariant culture, so the dotted key matches only a
            // header that already holds that character; the plain name is the fallback.
            string turkishHeaderName = "TRANSFER-ENCODİNG"; // "I" with a point
            string headerKey;
            if (CultureInfo.CurrentCulture.Name.ToLower(CultureInfo.InvariantCulture)
                .StartsWith("tr", StringComparison.OrdinalIgnoreCase))
            {
                headerKey = turkishHeaderName;
                if (string.IsNullOrEmpty(GetHeaderValue(headers, headerKey)))
                {
                    headerKey = headerName;
                }
            }
            else
            {
                headerKey = headerName;
            }
            //First Process header has an unique formatting.
            string value = GetHeaderValue(headers, headerKey);
            if (value != null && value.ToUpper(CultureInfo.InvariantCulture).Equals("CHUNKED"))
            {
                SetHeaderFlags(ACTION_CHUNKED);
                return true;
            }

            //The others have this formating.
            value = GetHeaderValue(headers, "-RANSFER-ENCODING");
            if (value != null && value.ToUpper(CultureInfo.InvariantCulture).Equals("CHUNKED"))
            {
                SetHeaderFlags(ACTION_CHUNKED);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determine if the response is returned with an attribute "Location"
        /// </summary>
        /// <param name="headers">all headers from the response</param>		
        private bool TestResponseHeaderForLocation(string[] headers)
        {
            string headerName = "LOCATION";
            // Under a culture whose name starts with "tr", only the dotted key is tried here, with
            // no fallback to LOCATION.
            string turkishHeaderName = "LOCATİON"; // "I" with a point
            string headerKey;
            if (CultureInfo.CurrentCulture.Name.ToLower(CultureInfo.InvariantCulture)
                .StartsWith("tr", StringComparison.OrdinalIgnoreCase))
            {
                headerKey = turkishHeaderName;
            }
            else
            {
                headerKey = headerName;
            }

            //First Process header has an unique formatting.
            string value = GetHeaderValue(headers, headerKey);
            if (value != null)
            {
                this._location = value;
                // Only stored and flagged; this class does not follow the location.
                SetHeaderFlags(ACTION_LOCATION);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determine if the response is returned with a Close option for connection
        /// </summary>
        /// <param name="headers">all headers from the response</param>		
        private bool TestResponseHeaderForConnectionClose(string[] headers)
        {
            string value = GetHeaderValue(headers, "CONNECTION");
            // Only the single value "close", in any case, counts; a list such as "keep-alive,
            // close" does not.
            if (value != null && value.ToUpper(CultureInfo.InvariantCulture).Equals("CLOSE"))
            {
                SetHeaderFlags(ACTION_CLOSE_CONNECTION);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Helper function to search in http request or response's header the given key
        /// </summary>
        /// <param name="headers">the various headers of request or response message</param>
        /// <param name="headerKeyToGet">the key value to search in the headers array</param>
        /// <returns>The header value, or null if the key is not found</returns>
        static string GetHeaderValue(string[] headers, string headerKeyToGet)
        {
            // Index 0 is the status line and is skipped. Keys are uppercased, so callers must pass
            // uppercase names. The first match wins. A line without a colon becomes a key with an
            // empty value, and blank lines never match.
            for (int i = 1; i < headers.Length; i++)
            {
                int iIndexOfColon = headers[i].IndexOf(':');
                string key = string.Empty;
                string value = string.Empty;
                if (iIndexOfColon != -1)
                {
                    key = headers[i].Substring(0, iIndexOfColon).ToUpper(CultureInfo.InvariantCulture);
                    value = headers[i].Substring(iIndexOfColon + 1).Trim();
                }
                else
                {
                    key = headers[i];
                }
                if (!string.IsNullOrEmpty(key) && key.Equals(headerKeyToGet))
                    return value;
            }
            //If No Key Found
            return null;
        }


        /// <summary>
        /// Sets the header flags
        /// </summary>
        /// <param name="flag">Flag to set</param>
        private void SetHeaderFlags(int flag)
        {
            _actionResult |= flag;

        }

        #endregion

        #region ReadHttpResponseBody

        protected byte[] ReadHttpResponseBody()
        {
            // Chunked wins when both the chunked and the content-length flags are set. With
            // neither flag the body is null.
            if (IsActionChunked())
            {
                return ReadChunkedResponseBody(true);
            }
            if (IsActionContentLength())
            {
                byte[] body = null;
                try
                {

                    // A content length of zero or less gives an empty body, and nothing is read.
                    if (_contentLengthValue > 0)
                    {
                        body = new byte[_contentLengthValue];
                        int length = 0;

                        // One Read may return fewer bytes than asked; the loop gathers the rest
                        // and treats 0 as a premature end. Example: length 100, first read 60,
                        // then 40.
                        if ((length = _streams.Read(body, 0, _contentLengthValue)) != -1)
                        {
                            while (length < _contentLengthValue)
                            {
                                int read = _streams.Read(body, length, (_contentLengthValue - length));
                                if (read == 0)
                                    throw new EndOfStreamException();
                                length += read;
                            }
                        }
                    }
                    else
                    {
                        body = new byte[0];
                    }
                }
                catch (Exception e)
                {
                    throw new ReadException(e);
                }

                // Appended as UTF-8 text whatever charset the response declares.
                _rawResponse.Append(Encoding.UTF8.GetString(body));
                return body;
            }
            return null;
        }

        /// <summary>
        /// This method will handle and read 
        ///the received chunked response body and append it to the output stream.
        /// </summary>
        /// <returns>Returns the read bytes.</returns>
        private byte[] ReadChunkedResponseBody(bool bConversion)
        {
            byte[] currentChunk = null;
            byte[] prevChunk = null;
            byte[] resultChunk = null;
            int resultChunkSize = 0;
            int chunkSize = -1;
            int length = 0;

            try
            {
                // Read chunk size
                while ((chunkSize = ReadChunkSize()) != 0)
                {
                    // Read chunk Data
                    currentChunk = new byte[chunkSize];
                    length = _streams.Read(currentChunk, 0, chunkSize);

                    // Read the complete chunk
                    while (length < chunkSize)
                    {
                        int read = _streams.Read(currentChunk, length, (chunkSize - length));
                        if (read == 0)
                            throw new EndOfStreamException();
                        length += read;
                    }

                    // Example: after chunks of 10 and 5 bytes the result is a new 15-byte array
                    // holding both in order.
                    resultChunk = new Byte[resultChunkSize + length];
                    if (prevChunk != null)
                    {
                        Array.Copy(prevChunk, resultChunk, resultChunkSize);
                    }
                    Array.Copy(currentChunk, 0, resultChunk, resultChunkSize, length);
                    prevChunk = resultChunk;
                    resultChunkSize = prevChunk.Length;

                    // RawResponse receives each chunk as UTF-8 text, after its size line.
                    _rawResponse.Append(Encoding.UTF8.GetString(currentChunk));
                }                          
            }
            catch (Exception e)
            {
                // The bytes of completed chunks go with the exception; the chunk being read is not
                // included.
                throw new ReadException(e, prevChunk);
            }
            // A body holding only the final zero-size chunk returns null, not an empty array.
            return resultChunk;
        }



        /// <summary>
        /// Helper function to Read the Chunk Size
        /// </summary>
        /// <returns>Returns the chunk size</returns>
        private int ReadChunkSize()
        {
            char[] chunkHeader = new char[1000];
            int iIndex = 0;
            bool bDone = false;
            char cr = (char)Convert.ToInt32("13");
            char nl = (char)Convert.ToInt32("10");
            String strBuff;

            while (!bDone)
            {
                int b;
                try
                {
                    b = _streams.ReadByte();
                    if (b == -1)
                        throw new EndOfStreamException();
                    chunkHeader[iIndex] = (char)b;
                }
                catch (Exception e)
                {
                    throw new ReadException(e);
                }
                iIndex++;
                strBuff = new string(chunkHeader);

                if (iIndex == (chunkHeader.Length - 1))
                {
                    Thread.Sleep(100);
                    if (System.Text.RegularExpressions.Regex.IsMatch(strBuff, @"\0"))
                    {
                        iIndex = 0;
                        chunkHeader = new char[12];
                    }
                    else
                    {
                        throw (new ReadException("HttpProxy.ReadChunkSize():: reached limit of character buffer"));
                    }
                }

                if (iIndex >= 2)
                {
                    bDone = chunkHeader[iIndex - 2].Equals(cr) && chunkHeader[iIndex - 1].Equals(nl);

                    // A bare CRLF is the line ending after the previous chunk's data, which the
                    // body reader leaves unread. It is skipped, and a 12-character buffer is used
                    // for the next line. Example: "5\r\nhello\r\n0\r\n\r\n" reads "5", then skips
                    // "\r\n" before reading "0".
                    if (bDone && iIndex == 2)
                    {
                        bDone = false;
                        iIndex = 0;
                        chunkHeader = new char[12];
                    }
                }
            }
            // Appends the whole buffer, unused NUL slots included, so RawResponse holds NUL
            // characters after each size line.
            _rawResponse.Append(chunkHeader);
            // decode the chunk header, it is an hexadecimal value 
            string chunkSizeHex = new string(chunkHeader, 0, (iIndex - 2)).Trim();
            // In C# "\00" is a NUL followed by '0', not an octal escape.
            if (chunkSizeHex == "\00")
            {
                chunkSizeHex = "0";
            }
            if (chunkSizeHex.Contains("\0"))
            {
                chunkSizeHex = chunkSizeHex.Substring(1);
            }
            try
            {
                // After cleanup only hex digits may remain; a chunk extension such as "5;name=x"
                // makes ToInt32 throw, raised as ReadException.
                chunkSizeHex = chunkSizeHex.Replace(" ", string.Empty);
                chunkSizeHex = chunkSizeHex.Replace("\0", string.Empty);
                chunkSizeHex = chunkSizeHex.Replace("NULL", string.Empty);
                // Example: "1A" gives 26. Base-16 parsing reads eight digits as two's complement,
                // so "FFFFFFFF" gives -1, and allocating the chunk array then fails as
                // ReadException.
                int chunkSize = System.Convert.ToInt32(chunkSizeHex, 16);

                // Only two bytes are read after the zero size, so the response must carry no
                // trailer fields after the last chunk.
                if (chunkSize == 0)
                {
                    int trailingCarriageReturn;
                    int trailingLineFeed = 0;
                    trailingCarriageReturn = _streams.ReadByte();
                    trailingLineFeed = _streams.ReadByte();
                    
                    _rawResponse.Append((char)trailingCarriageReturn);
                    _rawResponse.Append((char)trailingLineFeed);
                }

                return chunkSize;//Convert token to Int32 
            }
            catch (Exception e)
            {
                throw new ReadException(e);
            }
        }

        #endregion    

        /// <summary>
        /// Help function to test whether action should be from the content
        /// length attribute
        /// </summary>
        /// <returns>True if the content length flag is set</returns>
        protected bool IsActionContentLength()
        {
            return (_actionResult & ACTION_CONTENT_LENGTH) == ACTION_CONTENT_LENGTH;
        }

        /// <summary>
        /// Help function to test whether action should be from the chunked
        /// response
        /// </summary>
        /// <returns>True if the chunked flag is set</returns>
        protected bool IsActionChunked()
        {
            return (_actionResult & ACTION_CHUNKED) == ACTION_CHUNKED;
        }

        #endregion

        #endregion

        #region IDisposable Methods

        /// <summary>
        /// Dispose pattern implementation
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_streams != null)
                {
                    // This also disposes the connection passed to DoRequest when it was used
                    // without wrapping.
                    _streams.Dispose();
                }

            }
        }

        /// <summary>
        /// Dispose pattern implementation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
