// Stands in for the Thrift 0.9 C# runtime.
namespace Thrift.Protocol
{
    public struct TStruct
    {
        public TStruct(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
