/*
 * Lets the user choose to enter a baby or a child next, or skip ahead, during new-account setup or
 * profile registration. Its texts and layout flag are derived on each read from `Init`'s flags,
 * the `IsFromNewAccountKey` setting and the size of `NewAccountChildRegisterViewModel`'s static
 * child list. The child command moves that class's shared cursor before navigating. The skip
 * command trims the list past the cursor and clears unregistered baby info, then either hands off
 * to backup settings or saves directly.
 */
namespace GarviDor.Core.ViewModels
{
    using System;
    using System.Windows.Input;
    using Acr.Settings;
    using GarviDor.Core.Enums;
    using GarviDor.Core.Http;
    using GarviDor.Core.Services;
    using GarviDor.Core.Utils;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.Messenger;

    public class SelectBabyOrChildViewModel : LoginCommonViewModel
    {
        private string _title;
        private bool _isFromMebyoPage = false;
        private bool _isFromProfileRegister = false;
        private bool _selectBabyOrChildLinearVisiable = false;
        private string _skipOrFinishText = "登録しないで次へ";
        private string _selectBabyOrChildText = "続いて、\n登録するお子さまを選んでください";

        /// <summary>
        /// The skip command sets this before saving and clears it afterwards, so the view can show
        /// progress.
        /// </summary>
        protected bool _isConnecting = false;

        public SelectBabyOrChildViewModel(
            IDataSyncService dataSyncService,
            IScheduleService scheduleService,
            ILGCodeService lGCodeService,
            IMvxMessenger messenger) :
            base(dataSyncService, scheduleService, lGCodeService, messenger)
        { }

        /// <summary>
        /// The child page calls this with a title and `isFromMebyoPage`. `isFromProfileRegister`
        /// keeps its default of false unless a caller passes it.
        /// </summary>
        public void Init(string title, bool isFromMebyoPage = false, bool isFromProfileRegister = false)
        {
            _title = title;
            this._isFromMebyoPage = isFromMebyoPage;
            this._isFromProfileRegister = isFromProfileRegister;
        }

        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// ヘッダータイトル
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// どのページからのアクセスか
        /// </summary>
        public bool IsFromMebyoPage
        {
            get { return this._isFromMebyoPage; }

            set
            {
                this._isFromMebyoPage = value;
                RaisePropertyChanged(() => IsFromMebyoPage);
            }
        }

        /// <summary>
        /// マイページからのアクセスか
        /// </summary>
        public bool IsFromProfileRegister
        {
            get { return _isFromProfileRegister; }

            set
            {
                _isFromProfileRegister = value;
                RaisePropertyChanged(() => IsFromProfileRegister);
            }
        }

        /// <summary>
        ///  お子さましか選択できないので、ベビー選択のレイアウト表示しない
        /// </summary>
        public bool SelectBabyOrChildLinearVisiable
        {
            get
            {
                // プロフィールからお子さま登録の場合、ベビー選択のレイアウトを表示しない
                if (IsFromProfileRegister)
                {
                    _selectBabyOrChildLinearVisiable = false;
                } else if (NewAccountChildRegisterViewModel._childList.Count > 0)
                {
                    _selectBabyOrChildLinearVisiable = true;
                }

                return _selectBabyOrChildLinearVisiable;
            }

            set
            {
                _selectBabyOrChildLinearVisiable = value;
                RaisePropertyChanged(() => SelectBabyOrChildLinearVisiable);
            }
        }

        private bool isNewAccount
        {
            get
            { 
                // Defaults to false when the key is absent.
                return Settings.Local.Get("IsFromNewAccountKey", false);
            }
        }

        /// <summary>
        /// 下部ボタンのテキスト
        /// </summary>
        public string SkipOrFinishText
        {
            get
            {
                // 新規登録（本人認証以上）      マイページからの遷移    ：　登録しないで次へ
                // 新規登録（本人認証以上）     すくすくページからの遷移  ：　登録完了して次へ
                if (isNewAccount && !IsFromMebyoPage)
                {
                    if (IsFromProfileRegister)
                    {
                        _skipOrFinishText = "登録しないで次へ";
                    } else
                    {
                        _skipOrFinishText = "登録完了して次へ";
                    }
                } else if (!isNewAccount || IsFromMebyoPage)
                {
                    // ログイン中かつすくすくからのアクセス :   登録しないで使いはめる
                    // ログイン中かつマイページからのアクセス    :   登録しないで使いはめる
                    if (IsFromProfileRegister || NewAccountChildRegisterViewModel._childList.Count == 0)
                    {
                        _skipOrFinishText = "登録しないで使い始める";
                    } else
                    {
                        _skipOrFinishText = "登録完了して使い始める";
                    }
                }

                return _skipOrFinishText;
            }

            set
            {
                _skipOrFinishText = value;
                RaisePropertyChanged(() => SkipOrFinishText);
            }
        }

