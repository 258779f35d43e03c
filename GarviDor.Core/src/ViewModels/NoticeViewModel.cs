/*
 * Lists grouped notifications and routes a tapped one to a screen. Start reads the groups from the
 * schedule service through TryReadDB and assigns them only if the read succeeds. The selection
 * command picks a web page or screen by notification type and marks the data sync manager dirty
 * for most types. After setIos, a guest who taps a share-result notification sets
 * iosShouldshowAccountExistsPopup instead of navigating, and resetPopupFlag clears that flag
 * again.
 */
using GarviDor.Core.Enums;
using GarviDor.Core.Extentions;
using GarviDor.Core.Manager;
using GarviDor.Core.Services;
using GarviDor.Core.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using Acr.Settings;

namespace GarviDor.Core.ViewModels
{
    public class NoticeViewModel : BaseDataSyncViewModel
    {

        private List<NotificationGroup> _notificationGroup;

        private MvxCommand<NotificationContent> _noticeItemSelectdCommand;
        
        /// <summary>
        /// A plain public field with no change notification; only setIos changes it, and it is read
        /// inside the selection command.
        /// </summary>
        public bool isIos = false;

        /// <summary>
        /// Set by the selection command without raising a notification, so the caller has to read
        /// it after the command runs.
        /// </summary>
        public bool iosShouldshowAccountExistsPopup = false;

        public NoticeViewModel(IDataSyncService dataSyncService,
                               IScheduleService scheduleService,
                               IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, messenger)
        {
        }

        public void setIos()
        {
            isIos = true;
        }

        public void resetPopupFlag()
        {
            iosShouldshowAccountExistsPopup = false;
        }

        public override void Start()
        {
            // Loads the list as soon as the view model starts.
            LoadNotificationList();
        }

        public List<NotificationGroup> NotificationGroup
        {
            get { return _notificationGroup; }
            set
            {
                // Notifies only when the new list differs from the current one by Equals, so
                // re-assigning the same list raises nothing.
                if (!Object.Equals(this._notificationGroup, value))
                {
                    this._notificationGroup = value;
                    this.RaisePropertyChanged(() => NotificationGroup);
                }

            }
        }

        public System.Windows.Input.ICommand NoticeItemSelectedCommand
        {
            get
            {
                this._noticeItemSelectdCommand = _noticeItemSelectdCommand ??
                        new MvxCommand<NotificationContent>((item) =>
                        {
                            // Types not listed below do nothing when tapped.
                            switch (item.NotificationType)
                            {
                                // プリセットメッセージ
                                case (int)NotificationTypeEnum.OperationNotification:
                                    DataSyncManager.GetInstance().IsDirty = true;
                                    // With no link, the health-care input screen opens; otherwise
                                    // the link is appended to the site path and opened in a web
                                    // view.
                                    if (string.IsNullOrEmpty(item.LinkURL))
                                    {
                                        this.ShowViewModel<HealthCareInputViewModel>();
                                    }
                                    else
                                    {
                                        this.ShowViewModel<LGWebViewModel>(
                                            new LGWebViewModel.PageParam("https://www.childcare-portal.example/" + item.LinkURL)
                                        );
                                    }
                                    break;

                                case (int)NotificationTypeEnum.IDLinkNotification:
                                    DataSyncManager.GetInstance().IsDirty = true;

                                    this.ShowViewModel<LGWebViewModel>(
                                        new LGWebViewModel.PageParam("https://www.childcare-portal.example/" + item.LinkURL, "アカウント連携のご案内"));

                                    break;

                                case (int)NotificationTypeEnum.ShareNotification:
                                    DataSyncManager.GetInstance().IsDirty = true;


                                    // Case-insensitive prefix test, so a link starting with
                                    // SharingMessenger/Result also matches; LinkURL must not be
                                    // null here.
                                    if (item.LinkURL.StartsWith("sharingmessenger/result", StringComparison.OrdinalIgnoreCase))
                                    {
                                        //ゲストアカウントの場合
                                        if (Settings.Local.Get<string>("LoginType") == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest))
                                        {
                                            //Androidの場合
                                            if (!isIos)
                                            {
                                                // On Android the dialog is opened by navigation; on
                                                // iOS only the flag is set, and no page opens.
                                                this.ShowViewModel<AccountExistDialogViewModel>();
                                            }
                                            //iosの場合
                                            else
                                            {
                                                iosShouldshowAccountExistsPopup = true;
                                            }
                                        }
                                        else
                                        {
                                            this.ShowViewModel<LGWebViewModel>(
                                                new LGWebViewModel.PageParam("https://www.childcare-portal.example/" + item.LinkURL)
                                            );
                                        }
                                    }
                                    else
                                    {
                                    // Share links that are not results open in a web view no
                                    // matter what the login type is.
                                    this.ShowViewModel<LGWebViewModel>(
                                        new LGWebViewModel.PageParam("https://www.childcare-portal.example/" + item.LinkURL)
                                    );
                                }
                                    break;


                                case (int)NotificationTypeEnum.EventNotification:
                                    // The foreign ID is placed in the scheduleId query value.
                                    // Unlike the other types, this case does not mark the sync
                                    // manager dirty.
                                    this.ShowViewModel<LGWebViewModel>(
                                        new LGWebViewModel.PageParam(String.Format("https://www.childcare-portal.example/EventReservation/Detail?scheduleId={0}", item.ForeignID), "イベント詳細")
                                    );
                                    break;
                            }
                        });
                return this._noticeItemSelectdCommand;
            }
        }

        /// <summary>
        /// 通知詳細を取得する
        /// </summary>
        public void LoadNotificationList()
        {
            // TryReadDB wraps the read; if it fails, the previous list and its bindings stay
            // unchanged.
            ReadResult<List<NotificationGroup>> readResult =
                    TryReadDB(
                        () => _scheduleService.GetNotificationList());
            if (readResult.Success)
            {
                this.NotificationGroup = readResult.Value;
            }
        }

        public void SetReadStatu()
        {
            // Passes each loaded group to the service; NotificationGroup must already be loaded,
            // as iterating a null list throws.
            foreach (NotificationGroup notificationGroup in this.NotificationGroup)
            {
                _scheduleService.SetReadStatu(notificationGroup);
            }

        }

        public async Task UpdateBadgeTotalAsync()
        {
            // Any exception from UpdateBadgeTotal is caught and dropped, so callers never see a
            // failure.
            try
            {
                await UpdateBadgeTotal();
            }
            catch (Exception)
            {
            }

        }

    }
}
