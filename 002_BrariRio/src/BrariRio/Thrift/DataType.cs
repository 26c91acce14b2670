/*
 * Short-valued codes from 0 to 5; the namespace is lower-case thrift, unlike the Thrift namespace
 * used by the protocol types.
 */
namespace BrariRio.thrift
{
    public enum DataType : short
    {
        NORMAL = 0,
        BIN = 1,
        COMPACT = 2,
        JASON = 3,
        SIMPLE_JASON = 4,
        TUPLE = 5,
    }
}
