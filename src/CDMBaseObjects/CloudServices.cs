/*
 * Declares the telemetry consent payload. CDMCloudServiceTelemetry carries a version, a
 * TelemetryConsent holding purpose ids and a consent state, and a claim state.
 */
using IXVEVO.SmbCommunication;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CDMBaseObjects
{

    #region Version 1

    public enum claimState
    {
        claimed,
        unclaimed
    }
    /* CDM - CloudServicesTelemetry_v2.10_20190313.pdf */
    public partial class CDMCloudServiceTelemetry
    {
        public string version { get; set; }
        public TelemetryConsent telemetryConsent { get; set; }
        /// <summary>
        /// Typed as string, not as the claimState enum above, so values such as claimed are handled
        /// as text.
        /// </summary>
        public string claimState { get; set; }


    }

    public partial class TelemetryConsent
    {
        public List<string> purposeIds { get; set; }
        /// <summary>
        /// Also a string rather than the consentState enum, so no type check limits its values.
        /// </summary>
        public string consentState { get; set; }
    }

    public enum consentState
    {
        accepted,
        pending,
        declined
    }

    #endregion Version 1

}
