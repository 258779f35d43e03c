/*
 * Collects and checks the profile for a new account (name, zip code, address, birthday, sex and
 * local-government code) and then sends the user on to the next screen. A zip code of seven or
 * more characters starts an address lookup through IDataSyncService. That lookup fills LGCode and
 * the area candidates, and the first candidate becomes the Address. On submit,
 * OpenBabyRegisterViewCommand validates every field and stores the result in the static
 * _newAccountLoginProfile, which every instance shares. It then replaces the stored genre list for
 * the code and chooses the next view model by whether LGCode starts with "14" and by the local
 * "IsFromNewAccountKey" setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Validator;
using GarviDor.Core.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels {
	public class NewAccountLoginProfileViewModel : ValidatableViewModel {
		protected IDataSyncService _dataSyncService;
		
		protected ILGCodeService _lGCodeService;
		
		/// <value>The access token for WEB.</value>
		private string _accessTokenForWEB;
		
		/// <value>The session identifier for WEB.</value>
		private string _sessionIDForWEB;

		/// <summary>
		/// Static, so the last submitted profile outlives this view model and is seen by every
		/// instance; it stays null until a submit passes validation.
		/// </summary>
		public static NewAccountProfileTemplate _newAccountLoginProfile;


		/// <summary>
		/// Keeps the web session identifier and access token; NewAccountLoginProfileParam below has
		/// properties with the same names as these parameters.
		/// </summary>
		public void Init (string sessionIDForWEB, string accessTokenForWEB)
		{
			_sessionIDForWEB = sessionIDForWEB;
			_accessTokenForWEB = accessTokenForWEB;
		}

		public void SetDefaultZipCode()
		{
			// Going through the ZipCode setter means a default of seven or more characters starts
			// the lookup at once, while null clears LGCode, Address and the area candidates.
			ZipCode = SettingsManager.Settings.ProfileInputShowDefaultZipCode_Android ? SettingsManager.Settings.ProfileInputDefaultZipCode : null;
		}

		public void RemoveBirthDayValidator()
		{
			this.SetValidator(() => Birthday, new NoNeedCheckValidator());
		}

		public void RemoveAddressDayValidator()
		{

			// Lets the zip code be left empty and skips the address check; AddAddressDayValidator
			// puts back the pair the constructor installs.
			this.SetValidator(() => ZipCode, new ZipCodeNullableValidator());
			this.SetValidator(() => Address, new NoNeedCheckValidator());
		}
		public void AddAddressDayValidator()
		{
			this.SetValidator(() => ZipCode, new AndroidZipCodeValidator());
			this.SetValidator(() => Address, new AddressValidate());
		}

		private string _token;

		private string _tokenSecret;

		private int _loginType;

		private string _name;

		private string _zipCode;

		private string _address;

		/// <summary>
		/// Starts from the configured default code, so the terms links work before any zip lookup
		/// has run.
		/// </summary>
		private string _lgcode = SettingsManager.Settings.ProfileInputDefaultLGCode;

		private AreaItemViewModel _selectedArea;

		private List<AreaItemViewModel> _areaCandidates;

		private bool _isPlaceEditable;

		private int _sex = 1;

		private bool _isNeturalSelected;

		private bool _isFemaleSelected = true;

		private bool _isManSelected;

		private string _birthday;

		/// <summary>
		/// Thirty years before the day the instance is built; the submit command reads this value,
		/// not the Birthday string, for the birth date fields.
		/// </summary>
		private DateTime _birthDayTime = DefaultBirthDay ();

		private bool _isRequesting;

		public bool _shouldShowOneLinear;

		public bool _shouldShowTwoLinear;

		/// <summary>
		/// Computed once at construction: from exactly 100 years ago up to today.
		/// </summary>
		private LimitDateSet _birthDayLimit = new LimitDateSet { MinimumDate = DateTime.Today.AddYears(-100),MaximumDate=DateTime.Today};

		public NewAccountLoginProfileViewModel(IDataSyncService dataSyncService,IScheduleService scheduleService,ILGCodeService lGCodeService,IMvxMessenger messenger):base(dataSyncService,scheduleService,lGCodeService,messenger) {
			this.SetValidator(() => Name, new NameValidator ());
			this.SetValidator (() => ZipCode, new AndroidZipCodeValidator());

			this.SetValidator(() => Address, new AddressValidate());
			this.SetValidator(() => Birthday, new BirthdayValidator());
			this.SetValidator(() => Sex, new SexValidator());
			// The code check is added only when the limitation setting is on, and it compares
			// against the configured default code and name.
			if (SettingsManager.Settings.ProfileInputLGCodeLimitationEnabled) {
				this.SetValidator (() => LGCode, new LGCodeValidator (SettingsManager.Settings.ProfileInputDefaultLGCode, SettingsManager.Settings.ProfileInputDefaultLGName));
			}
			_dataSyncService = dataSyncService;
			_lGCodeService = lGCodeService;
		}

		/// <summary>
		/// LGCode
		/// LGコード
		/// </summary>
		/// <value>The lg code.</value>
		public string LGCode {
			get { return _lgcode; }
			set {
				if (_lgcode == value) {
					return;
				}

				_lgcode = value;
				RaisePropertyChanged (() => LGCode);

				this.ValidateProperty (() => LGCode);
			}
		}


		/// <summary>
		/// Token
		/// </summary>
		/// <value>The token.</value>
		public string Token { 
			get { return _token;} 
			set { 
				if (_token == value)
					return;
				_token = value;
				RaisePropertyChanged (() => Token);
			}
		}

		/// <summary>
		/// Token秘密
		/// </summary>
		/// <value>The token secret.</value>
		public string TokenSecret { 
			get { return _tokenSecret;} 
			set { 
				if (_tokenSecret == value)
					return;
				_tokenSecret = value;
				RaisePropertyChanged (() => TokenSecret);
			}
		}

		/// <summary>
		/// ログイン種別
		/// </summary>
		/// <value>The type of the login.</value>
		public int LoginType { 
			get { return _loginType;} 
			set { 
				if (_loginType == value)
					return;
				_loginType = value;
				RaisePropertyChanged (() => LoginType);
			}
		}

		/// <summary>
		/// 名前
		/// </summary>
		/// <value>The name.</value>
		public string Name { 
			get { return _name;} 
			set { 
				if (_name == value)
					return;
				_name = value;
				RaisePropertyChanged (() => Name);
				this.ValidateProperty (() => Name);
			}
		}

		/// <summary>
		/// 郵便番号
		/// </summary>
		/// <value>The zip code.</value>
		public string ZipCode { 
			get { return _zipCode; } 
			set { 
				if (_zipCode == value) {
					return;
				}

				_zipCode = value;
				// The length test reads the value just stored; eight characters such as "12345678"
				// become "1234567" before the lookup. The lookup is started without await, so it
				// finishes after this setter has raised its notices.
				if (ZipCode != null && ZipCode.Length >= 7) {
					// 7桁に変更されたシール回収郵便番号を判定する。
					_zipCode = _zipCode.Substring (0, 7);
					SearchLivingPlace ();
				} else {
					// A code shorter than seven characters, or null, wipes the code and address
					// that an earlier lookup set, and through AreaCandidates also turns off place
					// editing.
					LGCode = string.Empty;
					Address = string.Empty;
					AreaCandidates = null;
				}
				RaisePropertyChanged (() => ZipCode);

				ValidateProperty (() => ZipCode);
			}
		}
		/// <summary>
		/// 住所
		/// </summary>
		/// <value>The address.</value>
		public string Address { 
			get { return _address; } 
			set { 
				if (_address == value) {
					return;
				}

				_address = value;

				RaisePropertyChanged (() => Address);

				ValidateProperty (() => Address);
			}
		}


		/// <summary>
		/// 選択されている自治体
		/// </summary>
		/// <value>The selected area.</value>
		public AreaItemViewModel SelectedArea {
			get { return _selectedArea; }
			set { 
				// Null is replaced by an item with empty text instead of being stored, so
				// SelectedArea is not left null once something has assigned it, and Address is
				// cleared.
				if (value == null) {
					Address = "";
					_selectedArea = new AreaItemViewModel("");
					RaisePropertyChanged(() => SelectedArea);
				} else if (_selectedArea != value) {
					_selectedArea = value;
					Address = value.Area;
					RaisePropertyChanged(() => SelectedArea);
				}

			}
		}

		/// <summary>
		/// 自治体一覧
		/// </summary>
		/// <value>The area candidates.</value>
		public List<AreaItemViewModel> AreaCandidates {
			get {
				// Returns a new empty list instead of null, so bindings can always enumerate it;
				// items added to that list are not kept.
				if (_areaCandidates == null) {
					return new List<AreaItemViewModel>();
				}
				return _areaCandidates;
			}
			set { 
				_areaCandidates = value;
				// A non-empty list selects its first entry, which fills Address; null or empty
				// clears the selection and the address and locks the place field.
				if (value != null && value.Any()) {
					SelectedArea = value [0];
					IsPlaceEditable = true;
				} else {
					SelectedArea = null;
					IsPlaceEditable = false;
				}
				RaisePropertyChanged (() => AreaCandidates);
			}
		}

		/// <summary>
		/// 位置が編集するかどうか
		/// </summary>
		/// <value>If it save</value>
		public bool IsPlaceEditable {
			get { return _isPlaceEditable; }
			set { 
				_isPlaceEditable = value;
				RaisePropertyChanged (() => IsPlaceEditable);
			}
		}

		public int Sex {
			get { return _sex; }
			set { 
				if (_sex == value)
					return;
				_sex = value;
				RaisePropertyChanged (() => Sex);
				ValidateProperty (() => Sex);
			}
		}


		/// <summary>
		/// 性別選択中性
		/// </summary>
		/// <value><c>true</c> if is neutural selected; otherwise, <c>false</c>.</value>
		public bool IsNeturalSelected {
			get { return _isNeturalSelected; }
			set { 
				_isNeturalSelected = value;
				// Only a true value changes anything: it clears the other two flags and sets the
				// code to 9. Setting false leaves Sex and the other flags as they were.
				if (_isNeturalSelected) {
					//性別選択中性
					IsManSelected = false;
					IsFemaleSelected = false;
					Sex = 9;
					RaisePropertyChanged (() => Sex);
					RaisePropertyChanged(() => IsNeturalSelected);
					RaisePropertyChanged(() => IsFemaleSelected);
					RaisePropertyChanged(() => IsManSelected);
				}
			}
		}

		/// <summary>
		/// 性別選択女
		/// </summary>
		/// <value><c>true</c> if is female selected; otherwise, <c>false</c>.</value>
		public bool IsFemaleSelected {
			get { return _isFemaleSelected; }
			set { 
				_isFemaleSelected = value;
				// Female maps to 1, matching the initial _sex value and _isFemaleSelected being
				// true. The nested false assignments do not recurse further because false does
				// nothing.
				if (_isFemaleSelected) {
					//性別選択女
					IsNeturalSelected = false;
					IsManSelected = false;
					Sex = 1;
					RaisePropertyChanged (() => Sex);
					RaisePropertyChanged(() => IsNeturalSelected);
					RaisePropertyChanged(() => IsFemaleSelected);
					RaisePropertyChanged(() => IsManSelected);
				}
			}
		}

		/// <summary>
		/// 性別選択男
		/// </summary>
		/// <value><c>true</c> if is man selected; otherwise, <c>false</c>.</value>
		public bool IsManSelected {
			get { return _isManSelected; }
			set { 
				_isManSelected = value;
				if (_isManSelected) {
					//性別選択男
					IsNeturalSelected = false;
					IsFemaleSelected = false;
					// Male maps to 0.
					Sex = 0;
					RaisePropertyChanged (() => Sex);
					RaisePropertyChanged(() => IsNeturalSelected);
					RaisePropertyChanged(() => IsManSelected);
					RaisePropertyChanged(() => IsFemaleSelected);
				}
			}
		}

		/// <summary>
		/// 生年月日
		/// </summary>
		/// <value>The birthday.</value>
		public string Birthday {
			get { return _birthday; }
			set { 
				if (_birthday == value) {
					return;
				}

				_birthday = value;
				RaisePropertyChanged (() => Birthday);

				ValidateProperty (() => Birthday);
			}
		}


		public DateTime BirthDayTime {
			get { return _birthDayTime; }
			set { 
				_birthDayTime = value;
				RaisePropertyChanged (() => BirthDayTime);
			}
		}

		private static DateTime DefaultBirthDay ()
		{
			return DateTime.Today.AddYears (-30);
		}

		public LimitDateSet BirthdayLimit {
			get { return _birthDayLimit; }
		}

		public bool IsRequesting {
			get { return _isRequesting; }
			set { 
				if (_isRequesting == value) {
					return;
				}

				_isRequesting = value;
				RaisePropertyChanged (() => IsRequesting);
			}
		}

		/// <summary>
		/// 用户方面选择选择什么时候隐藏椭圆
		/// </summary>
		/// <value><c>true</c> if should show one linear; otherwise, <c>false</c>.</value>
		bool ShouldShowOneLinear {
			get { 
				// The getter recomputes from the sex flags on every read, so a value passed to the
				// setter is overwritten on the next read; the setter only raises the notice. For
				// example, it is true only when neither female nor male is selected.
				if (IsFemaleSelected || IsManSelected) {
					_shouldShowOneLinear = false;
				} else {
					_shouldShowOneLinear = true;
				}
				return _shouldShowOneLinear;
			}
			set {
				_shouldShowOneLinear = value;
				RaisePropertyChanged (() => ShouldShowOneLinear);
			}
		}

		bool ShouldShowTwoLinear {
			get { 
				// True only when female is selected, or when no flag is set.
				if (IsNeturalSelected || IsManSelected) {
					_shouldShowTwoLinear = false;
				} else {
					_shouldShowTwoLinear = true;
				}
				return _shouldShowTwoLinear;
			}
			set {
				_shouldShowTwoLinear = value;
				RaisePropertyChanged (() => ShouldShowTwoLinear);
			}
		}

		//規約CSの規約一覧
		private MvxCommand _openUserRegistCommand;

		//個人情報の取り扱いについて
		private MvxCommand _openPersonProtocolCommand;

		//未登録のお子さまを登録
		private MvxCommand _openBabyRegisterViewCommand;

		//ログインへ
		private MvxCommand _openLoginNewAccountViewCommand;

		public ICommand OpenUserRegistCommand {
			get {
				// Each command is created on first read and cached; the link carries the current
				// _lgcode at the time the command runs, not when it was created.
				_openUserRegistCommand = _openUserRegistCommand ?? new MvxCommand (() => {

					ShowViewModel<LGWebViewModel> (new {
						url = "https://www.handbook-portal.example/terms?lgcode=" + _lgcode,
						title = "利用規約",
						isforward=false,
						isBooksCs=false
					});
				});

				return _openUserRegistCommand;
			}
		}

		public ICommand OpenPersonProtocolCommand {
			get {
				_openPersonProtocolCommand = _openPersonProtocolCommand ?? new MvxCommand (() => {

					ShowViewModel<LGWebViewModel> (new {
						url = "https://www.handbook-portal.example/terms?lgcode=" + _lgcode + "#pp",
						title ="個人情報の取り扱いについて",
						isforward=false,
						isBooksCs=false
					});
				});

				return _openPersonProtocolCommand;
			}
		}

		public ICommand OpenBabyRegisterViewCommand {
			get {
				_openBabyRegisterViewCommand = _openBabyRegisterViewCommand ?? new MvxCommand (async () => {
					// Covers screens with no address field: the lookup is awaited here so Address
					// is filled before validation instead of relying on the earlier lookup that
					// was started without await.
					if (!string.IsNullOrEmpty (ZipCode) && string.IsNullOrEmpty (Address)) {
						// 地域住所が入力できない場合、地域住所の入力フィールドが無しの対応用、
						// 別途で郵便番号から地域住所を検索する。
						await SearchLivingPlace();
					}
					// Validates every field at once; on any failure nothing is stored and the user
					// stays on this screen.
					if (!Validate (true)) {	//同時に全項目検証
						return;
					}


					NewAccountProfileTemplate profileData =
						new NewAccountProfileTemplate {
							Sex = _sex, 
							Name = _name,
							ZipCode = _zipCode, 
							Address = _address
						};
					// The default DateTime gives "0001", "01", "01"; otherwise the parts are not
					// zero-padded, so 5 March 1990 gives "1990", "3", "5".
					profileData.BirthYear = _birthDayTime == default(DateTime) ? "0001" : _birthDayTime.Year.ToString ();
					profileData.BirthMonth = _birthDayTime == default(DateTime) ? "01" : _birthDayTime.Month.ToString ();
					profileData.BirthDay = _birthDayTime == default(DateTime) ? "01" : _birthDayTime.Day.ToString ();

					profileData.LGCode = _lgcode;
					profileData.BirthDayTime = _birthDayTime;

					// Stored before the genre request, so a failed request still leaves this
					// profile in the shared static.
					_newAccountLoginProfile = profileData;

					List<GenreInfo> genreInfos = new List<GenreInfo>();
					//ジャンルを削除する
					_lGCodeService.DeleteAllGenreInfo();
					//getしたlgcode入りのジャンルを配送していません。
					if (!string.IsNullOrEmpty (LGCode) 
						&& !(LGCode.StartsWith ("14",StringComparison.OrdinalIgnoreCase))) {
						// Also taken when the lookup set "UnKnownLGCode", because that text is
						// non-empty and does not start with "14".
						IsRequesting = true;
						DeliveryGenreResponse deliveryGenreResponse = await _dataSyncService.GetGenreInfoAsync(LGCode);
						if (true == deliveryGenreResponse.Status) {

							if (deliveryGenreResponse.Data.DeliveryGenres != null && deliveryGenreResponse.Data.DeliveryGenres.Count>0) {
								foreach(UserDeliveryGenre temp in deliveryGenreResponse.Data.DeliveryGenres)
								{
									// Every fetched genre starts out not selected and keeps the
									// order value from the server.
									genreInfos.Add(new GenreInfo{GenreID=temp.GenreID,GenreName=temp.GenreName,IsSelected=false,Order=temp.Order});
								}

								_lGCodeService.InsertAllGenreInfo(genreInfos);
							}
						} else {
							IsRequesting = false;
							// On failure the busy flag is cleared and a dialog is shown, and the
							// return skips all navigation.
							Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("","データ同期に失敗しました。" + "\r\n", () =>
								{
									return;
								});
							return;
						}
						IsRequesting = false;
					}
					// With a "14" prefix the next screen depends on the locally stored flag; an
					// empty LGCode, or any other prefix, goes to child registration.
					if (!string.IsNullOrEmpty (LGCode) 
						&& LGCode.StartsWith ("14", StringComparison.OrdinalIgnoreCase)) {
						///<summary>ログインページからの遷移した場合</summary>
						bool isFromNewAccountKey = Settings.Local.Get<bool> ("IsFromNewAccountKey");
						if (isFromNewAccountKey) {
							//cs画面処理
							ShowViewModel<LoginNewAccountViewModel>(new{
								title="バックアップ設定",
								isFromProfile=true
							});
						} else {
							//WEB画面処理
							ShowViewModel<LoginProfileWebViewModel> (new {
								name = _name,
								zipCode = _zipCode,
								sex = _sex,
								birthDayTime = _birthDayTime,
								address = _address,
								accessTokenForWEB = AccessTokenForWEB,
								sessionIDForWEB = SessionIDForWEB
							});
						}
					}else{
						ShowViewModel<SelectBabyOrChildViewModel>(new{
							title="お子さまの登録",
							isFromProfileRegister=true
						});
					}

				});
				return _openBabyRegisterViewCommand;
			}
		}

		public ICommand OpenLoginNewAccountViewCommand {
			get {
				_openLoginNewAccountViewCommand = _openLoginNewAccountViewCommand ?? new MvxCommand (() => {

					// Closes only this view model, returning to the screen that opened it.
					Close(this);
				});
				return _openLoginNewAccountViewCommand;
			}
		}


		/// <summary>
		/// get
		/// 地域住所を取得する
		/// ⑧地域住所の変更
		/// </summary>
		/// <returns>The living place.</returns>
		public async Task<HttpResultEnum> SearchLivingPlace()
		{
			// Writing through the property starts a second lookup from the setter; the staleness
			// check after the await lets that newer lookup win.
			if (!string.IsNullOrEmpty(ZipCode) && ZipCode.Length > 7) {
				// 7桁に変更されたシール回収郵便番号を判定する。
				ZipCode = ZipCode.Substring (0, 7);
			}
			// The request is sent even when ZipCode is shorter than seven characters, but its
			// reply is only used when the length is exactly 7. ZipCode must not be null here,
			// because the length test below dereferences it. A reply for a code that has been
			// changed since changes nothing.
			string requestedZipCode = ZipCode;
			LivingPlaceResponse livingPlaceResponse = await _dataSyncService.GetLivingPlaceAsync (requestedZipCode);
			if (ZipCode != requestedZipCode) {
				return HttpResultEnum.OK;
			}
			// Stays false for a short code, a failed or empty reply, or no entry left after
			// filtering; each of these ends in the unknown-code branch.
			bool isMatchedLGCode = false;
			if (ZipCode.Length == 7) {
				List<LivingPlaceResponseData> livingPlaceResponseDatas = null;
				if(livingPlaceResponse.Status  && livingPlaceResponse.Data != null 
					&& livingPlaceResponse.Data.Count > 0){
					//パラメーターファイルの「LGCodeを限定する」が有効になっている場合、URLに指定されているLGCodeのデータのみを利用する。
					if (SettingsManager.Settings.ProfileInputLGCodeLimitationEnabled) {
						// With the limitation on, entries for other codes are dropped, so a zip
						// code that maps only to other governments counts as no match.
						livingPlaceResponseDatas = livingPlaceResponse.Data.Where (o => o.LGCode == SettingsManager.Settings.ProfileInputDefaultLGCode).ToList ();
					} else {
						livingPlaceResponseDatas = livingPlaceResponse.Data;
					}
					if (livingPlaceResponseDatas != null && livingPlaceResponseDatas.Count > 0) {
						// The first entry sets the code; every remaining entry only adds an
						// address candidate, which is shown by its TotalAddress.
						LGCode = livingPlaceResponseDatas [0].LGCode;

						AreaCandidates = livingPlaceResponseDatas.Select (v =>
							new AreaItemViewModel (v.TotalAddress)).ToList ();
						isMatchedLGCode = true;
					}
				}
			}

			if (!isMatchedLGCode) {
				// Sets a placeholder code and clears the candidates, which empties Address and
				// locks place editing.
				LGCode = "UnKnownLGCode";
				AreaCandidates = null;
			}
			// Returns OK for every path, including a failed reply; callers learn the outcome only
			// from LGCode and AreaCandidates.
			return HttpResultEnum.OK;
		}

		public class NewAccountLoginProfileParam
		{
			public string accessTokenForWEB { get; set; }
			public string sessionIDForWEB { get; set; }
		}
	}

	/// <summary>
	/// Wraps one address string for the area picker; ToString returns that string, so list controls
	/// that display items as text show the address.
	/// </summary>
	public class AreaItemViewModel
	{
		public AreaItemViewModel(string area)
		{
			Area = area;
		}

		public string Area { get; private set; }

		public override string ToString()
		{
			return Area;
		}
	}
}
