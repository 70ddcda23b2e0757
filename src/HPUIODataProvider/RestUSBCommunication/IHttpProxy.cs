namespace HPUIODataProvider.RestUSBCommunication
{
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Enumeration for return values of DoRequest method.
    /// </summary>
    public enum HttpProxyReturnValue
    {
        /// <summary>
        /// Used to represent successful operation.
        /// </summary>
        Success,

        /// <summary>
        /// Used to represent successful operation, but no response can be expected. Connection needs to be closed.
        /// </summary>
        SuccessClose,

        /// <summary>
        /// Used to denote a write failure.
        /// </summary>
        WriteException,

        /// <summary>
        /// Used to denote a read failure.
        /// </summary>
        ReadException
    }

    /// <summary>
    /// Interface for HttpProxy class.
    /// </summary>
    public interface IHttpProxy
    {
        /// <summary>
        /// Occurs on client sending data to server.
        /// Used for raising the client to server data information event.
        /// </summary>
        event System.EventHandler<ConnectionEventArgs> DataWrite;

        /// <summary>
        /// Occurs on client receiving data from server.
        /// Used for raising the server to client data information event.
        /// </summary>
        event System.EventHandler<ConnectionEventArgs> DataRead;

        /// <summary>
        /// Runs the communication over http protocol.
        /// </summary>
        /// <param name="connection">Communication channel to use.</param>
        /// <param name="request">Http request to send.</param>
        /// <returns>A HttpProxyReturnValue.</returns>
        HttpProxyReturnValue DoRequest(Stream connection, string request);

        /// <summary>
        /// Gets the request object.
        /// </summary>
        string Request { get; }

        /// <summary>
        /// Gets the Http response object.
        /// </summary>
        HttpResponse Response { get; }

        /// <summary>
        /// Gets the raw http response received back from the device.
        /// </summary>
        byte[] ResponseData { get; }

        /// <summary>
        /// Gets the raw http response received back from the device.
        /// </summary>
        string RawResponse { get; }

        /// <summary>
        /// Gets the exception message if there was a read issue.
        /// </summary>
        /// <value>The exception message.</value>
        string ReadExceptionMsg { get; }

        /// <summary>
        /// Gets the exception message if there was a write issue.
        /// </summary>
        /// <value>The exception message.</value>
        string WriteExceptionMsg { get; }

        /// <summary>
        /// Cleans up the http proxy class and closes the connection.
        /// </summary>
        void Dispose();
    }
}
