using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using HPUIODataProvider.RestUSBCommunication;
using Xunit;

namespace Tests
{
    public class HttpProxyTests
    {
        [Fact]
        public void DoRequestWritesTheRequestAndParsesTheResponse()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string received = null;
            Task server = Task.Run(() =>
            {
                using (TcpClient peer = listener.AcceptTcpClient())
                using (var reader = new StreamReader(peer.GetStream(), Encoding.ASCII))
                {
                    received = reader.ReadLine();
                    while (reader.ReadLine().Length > 0) { }
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5\r\n\r\nhello");
                    peer.GetStream().Write(reply, 0, reply.Length);
                }
            });

            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                var proxy = new HttpProxy();
                var result = proxy.DoRequest(client.GetStream(), new HttpRequest("/DevMgmt/ProductConfigDyn.xml").Request);

                Assert.Equal(HttpProxyReturnValue.Success, result);
                Assert.Equal("200", proxy.Response.ResponseCode);
                Assert.Equal("hello", proxy.Response.ResponseStringData);
            }
            server.Wait();
            listener.Stop();
            Assert.Equal("GET /DevMgmt/ProductConfigDyn.xml HTTP/1.1", received);
        }
    }
}
