// Stands in for the Thrift 0.9 C# runtime.
using System.IO;

namespace Thrift.Transport
{
    public abstract class TTransport
    {
        public abstract bool IsOpen { get; }

        public abstract void Open();

        public abstract void Close();

        /// <summary>
        /// Returns how many bytes were read, which may be fewer than len; 0 at the end.
        /// </summary>
        public abstract int Read(byte[] buf, int off, int len);

        public abstract void Write(byte[] buf, int off, int len);

        public virtual void Flush()
        {
        }

        /// <summary>
        /// Reads exactly len bytes, or throws when the input ends first.
        /// </summary>
        public int ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int ret = Read(buf, off + got, len - got);
                if (ret <= 0)
                {
                    throw new EndOfStreamException("Cannot read, the input ended after " + got + " of " + len + " bytes");
                }
                got += ret;
            }
            return got;
        }
    }
}
