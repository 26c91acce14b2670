using System.Collections.Specialized;
using System.Net;

namespace BrariRio.ClientAPI
{
	/// <summary>
	/// Posts queued log lines to url as forms (package, tag, message) from the thread that calls
	/// run. At most maxLogSize lines wait; past that the oldest is dropped.
	/// </summary>
	class LoggerWorker
	{
		private SizeQueue<string[]> lines;

		public string url { get; set; }

		public LoggerWorker(int maxLogSize)
		{
			lines = new SizeQueue<string[]>(maxLogSize);
		}

		public void log(string package, string prefix, string message)
		{
			lines.Enqueue(new string[] { package, prefix, message });
		}

		public void run()
		{
			WebClient web = new WebClient();
			while (true)
			{
				string[] line = lines.Dequeue();
				NameValueCollection form = new NameValueCollection();
				form.Add("package", line[0]);
				form.Add("tag", line[1]);
				form.Add("message", line[2]);
				try
				{
					web.UploadValues(url, form);
				}
				catch (WebException)
				{
					// A line the log server does not take is dropped.
				}
			}
		}
	}
}
