/*
 * Converts Thrift-generated objects to and from byte arrays using the binary protocol. Each call
 * wraps one MemoryStream in a stream transport that uses it as both input and output.
 */
using System.IO;
using Thrift.Protocol;

namespace BrariRio.Thrift
{
	public static class BinThrift
	{		/// <summary>
		/// Thrift反序列化(二进制)
		/// </summary>
		public static T deserialize<T>( byte[] payload ) where T : TBase, new()
		{
			var memStr 	= new MemoryStream( payload );
            var proto = new TBinaryProtocol(new global::Thrift.Transport.TStreamTransport(memStr, memStr));
			
			// T needs a public parameterless constructor. Read then fills the fresh instance's
			// fields from the start of payload.
			T t			= new T();
			t.Read( proto ); 
			
			return t;
		}
		
		/// <summary>
		/// Thrift序列化(二进制)
		/// </summary>
		public static byte[] serialize( TBase objectToSerialize )
		{
			var memStr 	= new MemoryStream();
            var proto = new TBinaryProtocol(new global::Thrift.Transport.TStreamTransport(memStr, memStr));
			
			objectToSerialize.Write( proto );

			// ToArray returns everything Write put into the stream, whatever the stream's current
			// position.
			return memStr.ToArray();
		}
	}
}
