// Stands in for the Thrift 0.9 C# runtime.
using System;
using System.Collections.Generic;
using Thrift.Transport;

namespace Thrift.Protocol
{
    /// <summary>
    /// Zigzag varints for i16/i32/i64, field ids as a 4-bit delta from the previous one when it
    /// fits, bools folded into the field header, little-endian doubles.
    /// </summary>
    public class TCompactProtocol : TProtocol
    {
        private const byte BOOLEAN_TRUE = 1;
        private const byte BOOLEAN_FALSE = 2;

        // Compact type codes, indexed by TType.
        private static readonly byte[] compactTypes = { 0, 0, 1, 3, 7, 0, 4, 0, 5, 0, 6, 8, 12, 11, 10, 9 };

        // TTypes, indexed by compact type code.
        private static readonly TType[] ttypes = {
            TType.Stop, TType.Bool, TType.Bool, TType.Byte, TType.I16, TType.I32, TType.I64,
            TType.Double, TType.String, TType.List, TType.Set, TType.Map, TType.Struct };

        private Stack<short> lastFields = new Stack<short>();
        private short lastFieldId;
        private TField? booleanField;
        private bool? boolValue;
        private byte[] buf = new byte[10];

        public TCompactProtocol(TTransport trans) : base(trans)
        {
        }

        public override void WriteStructBegin(TStruct struc)
        {
            lastFields.Push(lastFieldId);
            lastFieldId = 0;
        }

        public override void WriteStructEnd()
        {
            lastFieldId = lastFields.Pop();
        }

        /// <summary>
        /// A bool field's header is written by WriteBool, which puts the value in its type.
        /// </summary>
        public override void WriteFieldBegin(TField field)
        {
            if (field.Type == TType.Bool)
            {
                booleanField = field;
            }
            else
            {
                WriteFieldHeader(field, compactTypes[(int)field.Type]);
            }
        }

        private void WriteFieldHeader(TField field, byte type)
        {
            if (field.ID > lastFieldId && field.ID - lastFieldId <= 15)
            {
                WriteByteDirect((byte)((field.ID - lastFieldId) << 4 | type));
            }
            else
            {
                WriteByteDirect(type);
                WriteI16(field.ID);
            }
            lastFieldId = field.ID;
        }

        public override void WriteFieldStop()
        {
            WriteByteDirect(0);
        }

        public override void WriteMapBegin(TMap map)
        {
            if (map.Count == 0)
            {
                WriteByteDirect(0);
            }
            else
            {
                WriteVarint((uint)map.Count);
                WriteByteDirect((byte)(compactTypes[(int)map.KeyType] << 4 | compactTypes[(int)map.ValueType]));
            }
        }

        public override void WriteListBegin(TList list)
        {
            WriteCollectionBegin(list.ElementType, list.Count);
        }

        private void WriteCollectionBegin(TType elementType, int size)
        {
            if (size <= 14)
            {
                WriteByteDirect((byte)(size << 4 | compactTypes[(int)elementType]));
            }
            else
            {
                WriteByteDirect((byte)(0xf0 | compactTypes[(int)elementType]));
                WriteVarint((uint)size);
            }
        }

        public override void WriteBool(bool b)
        {
            byte type = b ? BOOLEAN_TRUE : BOOLEAN_FALSE;
            if (booleanField != null)
            {
                WriteFieldHeader(booleanField.Value, type);
                booleanField = null;
            }
            else
            {
                WriteByteDirect(type);
            }
        }

        public override void WriteByte(sbyte b)
        {
            WriteByteDirect((byte)b);
        }

        public override void WriteI16(short i16)
        {
            WriteI32(i16);
        }

        public override void WriteI32(int i32)
        {
            WriteVarint((uint)(i32 << 1 ^ i32 >> 31));
        }

        public override void WriteI64(long i64)
        {
            WriteVarint((ulong)(i64 << 1 ^ i64 >> 63));
        }

