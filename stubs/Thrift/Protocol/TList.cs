// Stands in for the Thrift 0.9 C# runtime.
namespace Thrift.Protocol
{
    public struct TList
    {
        public TList(TType elementType, int count) : this()
        {
            ElementType = elementType;
            Count = count;
        }

        public TType ElementType { get; set; }

        public int Count { get; set; }
    }
}