        public string SelectBabyOrChildText
        {
            get
            {
                // Profile registration keeps the initial two-line prompt. Once any child is
                // stored, a one-line prompt is used. Otherwise the last assigned value is
                // returned.
                if (IsFromProfileRegister)
                {
                    _selectBabyOrChildText = "続いて、\n登録するお子さまを選んでください";
                } else if (NewAccountChildRegisterViewModel._childList.Count > 0)
                {
                    _selectBabyOrChildText = "登録するお子さまを選んでください";
                }

                return _selectBabyOrChildText;
            }

            set
            {
                _selectBabyOrChildText = value;
                RaisePropertyChanged(() => SelectBabyOrChildText);
            }
        }

        /// <summary>
        /// 通信中
        /// </summary>
        public bool IsConnecting
        {
            get { return _isConnecting; }
            set
            {
                _isConnecting =	value;
                RaisePropertyChanged(() => IsConnecting);
            }
        }

        #region Private Methods

        /// <summary>
        /// ベビー登録ビューへ遷移
        /// </summary>
        private ICommand _openBabyRegisterViewCommand;

        public ICommand OpenBabyRegisterViewCommand
        {
            get
            {
                _openBabyRegisterViewCommand = _openBabyRegisterViewCommand ?? new MvxCommand(() =>
                    {
                        // Only `isFromMebyoPage` is forwarded, so the baby page does not receive
                        // the profile-registration flag.
                        ShowViewModel<NewAccountBabyRegisterViewModel>(
                            new { isFromMebyoPage = _isFromMebyoPage });
                    });
                return _openBabyRegisterViewCommand;
            }
        }

        /// <summary>
        /// お子さま登録ビューへ遷移
        /// </summary>
        private ICommand _openChildRegisterViewCommand;

        public ICommand OpenChildRegisterViewCommand
        {
            get
            {
                _openChildRegisterViewCommand = _openChildRegisterViewCommand ?? new MvxCommand(() =>
                    {
                        // Steps the shared cursor forward if the user had gone back, so the child
                        // form opens on the slot they left rather than the one before it.
                        NewAccountChildRegisterViewModel.ChildIndexNum();
                        ShowViewModel<NewAccountChildRegisterViewModel>(
                            new { isFromMebyoPage = _isFromMebyoPage });
                    });
                return _openChildRegisterViewCommand;
            }
        }

        /// <summary>
        ///　性別管理下部のスキップして　　完了して次へ行く
        /// </summary>
        private ICommand _skipSelectBabyOrChildPageCommand;

        public ICommand SkipSelectBabyOrChildPageCommand
        {
            get
            {
                _skipSelectBabyOrChildPageCommand = _skipSelectBabyOrChildPageCommand ?? new MvxCommand(async () =>
                    {
                        // Called without `isChildView`, so the entry under the cursor is kept.
                        // Example: with 3 entries and cursor 1, entries 0 and 1 remain.
                        NewAccountChildRegisterViewModel.RemoveTemporaryData();

                        if (!NewAccountBabyRegisterViewModel._hasRegistered)
                        {
                            NewAccountBabyRegisterViewModel._newAccountBabyInfo = null;
                        }

                        // This is the same branch as the child page's finish command. A
                        // new-account flow outside the Mebyo page defers saving to the
                        // backup-settings screen.
                        if (Settings.Local.Get("IsFromNewAccountKey", false) &&
                            !_isFromMebyoPage)
                        {
                            ShowViewModel<LoginNewAccountViewModel>(
                                new { title = "バックアップ設定" });
                        } else
                        {
                            // ベビー情報の追加,通知のリスケジュールを行う
                            IsConnecting = true;

                            if (!await SaveDataAsync())
                            {
                                // ダイアログ表示
                                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog( "", 
                                    "登録に失敗しました。\r\n", () =>
                                {
                                    // 　OK押下
                                });
                            }

                            // Cleared after the save attempt in both outcomes, including after a
                            // failure dialog is requested.
                            IsConnecting = false;
                        }
                    });
                return _skipSelectBabyOrChildPageCommand;
            }
        }

        #endregion
    }
}
