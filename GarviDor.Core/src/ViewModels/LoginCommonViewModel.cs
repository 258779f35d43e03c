/*
 * Base view model for the login screens: it opens the web login per provider, runs Apple sign-in,
 * and turns a server login into navigation. SignInAppleID stores the Apple user ID and passes the
 * authorization code to OpenIDLogin. OpenIDLogin records the token and provider, calls the server,
 * then routes. A known user either hits the account-exists case, when the new-account flow flag is
 * set, or gets a forced data sync and the main screen. An unknown user goes to the Twitter closing
 * page, the saved-profile path or profile entry. iOS callers pass isForIos, read
 * iosShouldshowAccountExistsPopup, then clear it with resetPopupFlag.
 */
using MvvmCross.Core.ViewModels;
using System;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;
using GarviDor.Core.Http;
using System.Collections.Generic;
using GarviDor.Core.Enums;
using Acr.Settings;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Manager;
using Plugin.Badge.Abstractions;
using MvvmCross.Platform;
using GarviDor.Core.Views.Params;
using GarviDor.Core.Services.Interfaces;

namespace GarviDor.Core.ViewModels
{
	public class LoginCommonViewModel : BaseDataSyncViewModel
	{
		/// <summary>
		/// Optional and left null when the container supplies none; only SignInAppleID uses it.
		/// </summary>
		private IAppleIDAuthService AppleIDAuthService { get; }
		/// <summary>
		/// Maps a city name to its code; filled once by InitLGItemList and read by ChooseLGCommand.
		/// </summary>
		public Dictionary<string, string> LGItemList;
		public bool isIos = false;
		/// <summary>
		/// OpenIDLogin sets this instead of navigating when an iOS caller finds the account already
		/// exists; the view reads it and clears it through resetPopupFlag.
		/// </summary>
		public bool iosShouldshowAccountExistsPopup = false;

        public LoginCommonViewModel(
            IDataSyncService dataSyncService,
            IScheduleService scheduleService,
           ILGCodeService lGCodeService,
            IMvxMessenger messenger,
            IAppleIDAuthService appleIDAuthService = null)
            : base(dataSyncService, scheduleService, messenger)
        {
            AppleIDAuthService = appleIDAuthService;
        }

        public void setIos(){
            isIos = true;
        }

        public void resetPopupFlag(){
            iosShouldshowAccountExistsPopup = false;
        }

        public override void Start()
        {
            base.Start();
            
        }
        public override Task Initialize()
        {
            // Builds the city map before base initialization, so ChooseLGCommand can look names up
            // once the view is shown.
            InitLGItemList();
            return base.Initialize();
        }
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }


        private bool _Islorrimex;
        public bool Islorrimex
        {
            get { return _Islorrimex; }
            set
            {
                _Islorrimex = value;
                RaisePropertyChanged(() => Islorrimex);
            }
        }

        public void InitLGItemList()
        {
            // Keeps the first map when Initialize runs more than once.
            if (LGItemList != null)
            {
                return;
            }
            LGItemList = new Dictionary<string, string>
            {
                { "海南市", "30202" },
            };
        }

        /// <summary>
        /// Each of the three login commands copies this into its WebLoginParam, so it must be set
        /// before any of them executes.
        /// </summary>
        protected bool _isNewAccount;
		public bool IsNewAccount
		{
			get { return _isNewAccount; }
			set
			{
				_isNewAccount = value;
				RaisePropertyChanged(() => IsNewAccount);
			}
		}

		protected int _loginType;
		public int LoginType
		{
			get { return _loginType; }
			set
			{
				// Skips the notification when the type is unchanged, e.g. a second login with the
				// same provider.
				if (_loginType == value)
				{
					return;
				}
				_loginType = value;
				RaisePropertyChanged(() => LoginType);
			}
		}

		protected MvxCommand _openMailAddressLoginCommand;
		public System.Windows.Input.ICommand OpenMailAddressLoginCommand
		{
			get
			{
				// Created on first access and reused, so bindings always get the same command
				// instance; the two commands below follow the same pattern.
				_openMailAddressLoginCommand = _openMailAddressLoginCommand ??
					new MvxCommand(() =>
					{
						ShowViewModel<WebLoginViewModel>(new WebLoginViewModel.WebLoginParam
						{
							isNewAccount = _isNewAccount,
							loginType = (int)LoginTypeEnum.MailAddress,
						});
					});
				return _openMailAddressLoginCommand;
			}
		}

		protected MvxCommand _openLunaIDLoginCommand;
		public System.Windows.Input.ICommand OpenLunaIDLoginCommand
		{
			get
			{
				_openLunaIDLoginCommand = _openLunaIDLoginCommand ??
					new MvxCommand(() =>
					{
						ShowViewModel<WebLoginViewModel>(new WebLoginViewModel.WebLoginParam
						{
							isNewAccount = _isNewAccount,
							loginType = (int)LoginTypeEnum.LunaID,
						});
					});
				return _openLunaIDLoginCommand;
			}
		}

