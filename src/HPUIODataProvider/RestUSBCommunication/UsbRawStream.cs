using System.IO;
using Microsoft.Win32.SafeHandles;

namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Stream over the handle of an opened raw USB device
    /// </summary>
    public class UsbRawStream : Stream
    {
        private FileStream _deviceStream;

        /// <summary>
        /// The device is read and written through its handle alike for either driver, so the product id and the
        /// WinUSB flag only name the device
        /// </summary>
        public UsbRawStream(string productId, bool winUsb)
        {
        }

        /// <summary>
        /// Opens the stream on the device handle
        /// </summary>
        public void Open(SafeFileHandle handle, FileAccess access)
        {
            // A buffer size of 1 keeps FileStream from buffering, so every read and write reaches
            // the device. The isAsync flag must match how the handle was opened.
            _deviceStream = new FileStream(handle, access, 1, handle.IsAsync);
        }

        /// <summary>
        /// Reads and drops what the device still holds from an earlier response
        /// </summary>
        public void EmptyDeviceRespone()
        {
            byte[] buffer = new byte[4096];
            // Stops only at the first read that returns no bytes. Everything read before that is
            // discarded.
            while (_deviceStream.Read(buffer, 0, buffer.Length) > 0)
            {
            }
        }

        public override bool CanRead => _deviceStream.CanRead;
        /// <summary>
        /// A device stream has no position or length, so seeking and sizing throw
        /// NotSupportedException.
        /// </summary>
        public override bool CanSeek => false;
        public override bool CanWrite => _deviceStream.CanWrite;
        public override long Length => throw new System.NotSupportedException();
        public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
        public override void Flush() => _deviceStream.Flush();
        public override int Read(byte[] buffer, int offset, int count) => _deviceStream.Read(buffer, offset, count);
        public override void Write(byte[] buffer, int offset, int count) => _deviceStream.Write(buffer, offset, count);
        public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
        public override void SetLength(long value) => throw new System.NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the FileStream also releases the device handle passed to Open.
                _deviceStream?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
