/*
 * Base view model for main screens that keeps a list of children, a selected child id stored in
 * local settings, and a current child held in a static field, so instances with the same
 * TParameter share it. Setting the list picks a selection, and setting the selection resolves
 * CurrentChild from the list. ReloadData clears both and, when logged in, refills the list through
 * TryReadDB. SendRequest publishes the Request through the messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Acr.Settings; 
using GarviDor.Core;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Models.Params;
using MvvmCross.Plugin.Messenger;

namespace GarviDor.ViewModels.Common
{
    public abstract class BaseMainViewModel<TParameter> : BaseValsatoViewModel<TParameter> where TParameter : class
    {
        ILGCodeService _lgCodeService;
        protected readonly IChildService _childService;

        private List<Child> _mainViewChildsList;

        public BaseMainViewModel(IDataSyncService dataSyncService,
                                 IScheduleService scheduleService,
                                 IChildService childService,
                                 ILGCodeService lgCodeService,
								 IMvxMessenger messenger,
                                 IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService, messenger, gAForWebViewService)
        {
            _lgCodeService = lgCodeService;
            _childService = childService;
        }

        public string MainViewSelectedChildId
        {
            get => Settings.Local.Get<string>("SelectedChildId");
            set
			{
                Settings.Local.Set("SelectedChildId", value.ToString());
                // Find returns null when no child has this id, and the CurrentChild getter then
                // yields a new empty Child.
                CurrentChild = MainViewChildsList.Find(child => child.ChildId.Equals(MainViewSelectedChildId));
            }
        }

        public List<Child> MainViewChildsList
        {
            get => _mainViewChildsList ?? new List<Child>();
            set
            {
                _mainViewChildsList = value;
                if (IsExistChild)
                {
                    // Keeps the stored id if it is still in the list, else falls back to the first
                    // child. For example, stored "B" with list [A, B] stays "B", while list [A, C]
                    // selects "A".
                    MainViewSelectedChildId = MainViewChildsList.Exists(child => child.ChildId.Equals(MainViewSelectedChildId)) ? MainViewSelectedChildId : MainViewChildsList[0].ChildId;
                }
            }
        }

        public bool IsNotLoggedIn => !IsLoggedIn;
        public bool IsNotExistChild => !IsExistChild;
        public bool IsExistChild => MainViewChildsList != null && MainViewChildsList.Count > 0;

        public LGImageManage LGImageManage
        {
            get
            {
                if (LGCode != null)
                {
                    // int.Parse throws if LGCode is not an integer string.
                    return _lgCodeService.FindImageByCode(int.Parse(LGCode));
                }
                return null;
            }
        }

        /// <summary>
        /// Static in a generic class, so there is one value per closed TParameter type.
        /// </summary>
        static Child _currentChild;

        public Child CurrentChild
        {
            get => _currentChild ?? new Child();
            set
            {
                _currentChild = value;
				RaisePropertyChanged(() => CurrentChild);
            }
        }

        public virtual void ReloadData()
        {
            // Clearing first means a logged-out state or a failed read leaves no current child and
            // an empty list. Setting the list to null skips selection, because IsExistChild sees
            // the getter's empty list.
            CurrentChild = null;
            MainViewChildsList = null;
            if (IsLoggedIn)
            {
                var childsResult = TryReadDB(() =>
                {
                    return _childService.FindAllChildren();
                });
                if (childsResult.Success)
                {
                    MainViewChildsList = childsResult.Value;
                }
            }
        }

		public UrlRequest Request { get; set; }
        public void SendRequest()
        {
            _messenger.Publish(new ReloadUrlMessage(this, Request));
        }
    }
}
