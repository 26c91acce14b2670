/*
 * Does the same byte-array round trip as the binary helper, but with Thrift's compact protocol.
 * The two encodings differ, so bytes written by one helper cannot be read back by the other.
 */
using System.IO;
using Thrift.Protocol;

namespace BrariRio.Thrift
{
	public static class CompactThrift
	{		/// <summary>
		/// Thrift反序列化(紧凑式)
		/// </summary>
		public static T deserialize<T>( byte[] payload ) where T : TBase, new()
		{
			var memStr 	= new MemoryStream( payload );
			var proto 	= new TCompactProtocol( new global::Thrift.Transport.TStreamTransport ( memStr, memStr ));
			
			// The new T is populated by Read starting at offset zero of the caller's array.
			T t			= new T();
			t.Read( proto ); 
			
			return t;
		}
		
		/// <summary>
		/// Thrift序列化(紧凑式)
		/// </summary>
		public static byte[] serialize( TBase objectToSerialize )
		{
			var memStr 	= new MemoryStream();
			var proto 	= new TCompactProtocol( new global::Thrift.Transport.TStreamTransport ( memStr, memStr ));
			
			objectToSerialize.Write( proto );

			// The whole written buffer is copied out; the stream is not reused after this call.
			return memStr.ToArray();
		}
	}
}
