namespace CDMBaseObjects
{
    public partial class CDMRemoteAuthenticationPushButton
    {
        /// <summary>
        /// A globally unique value assigned by the client to identify a PushButton authentication session.
        /// </summary>
        public string pushbuttonSessionId { get; set; }
        /// <summary>
        /// The remaining amount of time that the PushButton authentication session will be in progress before timing out.
        /// The value is an integer specified in seconds. 
        /// The default value is 90 seconds but can be overridden by including the pushbuttonTimeout attribute in the request.
        /// </summary>
        public int pushbuttonTimeout { get; set; }
    }

    public partial class CDMRemoteAuthenticationPushButtonRequestByTimeOut
    {

        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// The remaining amount of time that the PushButton authentication session will be in progress before timing out.
        /// The value is an integer specified in seconds. 
        /// The default value is 90 seconds but can be overridden by including the pushbuttonTimeout attribute in the request.
        /// </summary>
        public int pushbuttonTimeout { get; set; }
    }

    public partial class CDMRemoteAuthenticationPushButtonRequestBySessionId
    {

        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// A globally unique value assigned by the client to identify a PushButton authentication session.
        /// </summary>
        public string pushbuttonSessionId { get; set; }
    }

    public enum PushButtonStatus
    {
        waitingForPushbutton,
        pushbuttonSuccessful,
        pushbuttonTimeout,
        invalidPushButtonSessionId,
        pushbuttonDisabled,
        pushbuttonSessionRejectedByUser
    }
    /// <summary>
    /// invalidPushbuttonSessionId and pushbuttonDisabled share 400, and insecureConnection and
    /// maxAuthRetries share 403. A cast from the HTTP code can't tell them apart, and they can't be
    /// separate case labels in one switch; the response body has to decide.
    /// </summary>
    public enum CDMPushbuttonHttpStatusCode : int
    {
        invalidPushbuttonSessionId = 400,
        pushbuttonDisabled = 400,
        credentialsRequired = 401,
        insecureConnection = 403,
        maxAuthRetries = 403,
        pushbuttonSessionAlreadyInProgress = 409
    }
    public partial class CDMRemoteAuthenticationPushbuttonStatus
    {
        /// <summary>
        /// status stays a string, so a value outside PushButtonStatus reads without error; parse it
        /// by name before switching on it.
        /// </summary>
        public string status { get; set; }
    }

    // This is the one used currently
    public partial class CDMRemoteAuthenticationPushbuttonStatusdune
    {
        public string status { get; set; }
        public string code { get; set; }
    }
}
