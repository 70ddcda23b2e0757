using Newtonsoft.Json;
using System;
using System.Linq;
using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
    //getAFUStatusCheck resource
    public class CDMAFUUpdateCheckStatus
    {
        /// <summary>
        /// Version of the resource file.
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// • idle
        /// • inProgress
        /// </summary>
        public string state { get; set; }
        /// <summary>
        ///  The current FW version
        /// </summary>
        public string currentVersion { get; set; }
        /// <summary>
        ///  The available FW version
        /// </summary>
        public string availableVersion { get; set; }
        /// <summary>
        /// • notSet
        /// • updateAvailable
        /// • upToDate
        /// • connectionError
        /// • updateCheckFailed
        /// 
        /// </summary>
        public string lastResult { get; set; }
        /// <summary>
        ///UTC timestamp when the result was last changed.
        /// This is the current UTC time when lastResult = upToDate or updateAvailable
        /// or the time when the error occurred when lastResult = connectionError or updateCheckFailed
        /// ex : 2005-08-26T17:46:55Z == August 26th 2005, 1 minute before 6pm UTC
        /// </summary>
        public string lastResultTimeStamp { get; set; }
        /// <summary>
        /// Only needed for EWS-based printers. When set to true, it indicates that the EWS application needs to be updated to a new version.
        /// This flag will only be valid in a FW Setup and will be used by the FW Setup application.
        /// </summary>
        public bool setupUpdateRequired { get; set; }
        /// <summary>
        /// connectionTimeout
        /// </summary>
        public string failureReason { get; set; }
    }

    //getAFUStatus resource
    public class CDMAFUUpdateStatus
    {
        /// <summary>
        /// Version of the resource file.
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// downloadPending, downloadReady, downloadProcessing, downloadComplete
        /// installReady, installProcessing, cancelProcessing, idle, disconnect
        /// </summary>
        public AFUUpdateStatus state { get; set; }
        /// <summary>
        ///  The FW Version being updated from
        /// </summary>
        public string fromVersion { get; set; }
        /// <summary>
        ///  The FW Version being updated to
        /// </summary>
        public string toVersion { get; set; }
        /// <summary>
        ///  The last result of the firmware update, 
        ///  notSet, installComplete, updateFailed, userCancelled
        /// </summary>
        public string lastUpdateResult { get; set; }
        /// <summary>
        /// UTC timestamp when the result was last changed, default as current UTC time if no result yet, as the state is either idle, downloadComplete or installReady.
        /// </summary>
        public string lastResultTimeStamp { get; set; }
        /// <summary>
        /// Only needed for EWS-based printers. When set to true, it indicates that the EWS application needs to be updated to a new version.
        /// This flag will only be valid in a FW Setup and will be used by the FW Setup application.
        /// </summary>
        public bool setupUpdateRequired { get; set; }
    }

    /// <summary>
    /// Declared order fixes the values: downloadPending is 0 and disconnect is 8, so a new
    /// CDMAFUUpdateStatus reads downloadPending until state is set. Newtonsoft writes an enum as
    /// its number unless a string converter applies, so inserting or reordering members changes
    /// what is sent and how stored numbers read back.
    /// </summary>
    public enum AFUUpdateStatus : int
    {
        /// <summary>AFU download has not started yet</summary>
        downloadPending,
        /// <summary>AFU download is pending user confirmation</summary>
        downloadReady,
        /// <summary>AFU download is in process</summary>
        downloadProcessing,
        /// <summary>AFU download is completed; waiting for user to install</summary>
        downloadComplete,
        /// <summary>AFU Download completed, pending user confirmation</summary>
        installReady,
        /// <summary>AFU install in process</summary>
        installProcessing,
        /// <summary>AFU install being cancelled</summary>
        cancelProcessing,
        /// <summary>AFU is idle</summary>
        idle,
        /// <summary>Device has been disconnectd from the network</summary>
        disconnect 
    }

    /// <summary>
    /// Values run 0 to 9 in declared order. CDMAFUUpdateCheckStatus.failureReason is a string, so
    /// this enum is not bound to it and values must be matched by member name. C# is
    /// case-sensitive, so the lowercase failureReason enum in the connectivity check file is a
    /// separate type with different members.
    /// </summary>
    public enum FailureReason
    {
        /// <summary>
        /// downloadFailed is 0, so a FailureReason field that is never assigned reads
        /// downloadFailed rather than "no failure".
        /// </summary>
        downloadFailed,
        versionUpToDate,
        diskFull,
        updateSuperseded,
        updateFailed,
        downgradeNotAllowed,
        remoteUrlNotReachable,
        invalidManifest,
        manifestNotFound,
        connectionTimeout
    }

    // resource /cdm/afu/update/v1/config
    // version:1.0.0
    public class CDMAFUUpdateConfig
    {
        /// <summary>
        /// Version of the resource file.
        /// </summary>
        public string version { get; set; }                       // version of this json schema
        /// <summary>
        /// • true
        /// • false (default)
        /// </summary>
        public string allowDowngrade { get; set; }
        /// <summary>
        /// • true : the value of the allowDowngrade attribute is editable
        /// • false : the value of the allowDowngrade attribute is not editable
        /// </summary>
        public string allowDowngradeIsEditable { get; set; }
        /// <summary>
        /// • true
        /// • false (default)
        /// </summary>
        public string autoUpdateEnabled { get; set; }
        /// <summary>
        /// • true : the value of the autoUpdateEnabled attribute is editable
        /// • false : the value of the autoUpdateEnabled attribute is not editable
        /// </summary>
        public string autoUpdateEnabledIsEditable { get; set; }
        /// <summary>
        /// • true
        /// • false
        /// </summary>
        public string userConfirmationEnabled { get; set; }
        /// <summary>
        /// • true : the value of the userConfirmationEnabled attribute is editable
        /// • false : the value of the userConfirmationEnabled attribute is not editable
        /// </summary>
        public string userConfirmationEnabledIsEditable { get; set; }
    }
}
