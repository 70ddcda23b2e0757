using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// This class represents a httpResponse.
    /// </summary>
    public class HttpResponse
    {

        /// <summary>
        /// A Table Collection of headers
        /// </summary>
        protected Hashtable _headers;

        /// <summary>
        /// Constructor for <c>HttpResponse</c>
        /// </summary>
        /// <param name="responseCode">The response code</param>
        public HttpResponse(string responseCode)
        {
            // Headers start empty here, so ResponseVersion and ResponseCodeMessage stay null for a
            // response built from a code alone.
            this._headers = new Hashtable();
            this.ResponseCode = responseCode;
        }

        /// <summary>
        /// Constructor for <c>HttpResponse</c>
        /// </summary>
        /// <param name="headers">Http response headers</param>        
        public HttpResponse(string[] headers)
        {
            this._headers = new Hashtable();
            AddHeaders(headers);
        }

        public HttpResponse(string[] headers, byte[] responseData)
            : this(headers)
        {
            this.ResponseData = responseData;
        }

        /// <summary>
        /// Parses the header string array
        /// </summary>
        /// <param name="headers">The header string array</param>
        private void AddHeaders(string[] headers)
        {
            //Pick apart the first line (HTTP status line)
            string[] statusLine = headers[0].Split(' ', 3);
            // headers[0] must be a status line with at least two space-separated parts, or
            // indexing throws. The split keeps spaces in the reason phrase: "HTTP/1.1 404 Not
            // Found" gives "HTTP/1.1", "404" and "Not Found".
            ResponseVersion = statusLine[0];
            ResponseCode = statusLine[1];
            if (statusLine.Length > 2)
                ResponseCodeMessage = statusLine[2];

            for (int i = 1; i < headers.Length; i++)
            {
                // Only the first colon splits the line, so a value that contains colons keeps
                // them.
                int iIndexOfColon = headers[i].IndexOf(':');
                string key = string.Empty;
                string value = string.Empty;
                if (iIndexOfColon != -1)
                {
                    // Keys are stored upper-cased with the invariant culture, so lookups must pass
                    // upper-case names such as "CONNECTION".
                    key = headers[i].Substring(0, iIndexOfColon).ToUpper(CultureInfo.InvariantCulture);
                    value = headers[i].Substring(iIndexOfColon + 1).Trim();
                }
                else
                {
                    // A line without a colon becomes a key with an empty value and is not
                    // upper-cased.
                    key = headers[i];
                }
                
                // Empty lines are skipped. A repeated header overwrites the earlier value, so only
                // the last one is kept.
                if (string.IsNullOrEmpty(key)==false)
                    this._headers[key] = value;

            }
        }

        #region Properties

        /// <summary>
        ///  Returns the table collection of headers
        /// </summary>
        public Hashtable Headers
        {
            get
            {
                return _headers;
            }
        }

        /// <summary>
        /// Returns all the header values 
        /// </summary>
        public ICollection HeaderValues
        {
            get
            {
                return _headers.Values;
            }
        }

        /// <summary>
        /// Returns specific header value
        /// </summary>
        /// <param name="key">Header key</param>
        /// <returns>Value of key header key</returns>
        public string GetHeaderValue(string key)
        {
            // Returns null when the key is absent. Hashtable keys are case-sensitive, so the key
            // must be upper case to match a parsed header.
            return (string)_headers[key];
        }

        /// <summary>
        /// Returns or sets the response Http version 
        /// </summary>
        public string ResponseVersion
        {
            get; private set; 
        }

        /// <summary>
        /// Returns or sets the response code
        /// </summary>
        public virtual string ResponseCode
        {
            get; set;
        }

        /// <summary>
        /// Returns the response code message
        /// </summary>
        public string ResponseCodeMessage
        {
            get; private set;
        }

        /// <summary>
        /// Get the response data received in binary format
        /// </summary>
        public byte[] ResponseData
        {
            get;
            private set;
        }

        /// <summary>
        /// Get the response data received in UTF8 string format
        /// </summary>
        public string ResponseStringData
        {
            get
            {
                if (ResponseData != null)
                    return Encoding.UTF8.GetString(ResponseData);
                else
                    return null;

            }
        }

        public bool IsConnectionClosed
        {
            get
            {
                bool closeConnection = false;

                string value = GetHeaderValue("CONNECTION");
                // A missing Connection header means the connection stays open. Only "close", in
                // any case, reports it as closed.
                if (value != null && String.Equals(value, "CLOSE", StringComparison.OrdinalIgnoreCase))
                {
                    closeConnection = true;
                }

                return closeConnection;
            }
        }

        #endregion
    }
}
