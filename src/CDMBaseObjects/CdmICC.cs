/*
 * Defines the enums and the payload class for a check-status resource. CDMICCCheckStatus carries a
 * version string, a timestamp string, and three enum-typed members for state, last result and
 * failure reason, each using an enum declared in this file.
 */
using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
    /// <summary>
    /// Declaration order sets the values: idle = 0 through generalfailure = 5.
    /// </summary>
    public enum LEDMICCStatus
    {
        idle,
        checkInProgress,
        checkCompleted,
        checkCanceled,
        timeout,
        generalfailure,
    }
    /// <summary>
    /// NotSet comes first, so it is the value (0) that an unassigned lastResult property holds.
    /// </summary>
    public enum lastResult
    {
        NotSet,
        connected,
        failed,
        cancelled


    }
    public enum failureReason
    {
        dnsNotConfigured,
        dnsNotReachable,
        dnsNotResolved,
        gatewayNotConfigured,
        gatewayNotReachable,
        ipNotRoutable,
        networkNotConnected,
        proxyConnectionFailed,
        proxyCredentialsIncorrect,        // (When proxy credentials are wrong)
        proxyNotConfigured,
        proxyRequiresAuthentication,
        proxyURLResolutionFailed,
        serverConnectionFailed,            // (When proxy is specified, but cannot connect to it)
        other
    }
    public enum state
    {
        ready,
        processing,
        cancelProcessing,
        disabled
    }
    public partial class CDMICCCheckStatus
    {
        /// <summary>
        ///  version of the resource file
        /// </summary>
        public string version { get; set; }
        public state state { get; set; }
        public lastResult lastResult { get; set; }
        public string resultTimeStamp { get; set; }
        /// <summary>
        /// failureReason has no unset member, so until it is assigned it reads as dnsNotConfigured,
        /// value 0.
        /// </summary>
        public failureReason failureReason { get; set; }
    }

}