		protected MvxCommand _openUidLoginCommand;
		public System.Windows.Input.ICommand OpenUidLoginCommand
		{
			get
			{
				_openUidLoginCommand = _openUidLoginCommand ??
					new MvxCommand(() =>
					{
						ShowViewModel<WebLoginViewModel>(new WebLoginViewModel.WebLoginParam
						{
							isNewAccount = _isNewAccount,
							loginType = (int)LoginTypeEnum.UID,
						});
					});
				return _openUidLoginCommand;
			}
		}

        protected MvxCommand<string> _chooseLGCommand;
        public System.Windows.Input.ICommand ChooseLGCommand
        {
            get
            {
                _chooseLGCommand = _chooseLGCommand ??
                    new MvxCommand<string>((cityName) =>
                    {
                        // The dictionary indexer throws KeyNotFoundException for a name missing
                        // from LGItemList; a name mapped to any other code does nothing.
                        if (LGItemList[cityName] == "30202")
                        {
                            // Stored as the string "True", the output of bool.ToString(), before
                            // the web auth view opens.
                            Settings.Local.Set("SettingServiceKey_IsTelbeDexShiIDLogin", true.ToString());
                            ShowViewModel<WebAuthWebViewModel>(new WebAuthWebViewModel.WebAuthWebParam
                            {
                                url = "https://login.example/LocalId/Login",
                            });
                        }
                    });
                return _chooseLGCommand;
            }
        }

        private string _token;
		public string Token
		{
			get { return _token; }
			set
			{
				if (_token == value) return;
				_token = value;
				RaisePropertyChanged(() => Token);
			}
		}

		private string _tokenSecret;
		public string TokenSecret
		{
			get { return _tokenSecret; }
			set
			{
				if (_tokenSecret == value) return;
				_tokenSecret = value;
				RaisePropertyChanged(() => TokenSecret);
			}
		}

		public string AppleUserId
		{
			get
			{
		
				// Read from secret storage on every access rather than cached in a field.
				return _secretDataUtil.Get("SecretData_AppleUserID");
			}
			set
			{
				// Assigning null deletes the stored ID instead of writing a null value.
				if (value == null)
				{
					_secretDataUtil.Remove("SecretData_AppleUserID");
					return;
				}
		
				_secretDataUtil.Set("SecretData_AppleUserID", value);
			}
		}

		/// <summary>
		/// Returns true only when OpenIDLogin reports a completed sync; a null account or any
		/// exception yields false.
		/// </summary>
		public async Task<bool> SignInAppleID(bool isForIos)
        {
            bool result = false;
            try
            {
                AppleAuthAccount account = await AppleIDAuthService.SignInAsync();
                if (account != null)
                {
                    // Persisted before the server login, so the ID stays stored even if
                    // OpenIDLogin fails.
                    AppleUserId = account.UserId;

					LoginRequest request = new LoginRequest
						{
                            Token = account.AuthorizationCode,
                        };

                    // The authorization code travels as the request token, and TokenSecret stays
                    // null.
                    result =  await OpenIDLogin(request, (int)LoginTypeEnum.Apple, isForIos);
                }
            }
            catch(Exception e)
            {
                            // Any exception ends here, including one thrown by OpenIDLogin's
                            // server call, which that method does not catch. Its message is shown
                            // and result stays false.
                            var dialog = Mvx.Resolve<IDialogUtil>();
                            dialog.ShowConfirmDialog(
                                "",
                                e.Message,
                                () =>
                                {
                                }
                            );
                           
            }
            return result;
        }