        public override void WriteBinary(byte[] b)
        {
            WriteVarint((uint)b.Length);
            trans.Write(b, 0, b.Length);
        }

        private void WriteByteDirect(byte b)
        {
            buf[0] = b;
            trans.Write(buf, 0, 1);
        }

        private void WriteVarint(ulong n)
        {
            int size = 0;
            while (n > 0x7f)
            {
                buf[size++] = (byte)(n & 0x7f | 0x80);
                n >>= 7;
            }
            buf[size++] = (byte)n;
            trans.Write(buf, 0, size);
        }

        public override TStruct ReadStructBegin()
        {
            lastFields.Push(lastFieldId);
            lastFieldId = 0;
            return new TStruct("");
        }

        public override void ReadStructEnd()
        {
            lastFieldId = lastFields.Pop();
        }

        public override TField ReadFieldBegin()
        {
            byte header = ReadByteDirect();
            if (header == 0)
            {
                return new TField("", TType.Stop, 0);
            }
            int delta = header >> 4;
            short id = delta == 0 ? ReadI16() : (short)(lastFieldId + delta);
            TField field = new TField("", GetTType(header), id);
            if (field.Type == TType.Bool)
            {
                boolValue = (header & 0x0f) == BOOLEAN_TRUE;
            }
            lastFieldId = id;
            return field;
        }

        public override TMap ReadMapBegin()
        {
            int size = ReadSize();
            byte types = size == 0 ? (byte)0 : ReadByteDirect();
            return new TMap(GetTType((byte)(types >> 4)), GetTType(types), size);
        }

        public override TList ReadListBegin()
        {
            byte sizeAndType = ReadByteDirect();
            int size = sizeAndType >> 4;
            if (size == 15)
            {
                size = ReadSize();
            }
            return new TList(GetTType(sizeAndType), size);
        }

        public override TSet ReadSetBegin()
        {
            TList list = ReadListBegin();
            return new TSet(list.ElementType, list.Count);
        }

        /// <summary>
        /// A bool field's value came with its header; a bool in a list or map is one byte.
        /// </summary>
        public override bool ReadBool()
        {
            if (boolValue != null)
            {
                bool b = boolValue.Value;
                boolValue = null;
                return b;
            }
            return ReadByteDirect() == BOOLEAN_TRUE;
        }

        public override sbyte ReadByte()
        {
            return (sbyte)ReadByteDirect();
        }

        public override short ReadI16()
        {
            return (short)ReadI32();
        }

        public override int ReadI32()
        {
            uint n = (uint)ReadVarint();
            return (int)(n >> 1) ^ -(int)(n & 1);
        }

        public override long ReadI64()
        {
            ulong n = ReadVarint();
            return (long)(n >> 1) ^ -(long)(n & 1);
        }

        public override double ReadDouble()
        {
            trans.ReadAll(buf, 0, 8);
            long bits = 0;
            for (int i = 7; i >= 0; i--)
            {
                bits = bits << 8 | buf[i];
            }
            return BitConverter.Int64BitsToDouble(bits);
        }

        public override byte[] ReadBinary()
        {
            byte[] b = new byte[ReadSize()];
            trans.ReadAll(b, 0, b.Length);
            return b;
        }

        private int ReadSize()
        {
            ulong size = ReadVarint();
            if (size > int.MaxValue)
            {
                throw new TProtocolException("Size out of range: " + size);
            }
            return (int)size;
        }

        private byte ReadByteDirect()
        {
            trans.ReadAll(buf, 0, 1);
            return buf[0];
        }

        private ulong ReadVarint()
        {
            ulong n = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = ReadByteDirect();
                n |= (ulong)(b & 0x7f) << shift;
                if ((b & 0x80) == 0)
                {
                    return n;
                }
            }
        }

        private static TType GetTType(byte type)
        {
            type &= 0x0f;
            if (type >= ttypes.Length)
            {
                throw new TProtocolException("Unknown compact type " + type);
            }
            return ttypes[type];
        }
    }
}
