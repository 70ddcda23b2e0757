using Newtonsoft.Json;

namespace HPUIODataProvider.Services
{
    /// <summary>
    /// Holds one adapter's details, all as strings, DBM included. A property that is never set
    /// stays null, so readers must check before parsing it.
    /// </summary>
    public class AdapterConfigDetails
    {
        /// <summary>
        /// Get Adapter Name Details
        /// </summary>
        public string AdapterName { get; set; }

        /// <summary>
        /// Get Mac Addres Details
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// Get Connection State Details
        /// </summary>
        public string ConnectionState { get; set; }

        /// <summary>
        /// Get Adapter Types
        /// </summary>
        public string AdapterType { get; set; }

        /// <summary>
        /// Get Dbm Details
        /// </summary>
        public string DBM { get; set; }
    }
}
