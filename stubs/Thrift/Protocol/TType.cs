// Stands in for the Thrift 0.9 C# runtime.
namespace Thrift.Protocol
{
    /// <summary>
    /// The binary protocol's wire codes; the compact protocol maps them to its own.
    /// </summary>
    public enum TType : byte
    {
        Stop = 0,
        Bool = 2,
        Byte = 3,
        Double = 4,
        I16 = 6,
        I32 = 8,
        I64 = 10,
        String = 11,
        Struct = 12,
        Map = 13,
        Set = 14,
        List = 15,
    }
}
