using System.Collections.Generic;
using CDMBaseObjects;

namespace CDMBaseObjects
{
    /// <summary>
    /// DeviceSetupService Payload
    /// </summary>
    // version:3.5.14
    public partial class CDMDeviceSetupService
    {
        /// <summary>
        /// Version of the resource file.
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// REQUIRED
        /// This value hold the current action state either action pending or Completed
        /// </summary>
        public setupOperationState setupOperationState { get; set; }
        /// <summary>
        /// OPTIONAL
        /// If All Onboarding Stage Client Script Is updated in Json Queue, then Client Coordination gets value clientSoftwareActive.
        /// </summary>
        public clientCoordination clientCoordination { get; set; }
        /// <summary>
        /// The one-time OOBE process is considered complete when the background scripting has completed.
        /// Not required unless you are using 4 line panels( indication of specific script being executed in background script)
        /// </summary>
        public SoftwareCompletionState softwareCompletionState { get; set; }
        /// <summary>
        ///If set to ‘true’ and if printer cloud services is disabled by default; then print should attempt to enable cloud services using last config 
        ///else ignore the key
        /// </summary>
        public string userAllowsInternetConnectionDuringOobe { get; set; }

        /// <summary>
        /// When User Action required from Embedded UI and page which he is about to complete OOBE.
        /// </summary>
        public actionCloudRegistration actionCloudRegistration { get; set; }
    }
    #region enums

    public partial class actionCloudRegistration
    {
        /// <summary>
        /// An enum defaults to 0, which is completed here, so a new actionCloudRegistration reports
        /// completed until status is assigned.
        /// </summary>
        public actionCloudRegistrationStatus status { get; set; }
    }

    /// <summary>
    /// Setup Operation State
    /// </summary>
    public enum setupOperationState
    {
        /// <summary>
        /// actionPending is 0, so a new CDMDeviceSetupService starts in actionPending.
        /// </summary>
        actionPending,
        completed
    }
    /// <summary>
    /// SoftwareCompletionState Pending = 0, Completed = 1
    /// </summary>
    public enum SoftwareCompletionState
    {
        /// <summary>
        /// pending is 0 and completed is 1, as the summary above states; keep this order.
        /// </summary>
        pending,
        completed
    }
    /// <summary>
    /// actionCloudRegistrationStatus completed = 0, pending = 1, blocked = 2
    /// </summary>
    public enum actionCloudRegistrationStatus
    {
        completed,
        pending,
        blocked
    }

    /// <summary>
    /// Clinet Coordination idle = 0, controlPanelActive = 1 , controlPanelWaiting  = 2, clientSoftwareActive  = 3
    /// </summary>
    public enum clientCoordination
    {
        /// <summary>
        /// Values 0 to 3 match the summary above; idle is what an unset clientCoordination reads.
        /// </summary>
        idle,
        controlPanelActive,
        controlPanelWaiting,
        clientSoftwareActive
    }

    #endregion enums

}
