// Stand-in for the Windows Runtime's Windows.Storage.Streams (host) and the WinRT stream and task
// extensions (AsStreamForRead, AsTask): the members the product calls on the USB pipes.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.Storage.Streams
{
    public interface IInputStream
    {
        int Read(byte[] buffer, int offset, int count);
    }

    public interface IOutputStream
    {
        Task<uint> WriteAsync(byte[] bytes);
    }

    public sealed class DataWriter
    {
        private readonly IOutputStream _stream;
        private readonly MemoryStream _buffer = new MemoryStream();

        public DataWriter(IOutputStream outputStream)
        {
            _stream = outputStream;
        }

        public void WriteBytes(byte[] value)
        {
            _buffer.Write(value, 0, value.Length);
        }

        /// <summary>Writes what was buffered to the output stream.</summary>
        public Task<uint> StoreAsync()
        {
            byte[] bytes = _buffer.ToArray();
            _buffer.SetLength(0);
            return _stream.WriteAsync(bytes);
        }

        /// <summary>
        /// Does nothing in this stub, unlike WinRT, whose DetachBuffer detaches the writer's buffer
        /// and returns it.
        /// </summary>
        public void DetachBuffer()
        {
        }
    }
}

namespace System.IO
{
    public static class WindowsRuntimeStreamExtensions
    {
        public static Stream AsStreamForRead(this global::Windows.Storage.Streams.IInputStream windowsRuntimeStream)
        {
            return new InputStreamReader(windowsRuntimeStream);
        }

        private sealed class InputStreamReader : Stream
        {
            private readonly global::Windows.Storage.Streams.IInputStream _input;

            internal InputStreamReader(global::Windows.Storage.Streams.IInputStream input)
            {
                _input = input;
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) => _input.Read(buffer, offset, count);
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        /// <summary>
        /// Cancelling the token here only stops waiting on the task, unlike the WinRT extension,
        /// which also asks the underlying operation to cancel.
        /// </summary>
        public static Task<TResult> AsTask<TResult>(this Task<TResult> source, CancellationToken cancellationToken)
        {
            return source.WaitAsync(cancellationToken);
        }
    }
}
