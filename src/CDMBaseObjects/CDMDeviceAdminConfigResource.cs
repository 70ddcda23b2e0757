using System;
using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
    /// <summary>
    /// Get DeviceAdminConfig
    /// </summary>
    public class CDMGetDeviceAdminConfig
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// Indicates whether or not the admin password is set (set either by the user or by default) on the device.
        /// Valid values are TRUE, FALSE, or NULL
        /// </summary>
        public Nullable<bool> passwordSet { get; set; }
        /// <summary>
        /// Indicates whether or not the admin password is configured by the user instead of using the device default.
        /// Valid values are TRUE or FALSE
        /// </summary>
        public Nullable<bool> configuredByUser { get; set; }
        /// <summary>
        /// Indicates whether the device supports admin passwords set by default during onboarding, 
        /// typically 5 digit alphanumeric for EWS or a 4 digit numeric code for the control panel.
        /// </summary>
        public Nullable<bool> passwordByDefaultSupported { get; set; }
    }

    /// <summary>
    /// DeviceAdminConfigSet payload
    /// </summary>
    public partial class CDMDeviceAdminConfigSet
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// Set of credentials
        /// </summary>
        public Credentials credentials { get; set; }
        /// <summary>
        /// Anonymous entity contains Proposed Password
        /// </summary>
        public class Credentials
        {
            /// <summary>
            /// Proposed password value
            /// </summary>
            public string proposedPassword { get; set; }
        }
    }
}
