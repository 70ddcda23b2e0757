using System.Linq;

namespace CDMBaseObjects
{
    /// <summary>
    /// insecureConnection and maxAuthRetries are both 403, so the code alone can't separate them,
    /// and ToString on a 403 value may give either name.
    /// </summary>
    public enum CDMHttpStatusCode : int
    {
        invalidRequest = 400,
        credentialsRequired = 401, // we will receive this response when we are using http and not https/// user may need to use https
        insecureConnection = 403,
        maxAuthRetries = 403,
        tokenNotFound = 404
    }


    public partial class CDMRemoteAuthenticationToken
    {
        public CDMTokenRequest tokenRequest { get; set; }
        public CDMTokenResponse tokenResponse { get; set; }

    }

    /// <summary>
    /// When client request a token it must h
    /// HTTP request payload , Client will issue HTTP POST /token?code={code}&password={password}&grant_type=password
    /// 
    /// if Client has a token stating that its client_credentials token it use it issue HTTP POST /token?code={code}&client_id={client_id}&client_secret={client_secret}&grant_type=client_credentials
    /// </summary>  
    public partial class CDMTokenRequest
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// Required - Valid values are: pin, pushbuttonSessionId, password
        /// </summary>
        public string grantType { get; set; }
        /// <summary>
        /// Required
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// Grant type as sent in the token query
        /// </summary>
        public string grant_type { get; set; }
        /// <summary>
        /// Required ; if grant type is client_credentials then need to pass
        /// </summary>
        public string client_secret { get; set; }
        /// <summary>
        /// Required ; if grant type is client_credentials then need to pass
        /// </summary>
        public string client_id { get; set; }
    }

    /// <summary>
    /// The snake_case property names are the keys sent, since no JsonProperty renames them; keep
    /// their spelling.
    /// </summary>
    public class CDMTokenRequestsDunePin
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// Required - Valid values are: pin, pushbuttonSessionId, password
        /// </summary>
        public string grant_type { get; set; }
        /// <summary>
        /// Required for password- Valid values are this is PIN code user sees on EWS
        /// </summary>
        public string username { get; set; }
        /// <summary>
        /// Required for password- Valid values are: pin, pushbuttonSessionId, password and  authorization_code
        /// </summary>
        public string password { get; set; }
    }

    public class CDMTokenRequestsDune
    {
        /// <summary>
        /// Required - Valid values are: pin, pushbuttonSessionId, password
        /// </summary>
        public string grant_type { get; set; }
        /// <summary>
        /// Required for authorization_code- Valid values are web-zero-client
        /// </summary>
        public string client_id { get; set; }
        /// <summary>
        /// Required for authorization_code- Valid values are grant/code which comes as query parameter 
        /// after user logging in to encore web authentication
        /// </summary>
        public string code { get; set; }
    }

    public partial class CDMTokenResponse
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        public string grantType { get; set; }
        public string code { get; set; }
        public string token { get; set; }

    }

    /// <summary>
    /// This token response is from dune.
    /// </summary>
    public class CDMTokenResponsedune
    {
        public string access_token { get; set; }
        public string issued_token_type { get; set; }
        public string token_type { get; set; }
        /// <summary>
        /// expires_in is kept as text; parse it before any time arithmetic.
        /// </summary>
        public string expires_in { get; set; }
    }

    /// <summary>
    /// Member names are the grant type text, and the underscore in authorization_code is part of
    /// that text.
    /// </summary>
    public enum CDMGrantType
    {
        pin,
        pushbuttonSessionId,
        password,
        authorization_code
    }

    /// <summary>
    /// Same names as in CDMGrantType but with other numbers (password is 2 there and 0 here), so
    /// convert by name.
    /// </summary>
    public enum CDMGrantTypesDune
    {
        password,
        authorization_code
    }


    /// <summary>
    /// invalidCode and invalidGrantType both equal 400, so the status code alone can't say which
    /// one failed.
    /// </summary>
    public enum CDMTokenHttpStatusCode : int
    {
        invalidCode = 400,
        invalidGrantType = 400,
        insecureConnection = 403
    }


}
