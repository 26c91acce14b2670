/*
 * Byte-level handler keyed by an int ID; requests arrive with a dataType, a buffer and a Response
 * object, while info messages get only the dataType and the bytes.
 */
namespace BrariRio
{
    using BrariRio.Message;

    public interface IServlet
    {
        int getID();
        void onRequest(ushort dataType, byte[] requestBuf, Response response);
        void onInfo(ushort dataType, byte[] request);
    }
}
