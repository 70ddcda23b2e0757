namespace CDMBaseObjects
{
    public partial class CDMRemoteAuthenticationConfig
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// Indicates whether Pushbutton authentication is ready to use 
        /// with the local user still having control over Pushbutton authentication being enabled.
        /// </summary>
        public bool pushbuttonEnabled { get; set; }
        /// <summary>
        /// Indicates whether PIN Label authentication is ready to use 
        /// with the local user still having control over PIN Label authentication being enabled.
        /// </summary>
        public bool pinLabelEnabled { get; set; }

    }

    public partial class CDMremoteAuthenticationConfigRequest
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// Indicates whether Pushbutton authentication is ready to use 
        /// with the local user still having control over Pushbutton authentication being enabled.
        /// </summary>
        public string pushbuttonEnabled { get; set; }

    }
}
