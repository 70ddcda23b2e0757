using System.Linq;

namespace CDMBaseObjects
{
    public partial class CDMRemoteAuthenticationCapabilities
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// Indicates whether Pushbutton authentication is supported by this device.
        /// </summary>
        public bool pushbuttonSupported { get; set; }
        /// <summary>
        /// Indicates whether PIN Label must be shown to use this device.
        /// </summary>
        public bool pinLabelSupported { get; set; }
        /// <summary>
        /// Indicates the Pushbutton class specifically supported by this device.
        /// </summary>
        public string pushbuttonUiClass { get; set; }
        /// <summary>
        /// Indicates where the PIN Label can be found. Must be one of none, back, front, left, right, top, bottom, cartridgeAccessArea or documentation.
        /// </summary>
        public string pinLabelLocation { get; set; }
        /// <summary>
        /// Numeric value corresponding to pushbuttonUiClass from the SecureConfigPushButton.class
        /// </summary>
        public int pushbuttonUiClassValue { get; set; }
        /// <summary>
        /// Indicates whether OAuth2 authorization is supported by this device
        /// </summary>
        public bool oauth2Supported { get; set; }

    }
}
