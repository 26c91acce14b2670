/*
 * Converts Thrift objects to and from byte arrays using the compact protocol over an in-memory
 * stream.
 */
using System.Linq;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;

namespace BrariRio.thrift
{
    public static class CompactMarshaller
    {
        public static T deserialize<T>( byte[] payload ) where T : TBase, new()
        {
            MemoryStream transportStream = new MemoryStream( payload );
            TProtocol protocol = new TCompactProtocol( new TStreamTransport( transportStream, transportStream ) );
            // default(T) is null for reference types, so a new instance is built and then filled
            // from the payload.
            T tObject = default( T );
            if ( tObject == null )
                tObject = new T();
            tObject.Read( protocol );
            return tObject;
        }


        public static byte[] serialize<T>( T objectToSerialize ) where T : TBase
        {
            MemoryStream transportStream = new MemoryStream();
            TProtocol protocol = new TCompactProtocol( new TStreamTransport( transportStream, transportStream ) );
            objectToSerialize.Write( protocol );
            // ToArray copies everything written, regardless of the stream's current position.
            return transportStream.ToArray();
        }
    }
}