		/// <summary>
		/// isSuccess becomes true on one path only: Status true, Data present, a UserID, not in the
		/// new-account flow, and a force sync returning OK. Every other branch navigates or shows a
		/// dialog and returns false. Exceptions reach the caller after finally has reset
		/// IsConnecting.
		/// </summary>
		public async Task<bool> OpenIDLogin(LoginRequest bodyRequest, int type, bool isForIos = false)
		{
            bool isSuccess = false;
			IsConnecting = true;
			try
			{
				// Request values are copied into the bindable properties before the call, so they
				// remain set even when the login fails.
				Token = bodyRequest.Token;
				TokenSecret = bodyRequest.TokenSecret;
				LoginType = type;

				// 最後にログインしたプロバイダの保持
				Settings.Local.Set("LoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));

				// 最後にログインした通常のプロバイダの保持
				Settings.Local.Set("OldLoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));

				LoginResponse res = await _dataSyncService.OpenIDLoginAsync(bodyRequest, type);

				if (res.Status)
				{
					// Status true with null Data falls through with no navigation and returns
					// false.
					if (res.Data != null)
					{
						AccessTokenForWEB = res.Data.AccessTokenForWEB;
						SessionIDForWEB = res.Data.SessionID;
						AccessToken = res.Data.AccessToken;

						if (res.Data.UserID != null)
						{
							// The flag defaults to false when it was never stored; true means the
							// user came through the new-account flow but the server already knows
							// this ID.
							if (Settings.Local.Get<bool>("IsFromNewAccountKey", false))
							{
	                            // iOS callers get a flag instead of navigation, so the view can
	                            // show its own popup.
	                            if(isForIos){
	                            this.iosShouldshowAccountExistsPopup = true;
	                            } else {
								ShowViewModel<AccountExistDialogViewModel>();
	                            }
							}
							else
							{
								// ユーザー情報が取得できた場合

								DataSyncManager.GetInstance().IsDirty = true;
								// ユーザーIDがあれば強制データ同期
								IDCooperationRequest request = new IDCooperationRequest
								{
									Token = AccessToken
								};
								// Uses the AccessToken just received and is awaited before the
								// forced sync starts.
								await GetIDCooperationInfoList(request);

								// Forces a sync after marking the manager dirty; only
								// HttpResultEnum.OK counts as success, and the failure dialog
								// appends the enum name of result.
								HttpResultEnum result = await DataSync(SyncTypeEnum.ForceSync);

								isSuccess = (result == HttpResultEnum.OK);

								if (!isSuccess)
								{
								var dialog = Mvx.Resolve<IDialogUtil>();
										dialog.ShowConfirmDialog(
											"",
											 "データ同期に失敗しました。" + "\r\n" + result,
											() =>
											{
											}
										);
								}
								else
								{
									ShowViewModel<MainViewModel>();
								}
							}
						}
						else
						{
							// A Twitter login without a user ID goes to a closing page and returns
							// false; the finally block still clears IsConnecting.
							if (LoginType == (int)LoginTypeEnum.Twitter)
							{
								ShowViewModel<LGWebViewModel>(new LGWebViewModel.LGWebParam
								{
									url = "https://login.example/Error/TwitterRegisterClose",
									title = "ログイン",
									isNeedAsync = false,
									needMenu = false,
								});
	                            return isSuccess;
							}


							// ユーザー情報が取得できない場合
							if (Settings.Local.Get<bool>("IsFromNewAccountKey", false))
							{
								// Profile data saved by NewAccountLoginProfileViewModel picks the
								// route. An LGCode starting with "14", while the Lorrimex setting
								// is not disabled, opens the web profile form with those values.
								// Any other code is saved directly.
								if (!String.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) && NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase) && !SettingsManager.Settings.LorrimexDisabled)
								{
									ShowViewModel<LoginProfileWebViewModel>(new LoginProfileWebViewModel.LoginProfileParam
									{
										name = NewAccountLoginProfileViewModel._newAccountLoginProfile.Name,
										zipCode = NewAccountLoginProfileViewModel._newAccountLoginProfile.ZipCode,
										gender = NewAccountLoginProfileViewModel._newAccountLoginProfile.Sex,
										birthDayTime = NewAccountLoginProfileViewModel._newAccountLoginProfile.BirthDayTime,
										address = NewAccountLoginProfileViewModel._newAccountLoginProfile.Address,
										mailAddress = NewAccountLoginProfileViewModel._newAccountLoginProfile.MailAddress,
										accessTokenForWEB = AccessTokenForWEB,
										sessionIDForWEB = SessionIDForWEB
									});
								}
								else
								{
									if (!await SaveDataAsync())
									{
									var dialog = Mvx.Resolve<IDialogUtil>();
										dialog.ShowConfirmDialog(
											"",
											"登録に失敗しました。" + "\r\n",
											() =>
											{
											}
										);
									}
								}
							}
							else
							{
								// Outside the new-account flow, an unknown ID starts profile entry
								// and passes along the web token and session ID just received.
								ShowViewModel<NewAccountLoginProfileViewModel>(new NewAccountLoginProfileViewModel.NewAccountLoginProfileParam
								{
									accessTokenForWEB = AccessTokenForWEB,
									sessionIDForWEB = SessionIDForWEB
								});

							}
						}

					}
				}
				else
				{
					// Status false shows the server's message and returns false.
					var dialog = Mvx.Resolve<IDialogUtil>();
							dialog.ShowConfirmDialog(
								"",
								"ログインに失敗しました。" + "\r\n" + res.Message,
								() =>
								{
								}
							);
				}
			}
			finally
			{
				// Reset whatever the outcome: the Twitter branch's early return, or a server call
				// that throws.
				IsConnecting = false;
			}

            return isSuccess;
        }

        public void GoToFAQView(){
            // Opens a bundled HTML page rather than a remote URL, with the menu hidden.
            ShowViewModel<LocalContentWebViewModel>(new LocalContentWebViewModel.LocalContentWebParam
            {
                filePath = "page-faq.html",
                title = "よくある質問",
                needMenu = false,
                isLocalContents = true
            });
            
        }
	}

}
