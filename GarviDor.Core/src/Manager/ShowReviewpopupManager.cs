/*
 * Singleton that prepares review popup hooks for web pages: it builds JavaScript that turns a page
 * event into a hidden iframe navigation to a custom scheme, and judges from a child's age in
 * months whether the vaccination popup applies. IsPopupAnniversary is a plain flag kept on the
 * shared instance.
 */
using System;
using GarviDor.Core.Enums;
using MvvmCross.Plugins.Messenger;
using GarviDor.Core.Services;
using MvvmCross.Platform;

namespace GarviDor.Core.Manager
{
    public class ShowReviewpopupManager
    {
        private static ShowReviewpopupManager _singleInstance = new ShowReviewpopupManager();

        private bool _isPopupAnniversary;

        public bool IsPopupAnniversary
        {
            get { return _isPopupAnniversary; }
            set
            {
                if (_isPopupAnniversary == value)
                {
                    return;
                }
                _isPopupAnniversary = value;
            }
        }

        public static ShowReviewpopupManager GetInstance()
        {
            return _singleInstance;
        }

        private ShowReviewpopupManager(){ }



        public string SetJSCodeForEventListener(ReviewpopupTypeEnum type)
        {
            var jsCode = "";

            switch (type)
            {
                case ReviewpopupTypeEnum.Vaccination:
                    jsCode = CreateJSCode("reviewpopup-vaccination", "reviewpopupvaccination");
                    break;

                case ReviewpopupTypeEnum.Maternitygraph:
                    jsCode = CreateJSCode("reviewpopup-maternitygraph", "reviewpopupmaternitygraph");
                    break;

                case ReviewpopupTypeEnum.Diary:
                    jsCode = CreateJSCode("reviewpopup-diary", "reviewpopupdiary");
                    break;

                case ReviewpopupTypeEnum.Anniversary:
                    jsCode = CreateJSCode("reviewpopup-anniversary", "reviewpopupanniversary");
                    break;

            }

            return jsCode;
        }

        /// <summary>
        /// スクリプト作成、
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="schemeName"></param>
        /// <returns></returns>
        private string CreateJSCode(string eventName,string schemeName)
        {
            // Event and scheme names are spliced in unescaped, so they must not contain quotes;
            // the listener sits on the head element and every firing of the event appends another
            // hidden iframe.
            return "javascript:var elem = document.getElementsByTagName('HEAD')[0];"
                      + "elem.addEventListener('" + eventName + "', function (e) {var iframe = document.createElement('iframe');"
                      + "iframe.style.visibility = 'hidden';iframe.style.display = 'none';"
                      + "iframe.src = '"+ schemeName +"://';document.body.appendChild(iframe);}, false);";
        }

        /// <summary>
        /// 指定されたchildIdから、月齢によりレビューポップアップ表示を判定
        /// </summary>
        /// <param name="childId">お子様ID</param>
        /// <returns></returns>
        public bool IsReviewpopupVaccinationByChildMonth(string childId)
        {
            // The child service is resolved from the MvvmCross container on each call, before the
            // ID is checked.
            IChildService service = Mvx.Resolve<IChildService>();

            // Case-sensitive test: an ID without an uppercase C is rejected before any lookup, and
            // a null childId throws here.
            if (!childId.Contains("C"))
            {
                return false;
            }

            var detail = service.GetChildDetail(service.FindById(childId));
            var months = detail.Months;
            // The range is inclusive: 2 and 7 months give true, 1 and 8 give false.
            if (months >= 2 && months <= 7)
            {
                return true;
            }
            return false;
        }
    }
}
