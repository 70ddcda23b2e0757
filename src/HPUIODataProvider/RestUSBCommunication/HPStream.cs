/*
 * Abstract stream that adds opening a connection by address and timeout, plus single-byte and
 * whole-buffer reads.
 */
using System.IO;

namespace HPUIODataProvider.RestUSBCommunication
{
    public abstract class HPStream : Stream
    {
        public abstract bool OpenConnection(string address, int timeOut);
        public abstract int Read();
        public abstract int Read(byte[] buf);
    }
}
