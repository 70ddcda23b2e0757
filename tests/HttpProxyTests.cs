/*
 * Checks HttpProxy.DoRequest against real response framing. One test reads three responses in turn
 * over a single connection to the test printer server, which stays open between them. A theory
 * feeds truncated responses from a file and expects ReadException rather than a hang or a partial
 * result.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using HPUIODataProvider.RestUSBCommunication;
using Xunit;

namespace Tests
{
    /// <summary>
    /// P11: HttpProxy.DoRequest writes an HttpRequest on a stream and parses the HttpResponse; here the stream is a
    /// connection to the printer stand-in's plain HTTP port (the raw USB stream needs the Windows registry lookup).
    /// </summary>
    [Collection("Printer")]
    public class HttpProxyTests
    {
        /// <summary>
        /// Supplied by xUnit through the "Printer" collection; only its plain HTTP port is used
        /// here.
        /// </summary>
        private readonly PrinterFixture _printer;

        public HttpProxyTests(PrinterFixture printer)
        {
            _printer = printer;
        }

        [Fact]
        public void DoRequest_ReadsContentLengthAndChunkedBodiesAnd404_OnOneStream()
        {
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, _printer.HttpPort);
                var proxy = new HttpProxy();
                // Each call asserts Success before handing back proxy.Response, so a failed
                // request stops the test at that path.
                HttpResponse Get(string path)
                {
                    Assert.Equal(HttpProxyReturnValue.Success, proxy.DoRequest(client.GetStream(), new HttpRequest(path).Request));
                    return proxy.Response;
                }

                // The three requests go out in this order on the same stream, and they cover both
                // framings plus an error. The server sends the DevMgmt XML with Content-Length and
                // the cdm JSON chunked. The missing cdm path maps to a .json file that does not
                // exist, which gives 404 with an empty body.
                HttpResponse ledm = Get("/DevMgmt/ProductConfigDyn.xml");
                HttpResponse cdm = Get("/cdm/system/v1/identity");
                HttpResponse missing = Get("/cdm/system/v1/missing");

                Assert.Equal("200", ledm.ResponseCode);
                Assert.Equal(File.ReadAllText(Path.Combine(PrinterFixture.SampleData, "DevMgmt", "ProductConfigDyn.xml")), ledm.ResponseStringData);
                // The header is looked up as TRANSFER-ENCODING, so the test expects the lookup to
                // match the server's Transfer-Encoding header whatever its case.
                Assert.Equal(("200", "chunked"), (cdm.ResponseCode, cdm.GetHeaderValue("TRANSFER-ENCODING")));
                Assert.Equal(File.ReadAllText(Path.Combine(PrinterFixture.SampleData, "cdm", "system", "v1", "identity.json")), cdm.ResponseStringData);
                Assert.Equal("404", missing.ResponseCode);
                Assert.Empty(missing.ResponseData);
            }
        }

        // The stream ends early: in the headers, in a Content-Length body, in a chunk's data, in a chunk size line.
        [Theory]
        [InlineData("HTTP/1.1 200 OK\r\nContent-Length: 10\r\n")]
        [InlineData("HTTP/1.1 200 OK\r\nContent-Length: 10\r\n\r\nabc")]
        [InlineData("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\na\r\nabc")]
        [InlineData("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\n5\r\nhello\r\n")]
        public void DoRequest_StreamEndingEarly_IsAReadException(string response)
        {
            // The truncated response is the whole content of a temporary file, so the stream ends
            // where the text stops. In the third case the chunk size a is hex for 10 bytes, but
            // only abc follows.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, response);
            using (var stream = new FileStream(file, FileMode.Open))
            {
                var proxy = new HttpProxy();
                // DoRequest runs on the thread pool and is waited on for at most 10 seconds. A
                // call that kept waiting for missing bytes therefore fails the first assert
                // instead of hanging the run.
                var request = Task.Run(() => proxy.DoRequest(stream, new HttpRequest("/cdm/system/v1/identity").Request));

                Assert.True(request.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(HttpProxyReturnValue.ReadException, request.Result);
            }
            File.Delete(file);
        }
    }
}
