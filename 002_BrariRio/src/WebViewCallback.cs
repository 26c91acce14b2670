/*
 * Answers web view load start, finish and fail events by doing nothing.
 */
using UnityEngine;
using Kogarasi.WebView;

public class WebViewCallback : IWebViewCallback
{
    public void onLoadStart(string url)
    {}
    
    public void onLoadFinish(string url)
    {}

    public void onLoadFail(string url)
    {}
}
