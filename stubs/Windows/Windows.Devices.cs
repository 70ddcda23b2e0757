// Stand-in for the Windows Runtime's Windows.Devices.Enumeration and Windows.Devices.Usb (host) and for the USB printer (device).
// The USB printer is the printer stand-in's plain HTTP port on this machine, named by the setting
// HPUIO_USB_PRINTER = "<product id in hex>:<port>" (for example "c311:5081"). A device search finds
// the device only when the selector's vendor id (1008) and product id match that setting; opening the
// device opens a connection to the port, and the bulk pipes write to and read from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Windows.Devices.Enumeration
{
    public class DeviceInformation
    {
        public string Id { get; private set; }

        public static Task<DeviceInformationCollection> FindAllAsync(string aqsFilter)
        {
            var found = new DeviceInformationCollection();
            string[] setting = (Environment.GetEnvironmentVariable("HPUIO_USB_PRINTER") ?? string.Empty).Split(':');
            Match vid = Regex.Match(aqsFilter, @"UsbVendorId:=(\d+)", RegexOptions.IgnoreCase);
            Match pid = Regex.Match(aqsFilter, @"UsbProductId:=(\d+)", RegexOptions.IgnoreCase);
            if (setting.Length == 2 && vid.Success && pid.Success && vid.Groups[1].Value == "1008" &&
                int.TryParse(setting[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int settingPid) &&
                pid.Groups[1].Value == settingPid.ToString(CultureInfo.InvariantCulture))
            {
                found.Add(new DeviceInformation { Id = setting[1] });
            }
            return Task.FromResult(found);
        }
    }

    public class DeviceInformationCollection : List<DeviceInformation>
    {
    }
}

namespace Windows.Devices.Usb
{
    public enum UsbReadOptions { None = 0, AutoClearStall = 1 }

    public enum UsbWriteOptions { None = 0, AutoClearStall = 1 }

    public sealed class UsbDevice : IDisposable
    {
        private readonly Socket _socket;

        private UsbDevice(Socket socket)
        {
            _socket = socket;
            DefaultInterface = new UsbInterface(socket);
        }

        public UsbInterface DefaultInterface { get; private set; }

        /// <summary>Opens the device whose id is the printer stand-in's plain HTTP port.</summary>
        public static async Task<UsbDevice> FromIdAsync(string deviceId)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            await socket.ConnectAsync("127.0.0.1", int.Parse(deviceId, CultureInfo.InvariantCulture));
            return new UsbDevice(socket);
        }

        public void Dispose()
        {
            _socket.Dispose();
        }
    }

    public sealed class UsbInterface
    {
        internal UsbInterface(Socket socket)
        {
            BulkInPipes = new[] { new UsbBulkInPipe(socket) };
            BulkOutPipes = new[] { new UsbBulkOutPipe(socket) };
        }

        public IReadOnlyList<UsbBulkInPipe> BulkInPipes { get; private set; }

        public IReadOnlyList<UsbBulkOutPipe> BulkOutPipes { get; private set; }
    }

    public sealed class UsbBulkInPipe
    {
        internal UsbBulkInPipe(Socket socket)
        {
            InputStream = new SocketInputStream(socket);
        }

        public UsbReadOptions ReadOptions { get; set; }

        public IInputStream InputStream { get; private set; }

        /// <summary>Nothing is buffered on this side of the pipe.</summary>
        public void FlushBuffer()
        {
        }

        public Task ClearStallAsync()
        {
            return Task.CompletedTask;
        }
    }

    public sealed class UsbBulkOutPipe
    {
        internal UsbBulkOutPipe(Socket socket)
        {
            OutputStream = new SocketOutputStream(socket);
        }

        public UsbWriteOptions WriteOptions { get; set; }

        public IOutputStream OutputStream { get; private set; }

        public Task ClearStallAsync()
        {
            return Task.CompletedTask;
        }
    }

    /// <summary>The bulk-in pipe: like a pipe with nothing pending, a read returns 0 after a short wait when no byte has arrived.</summary>
    internal sealed class SocketInputStream : IInputStream
    {
        private const int PendingWaitMicroseconds = 200000;
        private readonly Socket _socket;

        internal SocketInputStream(Socket socket)
        {
            _socket = socket;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            if (!_socket.Poll(PendingWaitMicroseconds, SelectMode.SelectRead))
            {
                return 0;
            }
            return _socket.Receive(buffer, offset, count, SocketFlags.None);
        }
    }

    internal sealed class SocketOutputStream : IOutputStream
    {
        private readonly Socket _socket;

        internal SocketOutputStream(Socket socket)
        {
            _socket = socket;
        }

        public Task<uint> WriteAsync(byte[] bytes)
        {
            return Task.FromResult((uint)_socket.Send(bytes));
        }
    }
}
