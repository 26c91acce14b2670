/*
 * Handler contract identified by an int ID; requests return a Thrift reply, while info messages
 * return nothing.
 */
namespace BrariRio.ClientAPI
{
    using global::Thrift.Protocol;

    public interface IServlet
    {
        int getID();
        TBase onRequest(TBase request);
        void onInfo(TBase info);
    }
}
