/*
 * Base view model for main screens that tracks the user's children and which one is selected. The
 * selected child ID is persisted in local settings and the child list lives in this instance. The
 * current child is held in a static field, so every instance shares it. ReloadData drives the
 * chain: assigning the list picks a selection, and assigning the selection resolves CurrentChild
 * from the list.
 */
using System.Collections.Generic;

using GarviDor.Core.Models.Entity;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarviDor.Core.Models.Params;
using GarviDor.Core;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Services;

namespace GarviDor.ViewModels.Common
{
    public class BaseMainViewModel : BaseValsatoViewModel
    {
        private readonly ILGCodeService _lgCodeService;
        protected readonly IChildService _childService;

        private List<Child> _mainViewChildsList = null;
        /// <summary>
        /// Static, so a selection made through one screen's view model is seen by all the others
        /// until it is replaced.
        /// </summary>
        private static Child _currentChild = null;

        public BaseMainViewModel(IDataSyncService dataSyncService
                                , IScheduleService scheduleService
                                , IChildService childService
                                , ILGCodeService lgCodeService
                                , IMvxMessenger messenger,
                                  IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService, messenger, gAForWebViewService)
        {
            _lgCodeService = lgCodeService;
            _childService = childService;
        }

        public string MainViewSelectedChildId
        {
            get
            {
                return Acr.Settings.Settings.Local.Get<string>("SelectedChildId", null);
            }
            set
            {
                Acr.Settings.Settings.Local.Set("SelectedChildId", value.ToString());
                // Looks the ID up in the current list. If no child matches, CurrentChild becomes
                // null and its getter then returns an empty Child.
                CurrentChild = MainViewChildsList.Find(child => child.ChildId.Equals(MainViewSelectedChildId));
            }
        }

        public List<Child> MainViewChildsList
        {
            get
            {
                return _mainViewChildsList ?? new List<Child>();
            }
            set
            {
                _mainViewChildsList = value;
                if (IsExistChild)
                {
                    // Keeps the saved selection when that child is still in the new list,
                    // otherwise falls back to the first child. For example, saved ID B with list
                    // A, C selects A. A null or empty list leaves both the saved ID and
                    // CurrentChild unchanged.
                    MainViewSelectedChildId = MainViewChildsList.Exists(child => child.ChildId.Equals(MainViewSelectedChildId)) ? MainViewSelectedChildId : MainViewChildsList[0].ChildId;
                }
            }
        }

        public bool IsNotLoggedIn
        {
            get
            {
                return !IsLoggedIn;
            }
        }

        public bool IsNotExistChild
        {
            get
            {
                return !IsExistChild;
            }
        }

        public bool IsExistChild
        {
            get
            {
                return MainViewChildsList != null && MainViewChildsList.Count > 0;
            }
        }

        /// <summary>
        /// LGImage対象用画像一覧Entity
        /// </summary>
        public LGImageManage LGImageManage
        {
            get
            {
                // LGCode must be null or a numeric string, since it is parsed with int.Parse.
                return LGCode == null ? null : _lgCodeService.FindImageByCode(int.Parse(LGCode));
            }
        }

        public Child CurrentChild
        {
            get
            {
                return _currentChild ?? new Child();
            }
            set
            {
                _currentChild = value;
                RaisePropertyChanged(() => CurrentChild);
            }
        }
        
        public virtual void ReloadData()
        {
            // Clearing first means a logged-out user or a failed database read ends up with no
            // children and an empty CurrentChild.
            CurrentChild = null;
            MainViewChildsList = null;
            if (IsLoggedIn)
            {
                var childsResult = TryReadDB(() => _childService.FindAllChildren());
                if (childsResult.Success)
                {
                    MainViewChildsList = childsResult.Value;
                }
            }
        }

        #region UrlRequestをwebViewに送るメッセンジャー送信

        public UrlRequest Request { get; set; }

        public void SendRequest()
        {
            // Publishes whatever Request currently holds, so set it before calling.
            _messenger.Publish(new ReloadUrlMessage(this, Request));
        }

        #endregion
    }
}
