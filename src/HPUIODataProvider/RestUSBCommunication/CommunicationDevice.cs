/*
 * Sends HTTP GET requests to a device and keeps them and any change of transport under one writer
 * lock, so the two never overlap. GetResponseFromRestPath writes a match string into the shared
 * HPDevice.VidPid and installs a new USB transport through the HttpCommunication setter. It then
 * sends a GET for the URI and records in HPDevice.IsUsbHttpGetSuccess whether the code was "200".
 * HttpGetRequest retries once on "904" and turns a lock timeout into a "904" response.
 */
using Hp.Bridge.Logging;
using System;
using System.Threading;

namespace HPUIODataProvider.RestUSBCommunication
{
    public class HPCommunicationDevice : IHpCommunicationDevice
    {
        private IHttpCommunication m_httpCommunication;
        private readonly ReaderWriterLock m_deviceReaderWriterLock;
        private readonly int m_deviceReaderWriterLockTimeout;

        public HPCommunicationDevice()
        {
            m_deviceReaderWriterLock = new ReaderWriterLock();
            // Wait up to 180000 ms (three minutes) for the lock; after that AcquireWriterLock
            // throws ApplicationException.
            m_deviceReaderWriterLockTimeout = 180000;
        }

        public Boolean UseSecureConnection { get; set; }

        public HttpResponse HttpGetRequest(HttpRequest request)
        {
            try
            {
                m_deviceReaderWriterLock.AcquireWriterLock(m_deviceReaderWriterLockTimeout);
                var httpResponse = this.HttpCommunication.HttpGetRequest(request, this.UseSecureConnection);
                // Only one retry is made on "904", and the second result is returned whatever its
                // code.
                if (httpResponse.ResponseCode.Equals("904"))
                {
                    httpResponse = this.HttpCommunication.HttpGetRequest(request, this.UseSecureConnection);
                }
                return httpResponse;
            }
            catch (ApplicationException)
            {
                // A lock timeout, or any ApplicationException from the transport, becomes a "904"
                // response.
                return new HttpResponse("904");
            }
            finally
            {
                // Release only when held, because the acquire may have timed out and releasing an
                // unheld writer lock throws.
                if (m_deviceReaderWriterLock.IsWriterLockHeld)
                {
                    m_deviceReaderWriterLock.ReleaseWriterLock();
                }
            }
        }

        public IHttpCommunication HttpCommunication
        {
            private get
            {
                return m_httpCommunication;
            }
            set
            {
                try
                {
                    m_deviceReaderWriterLock.AcquireWriterLock(m_deviceReaderWriterLockTimeout);
                    // A null value leaves the current transport in place, and each accepted
                    // transport gets TcpPort 8080.
                    if (value != null)
                    {
                        m_httpCommunication = value;
                        m_httpCommunication.TcpPort = 8080;
                    }
                }
                catch (ApplicationException)
                {
                }
                finally
                {
                    if (m_deviceReaderWriterLock.IsWriterLockHeld)
                    {
                        m_deviceReaderWriterLock.ReleaseWriterLock();
                    }
                }
            }
        }

        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;

        /// <summary>
        /// Used to get the response from rest path.
        /// </summary>
        public HttpResponse GetResponseFromRestPath(string pid, string uri)
        {
            // For example, pid "1234" gives "_03f0&pid_1234", which the registry search finds,
            // ignoring case, inside a key name such as "VID_03F0&PID_1234".
            HPDevice.VidPid = "_03f0&pid_" + pid;

            this.HttpCommunication = new HttpCompUSBCommunication
            {
                ConnectionType = DeviceConnectionType.Usb,
                ProductId = HPDevice.VidPid
            };

            var response = HttpGetRequest(new HttpRequest(uri));
            if (response.ResponseCode.Equals("200"))
            {
                HPDevice.IsUsbHttpGetSuccess = true;
                logger.Info("Received response code: " + response.ResponseCode);
            }
            else
            {
                HPDevice.IsUsbHttpGetSuccess = false;
                logger.Info("Received response code: " + response.ResponseCode);
            }
            return response;
        }
    }
}
