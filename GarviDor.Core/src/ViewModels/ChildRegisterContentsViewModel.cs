/*
 * Backs a child-registration form: name, gender, birth date, blood type, Rh and icon choices are
 * bindable properties, and name, gender and birthday are checked by validators registered in the
 * constructor. The confirm command passes the values on to ChildRegisterAffirmContentsViewModel.
 * Init takes the navigation parameter that records whether the screen was opened from settings.
 * The three gender flags act as a radio group that drives ChildGender. Choosing blood type "不明"
 * narrows the Rh choices to that one entry, and a later different choice restores the full list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Acr.Settings;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarviDor.Core.Services;
using GarviDor.Core.Validator;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarviDor.Core.Enums;
using GarviDor.Core.Models;

namespace GarviDor.Core.ViewModels
{
	public class ChildRegisterContentsViewModel : ValidatableViewModel
	{
		
		/// <summary>
		/// Starts at 7, a value none of the gender flags assigns (they set 1, 0 and 9), so until a
		/// flag is picked SexValidator sees this initial value.
		/// </summary>
		private int _childGender = 7;
		/// <summary>
		/// Tracks the Rh list for ChildBloodType: 0 at first, 1 once "不明" has narrowed the list, 2
		/// once it has been restored; only the value 1 triggers a restore.
		/// </summary>
		public int count;
		private string _childName;
		private bool _isFemaleSelected;
		private bool _isMaleSelected;
		private bool _isUnKnowSelected;
		private DateTime _childBirthDate;
		private string _birthday;
		private int _childIconColor;
		private int _childIconImageStyle;
		private List<string> _bloodTypeItem;
		private string _childBloodType;
		private List<string> _childRhItem;
		private string _childRh;
		private bool _isFromSetting;
		/// <summary>
		/// Birth dates may range from today back to 100 years ago, fixed when the instance is
		/// created.
		/// </summary>
		private LimitDateSet _childBirthDayLimit = new LimitDateSet(){ MaximumDate = DateTime.Today, MinimumDate = DateTime.Today.AddYears(-100) };

		public ChildRegisterContentsViewModel (IDataSyncService dataSyncService, IScheduleService scheduleService, ILGCodeService lGCodeService, IMvxMessenger messenger)
			: base(dataSyncService, scheduleService, lGCodeService, messenger)
		{
			// Each setter below calls ValidateProperty for its own property, and the confirm
			// command runs Validate(true) over all of them.
			SetValidator (() => ChildName, new NameValidator ());
			SetValidator (() => ChildGender, new SexValidator ());
			SetValidator (() => Birthday, new BirthdayValidator ());

			// Both fields are null at construction, so this branch runs; the leading "  " entry is
			// the blank choice that ChildBloodType later puts back into ChildRh.
			if (_bloodTypeItem == null || _childRhItem == null) {
				_bloodTypeItem = new List<string>(){ "  ", "A", "B", "O", "AB", "不明" };
				_childRhItem = new List<string>(){ "  ", "+", "-", "不明" };
			}
		}

		/// <summary>
		/// The icon values go through their setters, so they raise change notifications when they
		/// differ from the default 0.
		/// </summary>
		public void Init(bool isFromSetting){
			_isFromSetting = isFromSetting;
			ChildIconColor = 1;
			ChildIconImageStyle = 1;
		}

		#region Member

		#region 子供子供子供子
		public string ChildName {
			get {
				return _childName;
			}
			set {
				if (_childName == value)
					return;
				_childName = value;
				RaisePropertyChanged (() => ChildName);
				ValidateProperty (() => ChildName);
			}
		}

		public int ChildGender {
			get {
				return _childGender;
			}
			set {
				if (_childGender == value)
					return;
				_childGender = value;
				RaisePropertyChanged (() => ChildGender);
				ValidateProperty (() => ChildGender);
			}
		}

		public bool IsFemaleSelected {
			get {
				return _isFemaleSelected;
			}
			set {
				// The value is stored before the check, so setting false only clears the flag,
				// with no notification and no change to ChildGender. Clearing the other two
				// through their setters does not recurse, because false skips their branch. The
				// notifications here fire even when ChildGender was already 1.
				_isFemaleSelected = value;
				if (_isFemaleSelected) {
					IsMaleSelected = false;
					IsUnKnowSelected = false;
					ChildGender = 1;
					RaisePropertyChanged (() => ChildGender);
					RaisePropertyChanged (() => IsFemaleSelected);
					RaisePropertyChanged (() => IsMaleSelected);
					RaisePropertyChanged (() => IsUnKnowSelected);

				}
			}
		}

		public bool IsMaleSelected {
			get {
				return _isMaleSelected;
			}
			set {
				// Same pattern as IsFemaleSelected, with ChildGender 0.
				_isMaleSelected = value;
				if (_isMaleSelected) {
					IsFemaleSelected = false;
					IsUnKnowSelected = false;
					ChildGender = 0;
					RaisePropertyChanged (() => ChildGender);
					RaisePropertyChanged (() => IsMaleSelected);
					RaisePropertyChanged (() => IsFemaleSelected);
					RaisePropertyChanged (() => IsUnKnowSelected);
				}
			}
		}

		public bool IsUnKnowSelected {
			get {
				return _isUnKnowSelected;
			}
			set {
				// Same pattern as IsFemaleSelected, with ChildGender 9.
				_isUnKnowSelected = value;
				if (_isUnKnowSelected) {
					IsFemaleSelected = false;
					IsMaleSelected = false;
					ChildGender = 9;
					RaisePropertyChanged (() => ChildGender);
					RaisePropertyChanged (() => IsFemaleSelected);
					RaisePropertyChanged (() => IsMaleSelected);
					RaisePropertyChanged (() => IsUnKnowSelected);

				}
			}
		}

		/// <summary>
		/// Not validated; the confirm command forwards this value, while validation runs on the
		/// Birthday string.
		/// </summary>
		public DateTime ChildBirthDate {
			get {
				return _childBirthDate;
			}
			set {
				if (_childBirthDate == value)
					return;
				_childBirthDate = value;
				RaisePropertyChanged (() => ChildBirthDate);
			}
		}

		public string Birthday{
			get{ 
				return _birthday;
			}set{
				if(_birthday == value)
					return;
				_birthday = value;
				RaisePropertyChanged (() => Birthday);
				ValidateProperty (() => Birthday);
			}
		}

		public int ChildIconColor {
			get {
				return _childIconColor;
			}
			set {
				if (_childIconColor == value)
					return;
				_childIconColor = value;
				RaisePropertyChanged (() => ChildIconColor);
			}
		}

		public int ChildIconImageStyle {
			get {
				return _childIconImageStyle;
			}
			set {
				if (_childIconImageStyle == value)
					return;
				_childIconImageStyle = value;
				RaisePropertyChanged (() => ChildIconImageStyle);
			}
		}

		public LimitDateSet ChildBirthdayLimit{
			get{
				return _childBirthDayLimit;
			}
		}

		public List<string> BloodTypeItem {
			get {
				return _bloodTypeItem;
			}
			
		}

		public string ChildBloodType {
			get { 
				return _childBloodType; 
			}
			set {
				if (_childBloodType == value)
					return;
				_childBloodType = value;
				RaisePropertyChanged (() => ChildBloodType);

				// Example: choosing "不明" sets the list to ["不明"], ChildRh to "不明" and count to 1;
				// then choosing "A" restores the full list, sets ChildRh to "  " and count to 2; a
				// later "B" finds count 2 and leaves Rh alone.
				if(ChildBloodType.Equals("不明")){
					ChildRhItem = (new List<string>(){ "不明" });
					ChildRh = "不明";
					count = 1;

				}else if(!ChildBloodType.Equals("不明") && count == 1){
					ChildRhItem = (new List<string>(){ "  ", "+", "-", "不明" });
					ChildRh = "  ";
					count = 2;

				}

			}

		}

		public List<string> ChildRhItem {
			get { return _childRhItem; }
			set {
				// This is a reference comparison, so each newly built list counts as a change and
				// raises a notification.
				if (_childRhItem == value)
					return;
				_childRhItem = value;
				RaisePropertyChanged (() => ChildRhItem);
			}
		}

		public string ChildRh {
			get { 
				return _childRh; 
			}
			set {
				if (_childRh == value)
					return;
				_childRh = value;
				RaisePropertyChanged (() => ChildRh);
			}
		}
		public bool IsFromSetting {
			get {
				return _isFromSetting;
			}
			set {
				if (_isFromSetting == value)
					return;
				_isFromSetting = value;
				RaisePropertyChanged (() => IsFromSetting);
			}
		}
		#endregion

		#endregion

		#region Command

		private MvxCommand _openLoginProfileFinishViewCommand;

		private MvxCommand _openChildRegisterAffirmViewCommand;

		public ICommand OpenLoginProfileFinishViewCommand {
			get {
				// The command is created on the first read and reused after that.
				_openLoginProfileFinishViewCommand = _openLoginProfileFinishViewCommand ?? new MvxCommand (() => {
					Close(this);
				});
				return _openLoginProfileFinishViewCommand;
			}
		}
		public ICommand OpenChildRegisterAffirmViewCommand {
			get {
				_openChildRegisterAffirmViewCommand = _openChildRegisterAffirmViewCommand ?? new MvxCommand (() => {
					// Navigation stops here if any registered validator fails.
					if(!Validate(true)){
						return;
					}
					// MvvmCross turns the names of this anonymous object's properties into
					// navigation parameter keys for the target view model.
					ShowViewModel<ChildRegisterAffirmContentsViewModel>(new { childName = _childName, childGender = _childGender, childBirthDate = _childBirthDate, childBloodType = _childBloodType, childRh = _childRh, isFromSetting = _isFromSetting, childIconColor = ChildIconColor, childIconImageStyle = ChildIconImageStyle });
				});
				return _openChildRegisterAffirmViewCommand;
			}
		}
		#endregion

	}
}
