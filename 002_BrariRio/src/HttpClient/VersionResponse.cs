namespace HttpClient
{
	/// <summary>
	/// The version service's answer about the app, read from its JSON reply. forceUpdate "0" means
	/// the update may be put off; resourceVersion holds the module versions joined by '_'.
	/// </summary>
	public class VersionResponse
	{
		public bool needUpdate;
		public string forceUpdate;
		public string version;
		public string resourceVersion;
		public string notes;
		public string url;
	}
}
