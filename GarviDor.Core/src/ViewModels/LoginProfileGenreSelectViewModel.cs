/*
 * Lets a user choose delivery genres as the last step of setting up a login profile. MvvmCross
 * calls Init first, and Init stores the token, profile and web-session values passed in
 * navigation; Start then loads the full genre list from the LG code service. The view binds the
 * profile properties and the genre list. When the command runs, it saves the selection locally,
 * sends the selected genre IDs to the server and closes the screen. The command reads the list
 * that Start loaded, so Start must have run before it.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;
using GarviDor.Core.Services;
using System.Linq;
using System.Windows.Input;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;
using GarviDor.Core.Models.Entity;
using MvvmCross.Platform;

namespace GarviDor.Core.ViewModels
{
	public class LoginProfileGenreSelectViewModel : BaseDataSyncViewModel
	{
		private string _accessTokenForWEB;
		private string _sessionIDForWEB;

		protected ILGCodeService _lGCodeService;

		private string _lgCode;
		private string _token;
		private string _tokenSecret;
		private int _loginType;
		private string _name;
		private string _zipCode;
		private string _address;
		private int _sex;
		private string _genderString;
		/// <summary>
		/// Defaults to today at 08:00 until Init replaces it, so Birthday always has a date to
		/// format.
		/// </summary>
		private DateTime _birthDayTime = DateTime.Today.AddHours(8);
		private string _mailAddress;
		private List<GenreInfo> _genreInfo;

		private MvxCommand _loginProfileGenreSelectCommand;


		public LoginProfileGenreSelectViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, ILGCodeService lGCodeService, IMvxMessenger messenger) : base(dataSyncService, scheduleService, messenger)
		{
			_lGCodeService = lGCodeService;
		}

		public override void Start()
		{
			base.Start();
			// The result is written to the field, not through the GenreInfo setter, so no change
			// notification fires here.
			_genreInfo = _lGCodeService.FindAllGenreInfo();
		}

		/// <summary>
		/// MvvmCross fills these parameters by name from the navigation values. Each one is written
		/// straight to its field, so no property-changed events are raised; gender is stored as the
		/// int _sex.
		/// </summary>
		public void Init(string token, string tokenSecret, int loginType, string name, string zipCode, int gender, DateTime birthDayTime, string address, string mailAddress, string lgCode, string accessTokenForWEB, string sessionIDForWEB)
		{
			_token = token;
			_tokenSecret = tokenSecret;
			_loginType = loginType;
			_name = name;
			_sex = gender;
			_birthDayTime = birthDayTime;		
			_zipCode = zipCode;
			_address = address;
			_mailAddress = mailAddress;
			_lgCode = lgCode;
			_accessTokenForWEB = accessTokenForWEB;
			_sessionIDForWEB = sessionIDForWEB;
		}

		public string Token
		{
			get { return _token; }
			set { 
				// This guard is repeated in each string and int setter: assigning the current
				// value returns early and raises no notification.
				if (_token == value) return; 
				_token = value; 
				RaisePropertyChanged(() => Token); 
			}
		}

		public string TokenSecret
		{
			get { return _tokenSecret; }
			set { 
				if (_tokenSecret == value) return; 
				_tokenSecret = value; 
				RaisePropertyChanged(() => TokenSecret); 
			}
		}

		public int LoginType
		{
			get { return _loginType; }
			set { 
				if (_loginType == value) return; 
				_loginType = value; 
				RaisePropertyChanged(() => LoginType); 
			}
		}

		public string Name
		{
			get { return _name; }
			set { 
				if (_name == value) return; 
				_name = value; 
				RaisePropertyChanged(() => Name); 
			}
		}

		public string ZipCode
		{
			get { return _zipCode; }
			set { 
				if (_zipCode == value) return; 
				_zipCode = value; 
				RaisePropertyChanged(() => ZipCode); 
			}
		}

		public string Address
		{
			get { return _address; }
			set { 
				if (_address == value) return; 
				_address = value; 
				RaisePropertyChanged(() => Address); 
			}
		}

		public int Sex
		{
			get { return _sex; }
			set { 
				if (_sex == value) return; 
				_sex = value; 
				RaisePropertyChanged(() => Sex); 
			}
		}

		public string GenderString
		{
			get {
				// Reads _sex on every call, casts it to Gender, takes that value's display name
				// and appends a fixed suffix character.
				return EnumUtil<Gender>.DisplayName((Gender)_sex) + "性";
			}
		}

		public DateTime BirthDayTime
		{
			get {
				return _birthDayTime;
			}
			set {
				// Unlike the other setters, this has no equality guard, so every assignment raises
				// BirthDayTime, even when the date is the same.
				_birthDayTime = value;
				RaisePropertyChanged(() => BirthDayTime);
			}
		}
			
		public string Birthday
		{
			get { 
				// Derived from BirthDayTime on every read and formatted by DateUtil into a
				// year-month-day Japanese-style string.
				return DateUtil.YyyyMMddJapaneseStringFromDate(BirthDayTime);
			}
		}

		public string MailAddress
		{
			get { return _mailAddress; }
			set { 
				if (_mailAddress == value) return; 
				_mailAddress = value; 
				RaisePropertyChanged(() => MailAddress); 
			}
		}

		public List<GenreInfo> GenreInfo
		{
			get { return _genreInfo;}
			set {
				// Compares list references, not contents. Assigning a new list with the same
				// genres still raises a notification.
				if (_genreInfo == value) return;
				_genreInfo = value;
				RaisePropertyChanged(() => GenreInfo);
			}
		}

		public ICommand LoginProfileGenreSelectCommand
		{
			get
			{
				// The command is created on the first read and cached, so bindings always get the
				// same instance.
				_loginProfileGenreSelectCommand = _loginProfileGenreSelectCommand ?? new MvxCommand(async() =>
				{
					// The selection flags are saved locally before the server call, so the local
					// choice is kept whatever the server returns.
					_lGCodeService.UpdateSelectGenre(_genreInfo);
					
					// Example: genres 1, 2 and 3 with 1 and 3 selected produce [1, 3]. If nothing
					// is selected, an empty array is sent.
					var userDeliveryGenre = _genreInfo.Where(p => p.IsSelected).Select(x => x.GenreID).ToArray();
					var request = new LoginUserDeliveryGenreRequest { UserDeliveryGenre = userDeliveryGenre };
					IsConnecting = true;
					LoginUserDeliveryGenreResponse response = await _dataSyncService.LoginUserDeliveryGenreAsync(request,AccessToken);
					if(!response.Status){
						Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "登録に失敗しました。\r\n" + response,()=>{});
					}
					// Runs after both the success path and the failure dialog, so the screen
					// closes in either case.
					Close(this);
				});
				return _loginProfileGenreSelectCommand;
			}
		}
	}
}
