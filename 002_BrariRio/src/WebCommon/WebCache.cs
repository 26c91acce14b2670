using System;
using System.Net;
using BrariRio.ClientAPI;
using Thrift.Protocol;

namespace WebCommon
{
	/// <summary>
	/// Blocking client of the web cache, a store of bytes by package and key:
	/// PUT baseUrl?pkg&amp;key&amp;pass stores the body, GET baseUrl?pkg&amp;key gives it back (404
	/// when nothing is stored). A message is stored as its factory index (2 bytes, big-endian), then
	/// its compact Thrift bytes.
	/// </summary>
	public class WebCache
	{
		private IGameMessageFactory factory;

		public WebCache(IGameMessageFactory factory)
		{
			this.factory = factory;
		}

		public bool webPutTMsg(string baseUrl, string pkg, string key, TBase msg, string passCode)
		{
			short index = factory.getIndex(msg);
			if (index < 0)
			{
				return false;
			}
			byte[] data = factory.serialize(msg);
			byte[] body = new byte[data.Length + 2];
			body[0] = (byte)(index >> 8);
			body[1] = (byte)index;
			Array.Copy(data, 0, body, 2, data.Length);
			try
			{
				new WebClient().UploadData(address(baseUrl, pkg, key) + "&pass=" + Uri.EscapeDataString(passCode), "PUT", body);
				return true;
			}
			catch (WebException)
			{
				return false;
			}
		}

		/// <summary>
		/// Null when nothing is stored under the key.
		/// </summary>
		public TBase webGetTMsg(string baseUrl, string pkg, string key)
		{
			byte[] data = webGet(baseUrl, pkg, key);
			if (data == null || data.Length < 2)
			{
				return null;
			}
			byte[] body = new byte[data.Length - 2];
			Array.Copy(data, 2, body, 0, body.Length);
			return factory.create((data[0] << 8) | data[1], body);
		}

		/// <summary>
		/// Null when nothing is stored under the key; a failed request throws WebException.
		/// </summary>
		public byte[] webGet(string baseUrl, string pkg, string key)
		{
			try
			{
				return new WebClient().DownloadData(address(baseUrl, pkg, key));
			}
			catch (WebException ex)
			{
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if (response != null && response.StatusCode == HttpStatusCode.NotFound)
				{
					return null;
				}
				throw;
			}
		}

		private static string address(string baseUrl, string pkg, string key)
		{
			return baseUrl + "?pkg=" + Uri.EscapeDataString(pkg) + "&key=" + Uri.EscapeDataString(key);
		}
	}
}
