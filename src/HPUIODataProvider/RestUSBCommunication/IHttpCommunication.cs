using System;

namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Base class for sending HTTP requests over a device connection
    /// </summary>
    public abstract class IHttpCommunication
    {

        /// <summary>
        /// Callers can set the port, but only derived classes can read it.
        /// </summary>
        public int TcpPort { protected get; set; }

        public String ProductId
        {
            get; set;
        }

        public DeviceConnectionType ConnectionType
        {
            get; set;
        }

        public abstract HttpResponse HttpGetRequest(HttpRequest request, Boolean secure);
    }
}
