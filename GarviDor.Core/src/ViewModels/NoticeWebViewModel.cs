/*
 * Holds the URL, title and ID of a notice shown in a web view, and lets the page move on to other
 * view models named by string. Init writes straight to the fields without raising change
 * notifications, while the property setters notify on every assignment. Both Goto methods resolve
 * a view model type by joining this class's namespace with the given name.
 */
using System;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Views;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
    public class NoticeWebViewModel : BaseValsatoViewModel
    {
        private string _htmlFilePath;
        private string _title;
        private string _id;

        public NoticeWebViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService,
            IMvxMessenger messenger, IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService,
            messenger, gAForWebViewService)
        {
        }
        
        public void Init(string url, string title, string id)
        {
            _htmlFilePath = url;
            _title = title;
            _id = id;
        }

        public string HtmlFilePath
        {
            get => _htmlFilePath;
            set
            {
                _htmlFilePath = value;
                RaisePropertyChanged(() => HtmlFilePath);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }
        public string ID
        {
            get => _id;
            set
            {
                _id = value;
                RaisePropertyChanged(() => ID);
            }
        }

        public void GotoGivenUrlWithParam(string viewName, string url, string id, string title, LGWebViewModel.GoBackEnum goBackType)
        {
            // For example, viewName "LGWebViewModel" becomes
            // "GarviDor.Core.ViewModels.LGWebViewModel". Without an assembly name, Type.GetType
            // searches only the calling assembly and the core library, and it returns null when
            // nothing matches.
            var type = Type.GetType(GetType().Namespace + "." + viewName);
            // string.Format fills the {0} placeholder in url with id; for example "notice?id={0}"
            // with id "12" becomes "notice?id=12".
            ShowViewModel(type, new {url = string.Format(url, id), title = title, goBackType = goBackType});
        }
        public void GotoGivenUrlWithNoParam(string viewName)
        {
            var type = Type.GetType(GetType().Namespace + "." + viewName);
            ShowViewModel(type);
        }

        public void GotoAppIDCooperationView()
        {
            ShowViewModel<IDLinkSettingViewModel>(new { title = "アカウント連携" });
        }


        /// <summary>
        /// The constructor sets only url and id; title stays null unless it is assigned afterwards.
        /// </summary>
        public class PageParam
        {
            public PageParam(string url, string id = null)
            {
                this.url = url;
                this.id = id;
            }

            public string url { get; set; }
            public string title { get; set; }
            public string id { get; set; }
        }
    }
}
