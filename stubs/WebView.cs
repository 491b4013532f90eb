// Stand-in for the native web view plug-in (Kogarasi.WebView). There is no browser: LoadURL reports
// the start of the load, then its end for a well-formed absolute http(s) URL, or a failure otherwise.
// The margins, the visibility and the last URL are kept for the host to read.
using System;
using UnityEngine;

namespace Kogarasi.WebView
{
    public interface IWebViewCallback
    {
        void OnLoadStart(string url);
        void OnLoadFinish(string url);
        void OnLoadFail(string url);
    }

    public class WebViewBehavior : MonoBehaviour
    {
        IWebViewCallback callback;
        public int marginLeft, marginTop, marginRight, marginBottom;
        public bool visibility;
        public string url = string.Empty;

        public void setCallback(IWebViewCallback callback) { this.callback = callback; }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            marginLeft = left; marginTop = top; marginRight = right; marginBottom = bottom;
        }

        public void SetVisibility(bool visible) { visibility = visible; }

        public void LoadURL(string url)
        {
            this.url = url;
            if (callback == null) return;
            callback.OnLoadStart(url);
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                callback.OnLoadFinish(url);
            else
                callback.OnLoadFail(url);
        }
    }
}
