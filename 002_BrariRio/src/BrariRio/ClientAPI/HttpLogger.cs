/*
 * Sends log lines through one LoggerWorker on a background thread that every HttpLogger in the
 * process shares. The first instance built creates the worker under logLock with its url and size
 * limit, then starts the thread. Later instances only store their own url and package. Their log
 * calls reach that same worker, tagged with their own package.
 */
using System;
using System.Threading;

namespace BrariRio.ClientAPI
{
	class HttpLogger
	{

		/// <summary>
		/// Size limit given to the worker when the constructor receives no maxLogSize.
		/// </summary>
		private static int MAX_LOG_SIZE		    =   200;
		private static LoggerWorker logWorker	    =   null;
		private static Thread logWorkerThread	    =   null;


		private string _url;
		private string _package;

		// Lock for modifying global values(eg, logWorker, logWorkerThread).
		private static object logLock               = new object();

		public string url
		{
			get {return _url;}
			set {_url = value;}
		}

		public string package
		{
			get {return _package;}
			set {_package = value;}
		}

		public HttpLogger(string url,string package)
		{

			this._url = url;
			this._package = package;

			// Only the first constructor call creates the worker. A later HttpLogger with a
			// different url or size still logs through the first worker's settings.
			lock(HttpLogger.logLock){

				// Only allow on thread to write log to server.
				if(logWorker == null){
					logWorker = new LoggerWorker(MAX_LOG_SIZE);
					logWorker.url = url;
					start();
				}
		
			}

		}

		public HttpLogger(string url,string package, int maxLogSize)
		{

			this._url = url;
			this._package = package;

			lock(HttpLogger.logLock){

				// Only allow on thread to write log to server.
				if(logWorker == null){
					logWorker = new LoggerWorker(maxLogSize);
					logWorker.url = url;
					start();
				}
		
			}

		}

		/// <summary>
		/// Called only while logLock is held and logWorker has just been set. IsBackground lets the
		/// process exit without waiting for this thread.
		/// </summary>
		private void start()
		{

			logWorkerThread = new Thread(new ThreadStart(logWorker.run));
			logWorkerThread.IsBackground = true;
			logWorkerThread.Start();

		}

		public void log(string prefix, string message)
		{

			logWorker.log(package,prefix,message);

		}

		/// <summary>
		/// Manual test: two loggers with different packages share one worker. The long final sleep
		/// keeps the process alive so the background thread has time to send.
		/// </summary>
		static void Main_logger(string []args)
		{

			Console.WriteLine("HttpLog test is ready to run");

			//for Unity, suggest not called this method
			string url		=	"http://logs.example:7890";
			HttpLogger log1	=	new HttpLogger(url,"package-1");
		

			for(int i = 0; i < 20; i++){

				log1.log("log","alpha test message No."+i);
				Console.WriteLine("alpha test message No."+i);
				Thread.Sleep(100);

			}
		
			Console.WriteLine("HttpLog test is ready to quit");

			HttpLogger log2	=	new HttpLogger(url,"package-2");
		

			for(int i = 0; i < 20; i++){
				log2.log("log","beta test message No."+i);
				Console.WriteLine("beta test message No."+i);
				Thread.Sleep(100);
			}

			Console.WriteLine("HttpLog test is ready to quit");
			Thread.Sleep(500000);

		}

	}

}
