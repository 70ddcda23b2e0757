namespace HPUIODataProvider.RestUSBCommunication
{
    using System.Diagnostics.CodeAnalysis;
    using Windows.Storage.Streams;

    /// <summary>
    /// Interface defining restful over USB communication method.
    /// </summary>
    public interface IHpCommunicationDevice
    {
        /// <summary>
        /// Sets the http communication object.
        /// </summary>
        /// <value>The http communication object.</value>
        IHttpCommunication HttpCommunication { set; }
    }
}
