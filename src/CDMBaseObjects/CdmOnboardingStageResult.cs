/*
 * Models an onboarding stage result as a tree. CDMOnboardingStageResult holds a result string, an
 * Output, an ErrorInfo and a correlation id. Output holds the device's resource list and the
 * user's selected action. Each DeviceResource pairs service metadata (protocol, serviceGun, rel,
 * href) with a CdmResource, which declares no members here.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CDMBaseObjects
{
    // version:3.5.14
    public partial class CDMOnboardingStageResult
    {
        public string result { get; set; }
        public Output output { get; set; }
        public ErrorInfo errorInfo { get; set; }
        public string xCorrelationId { get; set; }
    }

    public partial class Output
    {
        public Device device { get; set; }
        public StageOutputUser user { get; set; }
    }

    public partial class Device
    {
        /// <summary>
        /// The list starts as null until it is assigned, so readers must check it before iterating.
        /// </summary>
        public List<DeviceResource> deviceResources { get; set; }
    }

    public partial class DeviceResource
    {
        public ServiceMetadata serviceMetadata { get; set; }
        public CdmResource cdmResource { get; set; }
    }

    public partial class ServiceMetadata
    {
        public string fwProtocol { get; set; }
        public string serviceGun { get; set; }
        public string rel { get; set; }
        public string href { get; set; }
    }

    public partial class CdmResource
    {
    }

    /// <summary>
    /// Lists resource kinds by member name. Nothing in this file links these values to
    /// DeviceResource entries.
    /// </summary>
    public enum ResourceName
    {
        awcCapabilities,
        awcSignedPublicKey,
        awcWirelessConfig,
        awcPrinterDiscovery,
        awcState,
        remoteCapabilities,
        remoteConfig,
        remotePushButton,
        remoteToken,
        deviceAdminConfig
    }

    public partial class StageOutputUser
    {
        /// <summary>
        /// selectedAction is a free string, so its values are not checked by type.
        /// </summary>
        public string selectedAction { get; set; }
    }

    public partial class ErrorInfo
    {
        public string errorCode { get; set; }
        public string errorDescription { get; set; }

    }

}
