/*
 * A web view whose string properties each trigger a load when set, so MvvmCross bindings can drive
 * it. HtmlString and GraphString load HTML content against asset base URLs, so relative links
 * resolve inside the app's assets. UrlString loads a file from the Html assets folder, and
 * OuterLinkUrl loads any URL.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Webkit;

namespace GarviDor.Droid.Views
{
	public class MvxWebView : WebView
	{
		private string _urlString;
		private string _htmlString;
		private string _graphString;
		private string _outerLinkUrl;

		public MvxWebView(Context context) : base(context)
		{

		}

		public MvxWebView(Context context, IAttributeSet attrs) : base(context, attrs) 
		{
			
		}

		public string UrlString
		{
			get { return _urlString; }
			set 
			{ 
				_urlString = value;
				LoadUrl("file:///android_asset/Html/" + _urlString);
			}
		}

		public string HtmlString
		{
			get { return _htmlString; }
			set 
			{ 
				// Null or empty values are ignored, so the current page stays in place.
				if(string.IsNullOrEmpty(value))
				{
					return;
				}
				_htmlString = value;
				LoadDataWithBaseURL("file:///android_asset/Html/", _htmlString, "text/html", "UTF-8", null);
			}
		}
		public string GraphString
		{
			get { return _graphString; }
			set 
			{ 
				_graphString = value;
				LoadDataWithBaseURL("file:///android_asset/", _graphString, "text/html", "UTF-8", null);
			}
		}

		public string OuterLinkUrl
		{
			get { return _outerLinkUrl; }
			set 
			{ 
				_outerLinkUrl = value;
				LoadUrl(_outerLinkUrl);
			}
		}
	}
}
