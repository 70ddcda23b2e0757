using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Stubs.Printer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// HPDevice and HttpRequestResponse hold static state: the tests that touch them run in this one collection.
    /// </summary>
    [CollectionDefinition("Printer")]
    public class PrinterCollection : ICollectionFixture<PrinterFixture>
    {
    }

    /// <summary>
    /// The printer stand-in, started in-process on free ports with its sample data.
    /// </summary>
    public sealed class PrinterFixture : IDisposable
    {
        public static readonly string SampleData = Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>
        /// The folder name carries the process id, so test runs on one machine never share it, and
        /// Dispose can remove every variant copy by deleting this one folder.
        /// </summary>
        private static readonly string VariantsFolder = Path.Combine(Path.GetTempPath(), "printer-variants-" + Environment.ProcessId);

        private readonly WebApplication _printer;

        public PrinterFixture()
        {
            // Each fixture takes new ports, so a printer left over from another run on the machine
            // does not collide with this one.
            HttpsPort = FreePort();
            HttpPort = FreePort();
            _printer = PrinterStandIn.Start(SampleData, HttpsPort, HttpPort);
        }

        public int HttpsPort { get; }

        public int HttpPort { get; }

        /// <summary>The address a caller gives the library for this printer.</summary>
        public string Address => "127.0.0.1:" + HttpsPort;

        /// <summary>Starts a second printer on a copy of the sample data changed by the caller; dispose it to stop it.</summary>
        public static WebApplication StartVariant(Action<string> change, out string address, out int httpPort)
        {
            // Each variant gets its own folder, so one caller's change never reaches the sample
            // data or another variant.
            string folder = Path.Combine(VariantsFolder, Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(SampleData, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(folder, Path.GetRelativePath(SampleData, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // The change runs on the copy before the printer starts, so the printer reads the
            // changed files from its first request.
            change(folder);
            int httpsPort = FreePort();
            httpPort = FreePort();
            address = "127.0.0.1:" + httpsPort;
            return PrinterStandIn.Start(folder, httpsPort, httpPort);
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; the listener is stopped so the
            // printer can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Dispose is synchronous, so it blocks here until the printer has shut down.
            _printer.DisposeAsync().AsTask().Wait();
            if (Directory.Exists(VariantsFolder))
            {
                Directory.Delete(VariantsFolder, true);
            }
        }
    }
}
