/*
 * Singleton holding a static cache of page HTML keyed by UrlEnum, plus string helpers for URLs and
 * HTML. Callers map a URL with GetUrlEnum, test CheckHtmlData, then read with GetHtmlData or store
 * with SetHtmlData; CheckHtmlData is the only place the one-hour expiry is enforced, and it wipes
 * the whole cache once that expiry lapses. DataSyncManager also empties the cache after a
 * successful sync. City information pages have four div blocks emptied before they are cached.
 */
namespace GarviDor.Core.Manager
{
    using System;
    using System.Collections.Generic;
    using GarviDor.Core.Enums;

    public class WebViewManager
    {
        private static WebViewManager _singleInstance = new WebViewManager();

        private static Dictionary<UrlEnum, string> _urlDictionary = new Dictionary<UrlEnum, string>();

        private static readonly string HtmlTitle = "<title>";

        /// <summary>
        /// Starts at midnight UTC of the start day, so the first CheckHtmlData made more than an
        /// hour past that midnight clears the cache.
        /// </summary>
        private static DateTime lastGetTime = DateTime.UtcNow.Date;

        /// <summary>
        /// Seconds; expiry needs strictly more than 3600 to have elapsed.
        /// </summary>
        private static readonly long EXPIRED_TIME = 3600;

        /// <summary>
        /// Opening tags whose inner content is emptied from city information HTML; matching is
        /// exact text, so attribute order, spacing and quoting must agree.
        /// </summary>
        private static readonly string REMOVE_ID_TEXT1 = "<div id=\"ci-news\">";
        private static readonly string REMOVE_ID_TEXT2 = "<div id=\"ci-lgnews\">";
        private static readonly string REMOVE_ID_TEXT3 = "<div id=\"ci-prefnews\">";
        private static readonly string REMOVE_ID_TEXT4 = "<div id=\"ci-parenting\">";

        private string _currentWebViewUrl = "";

        private WebViewManager()
        {
        }

        public static WebViewManager GetInstance()
        {
            return _singleInstance;
        }

        public string CurrentWebViewUrl
        {
            get
            {
                return _currentWebViewUrl;
            }
            set
            {
                if (_currentWebViewUrl == value)
                {
                    return;
                }
                _currentWebViewUrl = value;
            }
        }

        public bool SetCurrentWebViewUrl(string url)
        {
            return false;
        }

        /// <summary>
        /// Only clears: a differing URL resets the stored value to empty, an equal one keeps it,
        /// and the new URL itself is not stored.
        /// </summary>
        public void UpdateCurrentWebViewUrl(string url)
        {
            if(url != _currentWebViewUrl)
            {
                _currentWebViewUrl = "";
            }
        }

        /// <summary>
        /// Reads without an expiry check and indexes directly, so a key not yet stored throws
        /// KeyNotFoundException; UrlNotDefined returns null.
        /// </summary>
        public string GetHtmlData(UrlEnum urlenum)
        {
            string htmldata = null;
            if (urlenum != UrlEnum.UrlNotDefined)
            {
                htmldata = _urlDictionary[urlenum];
                int len = htmldata.Length;
            }
            return htmldata;
        }

        public bool CheckHtmlData(UrlEnum urlenum)
        {
            
            bool ret = false;
            // Expiry is handled before the lookup, so an expired cache answers false for every
            // key.
            if (CheckExpiredTime())
            {
                ClearHtmlData();
                UpdateExpiredTime();
            }
            if (urlenum != UrlEnum.UrlNotDefined)
            {
                ret = _urlDictionary.ContainsKey(urlenum);
            }
            return ret;
        }

        public void SetHtmlData(UrlEnum urlenum, string htmldata)
        {
            if (urlenum != UrlEnum.UrlNotDefined)
            {
                // Each call strips only the first occurrence of its block; later occurrences stay
                // in the text.
                if (urlenum == UrlEnum.UrlTopCityInformation)
                {
                    htmldata = RemoveJavascriptData(htmldata, REMOVE_ID_TEXT1);
                    htmldata = RemoveJavascriptData(htmldata, REMOVE_ID_TEXT2);
                    htmldata = RemoveJavascriptData(htmldata, REMOVE_ID_TEXT3);
                    htmldata = RemoveJavascriptData(htmldata, REMOVE_ID_TEXT4);
                }
                if (_urlDictionary.ContainsKey(urlenum))
                {
                    _urlDictionary[urlenum] = htmldata;
                }
                else
                {
                    _urlDictionary.Add(urlenum, htmldata);
                }
            }
        }

