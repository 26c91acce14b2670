// Stands in for the Thrift 0.9 C# runtime.
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
    /// <summary>
    /// The End calls that carry nothing on either wire are no-ops here.
    /// </summary>
    public abstract class TProtocol
    {
        protected TTransport trans;

        protected TProtocol(TTransport trans)
        {
            this.trans = trans;
        }

        public abstract void WriteStructBegin(TStruct struc);

        public abstract void WriteStructEnd();

        public abstract void WriteFieldBegin(TField field);

        public virtual void WriteFieldEnd()
        {
        }

        public abstract void WriteFieldStop();

        public abstract void WriteMapBegin(TMap map);

        public virtual void WriteMapEnd()
        {
        }

        public abstract void WriteListBegin(TList list);

        public virtual void WriteListEnd()
        {
        }

        public abstract void WriteBool(bool b);

        public abstract void WriteByte(sbyte b);

        public abstract void WriteI16(short i16);

        public abstract void WriteI32(int i32);

        public abstract void WriteI64(long i64);

        /// <summary>
        /// WriteString and ReadString are not virtual here, unlike Thrift's C# runtime, so a
        /// protocol cannot override their UTF-8 handling.
        /// </summary>
        public void WriteString(string s)
        {
            WriteBinary(Encoding.UTF8.GetBytes(s));
        }

        public abstract void WriteBinary(byte[] b);

        public abstract TStruct ReadStructBegin();

        public abstract void ReadStructEnd();

        public abstract TField ReadFieldBegin();

        public virtual void ReadFieldEnd()
        {
        }

        public abstract TMap ReadMapBegin();

        public virtual void ReadMapEnd()
        {
        }

        public abstract TList ReadListBegin();

        public virtual void ReadListEnd()
        {
        }

        public abstract TSet ReadSetBegin();

        public virtual void ReadSetEnd()
        {
        }

        public abstract bool ReadBool();

        public abstract sbyte ReadByte();

        public abstract short ReadI16();

        public abstract int ReadI32();

        public abstract long ReadI64();

        public abstract double ReadDouble();

        public string ReadString()
        {
            byte[] buf = ReadBinary();
            return Encoding.UTF8.GetString(buf, 0, buf.Length);
        }

        public abstract byte[] ReadBinary();
    }
}
