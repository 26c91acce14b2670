// Stand-in for the Kogarasi WebView plug-in: there is no phone web view, so no page ever shows or loads.
using UnityEngine;

namespace Kogarasi.WebView
{
	public interface IWebViewCallback
	{
		void onLoadStart(string url);
		void onLoadFinish(string url);
		void onLoadFail(string url);
	}

	/// <summary>Takes the calls and shows nothing; the callback is never called.</summary>
	public class WebViewBehavior : MonoBehaviour
	{
		public void SetVisibility(bool visibility) { }
		public void SetMargins(int left, int top, int right, int bottom) { }
		public void LoadURL(string url) { }
		public void setCallback(IWebViewCallback callback) { }
	}
}
