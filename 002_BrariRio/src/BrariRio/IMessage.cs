/*
 * Message with a Header that encodes to bytes, decodes from a slice given by index and count, and
 * dumps to a string.
 */
namespace BrariRio
{
    public interface IMessage
    {
        Header getHeader();

        byte[] encode();

        void decode(byte[] data, int index, int count);

        string dump();
    }
}