        /// <summary>
        /// Keeps the target opening tag and everything from its matching &lt;/div&gt; onward,
        /// dropping what lies between. Example: &lt;div id="ci-news"&gt;&lt;div
        /// a&gt;x&lt;/div&gt;y&lt;/div&gt;z becomes &lt;div id="ci-news"&gt;&lt;/div&gt;z.
        /// </summary>
        private string RemoveJavascriptData(string htmldata, string target)
        {
            string ret = htmldata;
            int count = 1;
            int head_idx = htmldata.IndexOf(target);
            int tail_idx = head_idx;

            int head_div_idx = -1;
            int tail_div_idx = -1;

            if (head_idx != -1)
            {
                // div文字列で次のdivまたは最後のdivを検索し、<div で開始したdivが見つかると+、
                // </div>で終了したdivが見つかると-。count = 0になったら、その間の内容を取り除く。
                while (true)
                {
                    head_div_idx = htmldata.IndexOf(@"<div ", head_idx + 1);
                    tail_div_idx = htmldata.IndexOf(@"</div>", head_idx + 1);
                    // Both a later "<div " and a later "</div>" must exist at every step;
                    // otherwise the input comes back unchanged, as it also does when the target is
                    // absent.
                    if (head_div_idx == -1 || tail_div_idx == -1) break;
                    if (head_div_idx < tail_div_idx)
                    {
                        count++;
                        head_idx = head_div_idx;
                    }
                    else
                    {
                        count--;
                        if (count == 0)
                        {
                            // tail_idx still holds the target's start, so this keeps the text up
                            // to the end of the opening tag.
                            ret = htmldata.Substring(0, tail_idx + target.Length);
                            ret = ret + htmldata.Substring(tail_div_idx, htmldata.Length - tail_div_idx);
                            break;
                        }
                        head_idx = tail_div_idx;
                    }
                }
            }
            return ret;
        }

        public void ClearHtmlData()
        {
            _urlDictionary.Clear();
        }

        private string ReformUrl(string url)
        {
            string reformUrl = null;

            // Diary is tested first; a URL with neither fragment yields null.
            if (url.Contains("top/diary"))
            {
                reformUrl = "top/diary";
            }
            else if (url.Contains("top/cityinformations"))
            {
                reformUrl = "top/cityinformations";
            }
            return reformUrl;
        }

        public UrlEnum GetUrlEnum(string url, bool fromTab)
        {
            UrlEnum ret = UrlEnum.UrlNotDefined;
            if(url.Contains("top/diary"))
            {
                // Only diary URLs use fromTab: from a tab they map to UrlTopDiary, otherwise to
                // UrlEditDiary.
                if(fromTab)
                {
                    ret = UrlEnum.UrlTopDiary;
                }
                else
                {
                    ret = UrlEnum.UrlEditDiary;
                }
            }
            else if(url.Contains("top/cityinformations"))
            {
                ret = UrlEnum.UrlTopCityInformation;
            }
            return ret;
        }

        public string GetBaseUrl(string url)
        {
            string ret = url;
            // Cuts at the first '{', so "top/diary/{id}" becomes "top/diary/"; without a brace the
            // URL is returned as it is.
            int head_idx = ret.IndexOf('{');
            if (head_idx != -1)
            {
                ret = ret.Remove(head_idx);
            }
            return ret;
        }

        public string GetTitleInHtml(string htmltext)
        {
            string title = "";
            // Case-sensitive, so <TITLE> is not found. Example: "<title>Home</title>" gives
            // "Home"; a missing tag or a missing following '<' gives "".
            int title_index = htmltext.IndexOf(HtmlTitle);
            if (title_index != -1)
            {
                title_index += HtmlTitle.Length;
                int title_tail = htmltext.IndexOf("<", title_index);
                if (title_tail != -1)
                {
                    title = htmltext.Substring(title_index, title_tail - title_index);
                }
            }
            return title;
        }

        private void UpdateExpiredTime()
        {
            lastGetTime = DateTime.UtcNow;
        }

        private bool CheckExpiredTime()
        {
            var now = DateTime.UtcNow;
            //chk server clock roll back during expired duration.
            if (now < lastGetTime)
            {
                return true;
            }

            return (now - lastGetTime).TotalSeconds > EXPIRED_TIME;

        }
    }
}
