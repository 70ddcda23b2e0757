using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Builds a raw HTTP request as text. Headers live in a Hashtable keyed by trimmed, upper-cased
    /// name, so names differing only in case or surrounding spaces share one entry, and they are
    /// written in the table's enumeration order, not the order they were added.
    /// </summary>
    public class HttpRequest
    {
        #region Required Fields

        /// <summary>
        /// Specifies the CRLF
        /// </summary>
        private const string CRLF = "\r\n";

        /// <summary>
        /// Specifies the headers in a hash table
        /// </summary>
        protected Hashtable m_headerTable;

        /// <summary>
        /// Specifies the request as string
        /// </summary>
        protected string m_request;

        /// <summary>
        /// Specifies the URL
        /// </summary>
        protected string m_url;

        /// <summary>
        /// Specifies the HTTP request method
        /// </summary>
        protected MethodFilter m_method;

        /// <summary>
        /// Specifies the HTTP protocol version
        /// </summary>
        protected ProtocolFilter m_protocolVersion;

        /// <summary>
        /// Specifies the username
        /// </summary>
        protected string m_username;

        /// <summary>
        /// Specifies the password
        /// </summary>
        protected string m_password;

        /// <summary>
        /// Specifies the body of the HTTP request
        /// </summary>
        protected string m_body;
        
        #endregion

        #region Public Properties

        /// <summary>
        /// Indicates whether the username was set
        /// </summary>
        public bool UsernameSet { get; private set; }

        /// <summary>
        /// Indicates whether the password was set
        /// </summary>
        public bool PasswordSet { get; private set; }

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Required default constructor
        /// </summary>
        protected HttpRequest()
        {
            // Build the storage for the Http Headers
            m_headerTable = new Hashtable();
        }

        /// <summary>
        /// Constructor for HttpRequest.
        /// </summary>
        /// <param name="url">This url the request should be sent to</param>
        public HttpRequest(string url)
            : this(url, MethodFilter.Get, ProtocolFilter.Http1_1)
        {
        }

        /// <summary>
        /// Http 1.1 constructor for HttpRequest
        /// </summary>
        /// <param name="url">This url the request should be sent to</param>
        /// <param name="method">
        /// The method line specifies the method to be applied to the resource identifier
        /// </param>
        /// <param name="protocolVersion">
        /// Defines the version of the protocol the request should adhere to
        /// </param>
        public HttpRequest(string url, MethodFilter method, ProtocolFilter protocolVersion)
            : this()
        {
            // Assigning through the property means a null url throws here, during construction.
            Url = url;
            Method = method;
            ProtocolVersion = protocolVersion;
        }

        #endregion

        /// <summary>
        /// Sets the method for the request.
        /// When initialized this is HttpRequest.MethodFilter.Get
        /// </summary>
        public MethodFilter Method
        {
            set
            {
                m_method = value;
            }
            get
            {
                return m_method;
            }
        }

        /// <summary>
        /// Gets/Sets the URL for this request
        /// </summary>
        public string Url
        {
            set
            {
                // Only null is rejected; an empty string is accepted and produces a request line
                // with nothing between the method and the version.
                if (value == null)
                {
                    throw new NullReferenceException("Cannot assign null to the Url Property");
                }
                m_url = value;
            }
            get
            {
                return m_url;
            }
        }

        /// <summary>
        /// Gets/Sets the HTTP protocol version for this request
        /// </summary>
        public ProtocolFilter ProtocolVersion
        {
            set
            {
                m_protocolVersion = value;
            }
            get
            {
                return m_protocolVersion;
            }
        }

        /// <summary>
        /// Gets/Sets the connection timeout for this request
        /// </summary>
        public int ConnectionTimeout { get; set; }           

        /// <summary>
        /// Sets the Username that the request should be authenticated against
        /// </summary>
        public string Username
        {
            set
            {
                m_username = value;
                // Assigning null clears the flag again, so UsernameSet follows the latest value.
                UsernameSet = (m_username != null);
            }
        }

        /// <summary>
        /// Sets the Password that the request should be authenticated against
        /// </summary>
        public string Password
        {
            set
            {
                m_password = value;
                PasswordSet = (m_password != null);
            }
        }

        /// <summary>
        /// Gets a string representing this request
        /// </summary>
        public string Request
        {
            get
            {
                // Every read re-adds the default headers. This overwrites any HOST, USER-AGENT or
                // CONTENT-LENGTH set earlier and recomputes the length from the current Body.
                AddHeaders(null);
                GenerateHttpRequest();
                return m_request;
            }
        }

        /// <summary>
        /// Get/set the body of this request. This is the actual content sent to the
        /// web server.
        /// </summary>
        public string Body
        {
            get
            {
                return m_body;
            }
            set
            {
                m_body = value;
            }
        }

        /// <summary>
        /// Adds HTTP headers to the HTTP request. 
        /// </summary>
        /// <param name="headers">
        /// Adds the HTTP headers defined as a string array. Each header value is defined
        /// as Header: Value.<para/>
        /// When null, the default Host, User-Agent and Content-Length headers are added.
        /// </param>
        public void AddHeaders(string[] headers)
        {
            if (headers == null)
            {
                // Add the default Host header
                AddHeader("HOST", "localhost");

                // Add the default user agent header
                AddHeader("USER-AGENT", HttpProxy.ProxyVersion);

                // The length is Body's character count, e.g. "abc" gives "3".
                if (Body == null)
                {
                    // Set Content-Length to 0 because there is no body
                    AddHeader("CONTENT-LENGTH", "0");
                }
                else
                {
                    // Set Content-Length to string length of body
                    AddHeader("CONTENT-LENGTH", Body.Length.ToString(CultureInfo.InvariantCulture));
                }
            }
            else
            {
                for (int i = 0; i < headers.Length; i++)
                {
                    // Everything after the first colon is joined back into the value, so "Host:
                    // a:8080" gives name "Host" and value " a:8080". The leading space stays in
                    // the value, while AddHeader trims the name. An entry without a colon gets an
                    // empty value.
                    string[] headerNameValue = headers[i].Split(':');
                    string value = string.Empty;
                    for (int j = 1; j < headerNameValue.Length; j++)
                    {    
                        if(j == (headerNameValue.Length - 1) )
                        {
                            value += headerNameValue[j];
                        }
                        else
                        {
                            value += headerNameValue[j] + ":";
                        }

                    }

                    // A later entry whose name differs only in case or spacing replaces an earlier
                    // one.
                    AddHeader(headerNameValue[0], value);
                }
            }
        }

        /// <summary>
        /// Adds a header to the headers that will be sent with the request
        /// </summary>
        /// <param name="headerName">Specifies the HTTP header name</param>
        /// <param name="headerValue">Specified the HTTP header value</param>
        public void AddHeader(string headerName, string headerValue)
        {
            // Null or empty names are silently ignored. The value is stored as given, including
            // null.
            if (string.IsNullOrEmpty(headerName) == false)
            {
                m_headerTable[headerName.Trim().ToUpper(CultureInfo.InvariantCulture)] = headerValue;
            }
        }

        /// <summary>
        /// Formats a HTTP message to send to a web server
        /// </summary>
        protected void GenerateHttpRequest()
        {
            // The first line takes the form "GET /path HTTP/1.1".
            String strMethod = RetrieveMethodString();

            // now HTTP/1.0 or HTTP/1.1
            String strHttpVersion = RetrieveProtocolVerString();

            // Start building the request string.

            StringBuilder headerBuilder = new StringBuilder();
            headerBuilder.Append(strMethod).Append(" ").Append(Url).Append(" ").Append(strHttpVersion);

            // Add basic authorization when a password is set
            if (m_password != null)
            {
                // Authorization is added only when a password is set. Setting only a username adds
                // nothing, and a password without a username uses a fixed default name.
                string username = (m_username == null) ? "admin" : m_username;

                // For example, username "u" and password "p" encode "u:p" as "dTpw".
                string auth = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + m_password));

                // Written without a space after the colon, as "Authorization:Basic dTpw".
                headerBuilder.Append(CRLF).Append("Authorization").Append(":Basic ").Append(auth);
            }

            // add the actual headers
            IDictionaryEnumerator iter = m_headerTable.GetEnumerator();

            // Start with the iterator for the headers
            while (iter.MoveNext())
            {
                // The CRLF goes before each header, so the request line gets its terminator from
                // the first header, or from the closing pair when there are none.
                headerBuilder.Append(CRLF);

                string strHeaderName = (string)iter.Key;
                string strHeaderValue = (string)iter.Value;
                // A null value appends nothing, leaving "NAME:" on the line.
                headerBuilder.Append(strHeaderName).Append(":").Append(strHeaderValue);
            }

            //End all the headers
            headerBuilder.Append(CRLF).Append(CRLF);

            // append the body for POST, PUT and DELETE requests
            if (Method == MethodFilter.Post || Method == MethodFilter.Put || 
                Method == MethodFilter.Delete && Body != null)
            {
                headerBuilder.Append(Body).Append(CRLF);
            }

            // Holds only the most recent build; reading Request rebuilds it.
            m_request = headerBuilder.ToString();
        }

        /// <summary>
        /// Helper function to retrieve the string for each method supported by 
        /// the Manageability proxy Http class
        /// </summary>
        protected string RetrieveMethodString()
        {
            // The verb is the enum member name in upper case, so any new member must be named
            // after its HTTP method.
            return Method.ToString().ToUpper(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Helper function to retrieve the string for each supported protocol versions
        /// </summary>
        protected string RetrieveProtocolVerString()
        {
            switch (ProtocolVersion)
            {
                case ProtocolFilter.Http1_0:
                    return "HTTP/1.0";
                case ProtocolFilter.Http1_1:
                    return "HTTP/1.1";
            }
            // A value outside the enum yields null, which appends nothing, so the request line
            // then ends without a version.
            return null;
        }

        /// <summary>
        /// Enum that specifies the HTTP methods that are supported
        /// </summary>
        public enum MethodFilter
        {
            /// <summary>
            /// HTTP HEAD method (Header) is identical to GET method 
            /// except that the server MUST NOT return a message-body 
            /// in the response.
            /// </summary>
            Head,
            /// <summary>
            /// HTTP GET method means retrieve whatever information is identified 
            /// by the Request-URI
            /// </summary>
            Get,
            /// <summary>
            /// HTTP POST method is used to request that the origin server 
            /// accept the entity enclosed in the request as a new subordinate 
            /// of the resource identified by the Request-URI in the Request-Line
            /// </summary>
            Post,
            /// <summary>
            /// HTTP PUT method requests that the enclosed entity be stored 
            /// under the supplied Request-URI
            /// </summary>
            Put,
            ///<summary>
            /// HTTP DELETE method requests that the origin server delete the 
            /// resource identified by the Request-URI
            /// </summary>
            Delete
        }

        /// <summary>
        /// Enum that specifies the HTTP protocol versions supported
        /// </summary>
        public enum ProtocolFilter
        {
            /// <summary>
            /// The HTTP/1.0 protocol
            /// </summary>
            Http1_0,
            /// <summary>
            /// The HTTP/1.1 protocol
            /// </summary>
            Http1_1
        }
    }
}
