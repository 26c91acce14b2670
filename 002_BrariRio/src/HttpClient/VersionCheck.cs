using System;
using System.Net;
using System.Threading;
using BrariRio.ClientAPI;
using LitJson;
using Thrift.Protocol;

namespace HttpClient
{
	/// <summary>
	/// Asks the version service on a worker thread; the callback runs on that thread, with null when
	/// no answer could be had.
	/// GET url/version?pkg&amp;os&amp;version gives a JSON VersionResponse; GET
	/// url/resource?pkg&amp;os&amp;module&amp;version gives a message: its factory index (2 bytes,
	/// big-endian), then its compact Thrift bytes.
	/// </summary>
	public class VersionCheck
	{
		private string url;
		private string os;
		private IGameMessageFactory factory;

		public VersionCheck(string url, string os, IGameMessageFactory factory)
		{
			this.url = url;
			this.os = os;
			this.factory = factory;
		}

		/// <summary>
		/// The service is tried up to count times.
		/// </summary>
		public void asynCheckVersion(int count, string pkg, string version, Action<VersionResponse, object> callback, object param)
		{
			string query = url + "/version?pkg=" + Uri.EscapeDataString(pkg) + "&os=" + Uri.EscapeDataString(os)
				+ "&version=" + Uri.EscapeDataString(version);
			ThreadPool.QueueUserWorkItem(delegate
			{
				VersionResponse response = null;
				for (int i = 0; i < count && response == null; i++)
				{
					try
					{
						response = JsonMapper.ToObject<VersionResponse>(new WebClient().DownloadString(query));
					}
					catch (Exception)
					{
						// A failed try (no link, bad reply) leaves response null for the next one.
					}
				}
				callback(response, param);
			});
		}

		public void asynCheckResourceVersion(string pkg, int module, int version, Action<TBase, object> callback, object param)
		{
			string query = url + "/resource?pkg=" + Uri.EscapeDataString(pkg) + "&os=" + Uri.EscapeDataString(os)
				+ "&module=" + module + "&version=" + version;
			ThreadPool.QueueUserWorkItem(delegate
			{
				TBase msg = null;
				try
				{
					byte[] data = new WebClient().DownloadData(query);
					byte[] body = new byte[data.Length - 2];
					Array.Copy(data, 2, body, 0, body.Length);
					msg = factory.create((data[0] << 8) | data[1], body);
				}
				catch (Exception)
				{
					msg = null;
				}
				callback(msg, param);
			});
		}
	}
}
