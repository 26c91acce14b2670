// Stands in for the Thrift 0.9 C# runtime.
using System.IO;

namespace Thrift.Transport
{
    public class TStreamTransport : TTransport
    {
        protected Stream inputStream;
        protected Stream outputStream;

        public TStreamTransport(Stream inputStream, Stream outputStream)
        {
            this.inputStream = inputStream;
            this.outputStream = outputStream;
        }

        public override bool IsOpen
        {
            get { return true; }
        }

        public override void Open()
        {
        }

        public override void Close()
        {
            if (inputStream != null)
            {
                inputStream.Close();
            }
            if (outputStream != null)
            {
                outputStream.Close();
            }
        }

        /// <summary>
        /// Thrift throws a TTransportException for a null stream here and in Write; this stub skips
        /// that check.
        /// </summary>
        public override int Read(byte[] buf, int off, int len)
        {
            return inputStream.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            outputStream.Write(buf, off, len);
        }

        public override void Flush()
        {
            outputStream.Flush();
        }
    }
}
