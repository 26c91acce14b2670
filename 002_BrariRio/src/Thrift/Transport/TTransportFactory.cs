using Thrift;
using Thrift.Transport;

namespace Thrift.Transport
{
    /// <summary>
    /// Factory class used to create wrapped instance of Transports.
    /// This is used primarily in servers, which get Transports from
    /// a ServerTransport and then may want to mutate them (i.e. create
    /// a BufferedTransport from the underlying base transport)
    /// </summary>
    public class TTransportFactory
    {

  /// <summary>
  /// Default factory 
  /// </summary>
  public TTransportFactory()
  {
  }

  /// <summary>
  /// Return a wrapped instance of the base Transport.
  /// </summary>
  public virtual TTransport GetTransport(TTransport trans)
  {
    //Just return the provided transport, no action by default
    return trans;
  }
    }
}
