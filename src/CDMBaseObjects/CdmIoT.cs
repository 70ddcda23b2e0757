/*
 * Defines activation and pairing payloads. CDMIoTActivationResponse reports an activation state
 * and a retry reason as enums. CDMIoTPairingConfiguration carries pairing details mostly as
 * strings, plus an enum for code availability and an int refreshesIn. IoTPairing_payload carries
 * only a version and a state string.
 */
namespace CDMBaseObjects
{
    public enum IoTActivationstate
    {
        notSet,
        activating,
        activated,
        inactive,
        retrying
    }
    /// <summary>
    /// notSet is 0, so retryReason reads notSet until it is assigned.
    /// </summary>
    public enum IoTActivationretryReason
    {
        notSet,
        networkError,
        protocolError,
        serverError,
        internalError
    }
    public partial class CDMIoTActivationResponse
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        public IoTActivationstate state { get; set; }
        public IoTActivationretryReason retryReason { get; set; }
    }
    public partial class CDMIoTPairingConfiguration
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// state is a free string here rather than IoTActivationstate, so its values are not
        /// checked by type.
        /// </summary>
        public string state { get; set; }
        public string pairingCode { get; set; }
        /// <summary>
        /// pollingInterval is kept as text, so any numeric use needs parsing first.
        /// </summary>
        public string pollingInterval { get; set; }
        public string pairingUri { get; set; }
        public string pairingUriWithCode { get; set; }
        public string lastResult { get; set; }
        public string lastResultTimeStamp { get; set; }
        public string failureReason { get; set; }
        public iotPairingCodeAvailability pairingCodeAvailability { get; set; }
        public int refreshesIn { get; set; }
    }

    /// <summary>
    /// Notset is last (value 3), so an unassigned pairingCodeAvailability reads as frontPanelOnly,
    /// value 0.
    /// </summary>
    public enum iotPairingCodeAvailability
    {
        frontPanelOnly,
        printOnly,
        frontPanelAndPrint,
        Notset
    }
    public partial class IoTPairing_payload
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        public string state { get; set; }
    }
}
