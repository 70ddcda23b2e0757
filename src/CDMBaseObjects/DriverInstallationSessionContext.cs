using System;

namespace CDMBaseObjects
{
    /// <summary>
    /// SessionContext object is added  to pass in all ApiService call for driver installation scenario which include By pass license and data collection
    /// </summary>
    public class DriverInstallationSessionContext
    {
        /// <summary>
        /// SessionId, XCorrelationId and CurrentServiceId are all text; CurrentServiceId must be
        /// parsed before it can be incremented.
        /// </summary>
        public String SessionId { get; set; }

        public string XCorrelationId { get; set; }

        /// <summary>
        ///  This field is used to recored the serviceId used last time.
        ///  Client is responsible to making sure this field is correctly used to increment serviceId
        /// </summary>
        public string CurrentServiceId { get; set; }
    }
}
