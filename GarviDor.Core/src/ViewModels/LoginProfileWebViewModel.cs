/*
 * Takes a new account's profile into a web page, then logs in and syncs data. Init copies the
 * navigation values into fields without raising notifications. LoadTemplateView puts profile
 * values into a template model and stores the generated HTML in HtmlString for the view to show.
 * ShowFinishView runs LoginDataSync, which logs in with the web session ID and token, stores the
 * tokens, forces a full sync, and opens child registration on success; any other outcome closes
 * this screen. The DataSync override marks the shared sync manager dirty before it runs, and
 * afterwards publishes a DataSyncMessage for OK or Unauthorized results.
 */
using GarviDor.Core.Api;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Manager;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Threading.Tasks;

namespace GarviDor.Core.ViewModels
{
    public class LoginProfileWebViewModel : BaseValsatoViewModel
    {
        /// <summary>
        /// Set by Init and sent by LoginDataSync as the login credentials.
        /// </summary>
        public String _accessTokenForWEB;
        public String _sessionIDForWEB;

        public LoginProfileWebViewModel (IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger, IGAForWebViewService gAForWebViewService)
            : base(dataSyncService, scheduleService, messenger, gAForWebViewService)
        {
        }

        /// <summary>
        /// Writes the backing fields directly, so no change notifications are raised during Init.
        /// </summary>
        public void Init (String name, String zipCode, int gender, DateTime birthDayTime, String address, String mailAddress, String accessTokenForWEB, String sessionIDForWEB)
        {
            this._name = name;
            this._loginGender = gender;
            this._birthDayTime = birthDayTime;
            this._zipCode = zipCode;
            this._address = address;
            this._mailAddress = mailAddress;
            this._accessTokenForWEB = accessTokenForWEB;
            this._sessionIDForWEB = sessionIDForWEB;
        }

        private String _name;
        private String _zipCode;
        private String _address;
        private int _loginGender;
        /// <summary>
        /// Defaults to 08:00 local time today when Init does not supply a value.
        /// </summary>
        private DateTime _birthDayTime = DateTime.Today.AddHours(8);
        private String _mailAddress;
        private String _htmlString;

        public String Name
        {
            get { return _name; }
            // Like most setters here, this one returns early when the value is unchanged; string
            // == compares content, so an equal string raises no notification.
            set { if (_name == value) return; _name = value; RaisePropertyChanged(() => Name); }
        }

        public String ZipCode
        {
            get { return _zipCode; }
            set { if (_zipCode == value) return; _zipCode = value; RaisePropertyChanged(() => ZipCode); }
        }

        public String Address
        {
            get { return _address; }
            set { if (_address == value) return; _address = value; RaisePropertyChanged(() => Address); }
        }

        public int LoginGender
        {
            get { return _loginGender; }
            set { if (_loginGender == value) return; _loginGender = value; RaisePropertyChanged(() => LoginGender); }
        }

        public DateTime BirthDayTime
        {
            get { return _birthDayTime; }
            // Unlike the other setters, this one notifies even when the value is unchanged.
            set { _birthDayTime = value; RaisePropertyChanged(() => BirthDayTime); }
        }

        public String MailAddress
        {
            get { return _mailAddress; }
            set { if (_mailAddress == value) return; _mailAddress = value; RaisePropertyChanged(() => MailAddress); }
        }

        public String HtmlString
        {
            get { return _htmlString; }
            set { if (_htmlString == value) return; _htmlString = value; RaisePropertyChanged(() => HtmlString); }
        }

        // プロフィールテンプレートの作成
        public void LoadTemplateView(string url, string name, int sex, string zipCode, string address, int birthYear, int birthMonth, int birthDay, string mailAddress = "")
        {
            // The birth date arrives as three numbers, not as BirthDayTime, so the caller decides
            // which date is shown.
            var loginProfileTemplate = BuildLoginProfileTemplateHtml(url, name, sex, zipCode, address, birthYear, birthMonth, birthDay, mailAddress);
            // Assigning through the property means bindings refresh only when the generated HTML
            // differs from the previous string.
            HtmlString = loginProfileTemplate.GenerateString();
        }

        private LoginProfileTemplate BuildLoginProfileTemplateHtml(string url, string name, int sex, string zipCode, string address, int birthYear, int birthMonth, int birthDay, string mailAddress = "")
        {
            var loginProfileTemplateData = new NewAccountProfileTemplate();

            loginProfileTemplateData.Url = url;
            loginProfileTemplateData.Name = name;
            loginProfileTemplateData.Sex = sex;
            loginProfileTemplateData.ZipCode = zipCode;
            loginProfileTemplateData.Address = address;
            // Numbers are turned into text with ToString and no padding, so month 7 becomes "7",
            // not "07".
            loginProfileTemplateData.BirthYear = birthYear.ToString();
            loginProfileTemplateData.BirthMonth = birthMonth.ToString();
            loginProfileTemplateData.BirthDay = birthDay.ToString();
            loginProfileTemplateData.MailAddress = mailAddress;

            // The data object is a NewAccountProfileTemplate, and it is handed over as the Model
            // of a LoginProfileTemplate.
            return new LoginProfileTemplate { Model = loginProfileTemplateData };
        }

        /// <summary>
        /// The returned task is awaited, so any failure inside LoginDataSync clears the busy state
        /// and closes this view here.
        /// </summary>
        public async void ShowFinishView()
        {
            try
            {
                await LoginDataSync();
            }
            catch (Exception)
            {
                // The busy flag is cleared before Close, so the indicator does not stay on after a
                // failure.
                IsConnecting = false;
                Close(this);
            }
        }

        public async Task<bool> LoginDataSync()
        {
            // Every path that returns a value clears IsConnecting again; on success this happens
            // after navigation.
            IsConnecting = true;
            var loginResponse = await _dataSyncService.LoginAsync(this._sessionIDForWEB, this._accessTokenForWEB);
            // A null or empty access token skips the sync and falls through to close this screen.
            if (!String.IsNullOrEmpty(loginResponse.Data.AccessToken))
            {
                // The web session values from Init are copied to the base properties, along with
                // the new access token, before DataSync runs.
                SessionIDForWEB = _sessionIDForWEB;
                AccessTokenForWEB = _accessTokenForWEB;
                AccessToken = loginResponse.Data.AccessToken;
                var result = await DataSync(SyncTypeEnum.ForceSync);
                bool isSuccess = (result == HttpResultEnum.OK);
                if (result == HttpResultEnum.OK)
                {
                    // Only an OK sync opens child registration, with isFromProfileRegister set to
                    // true.
                    ShowViewModel<SelectBabyOrChildViewModel>(new { title = "お子さまの登録", isFromProfileRegister = true });
                    IsConnecting = false;
                    return isSuccess;
                }
            }
            // Reached when the token is empty or when the sync result is anything other than OK.
            IsConnecting = false;
            Close(this);
            return false;
        }

        public override async Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
        {
            // The dirty flag is set before the base sync on every call, whatever syncType is.
            DataSyncManager.GetInstance().IsDirty = true;
            var httpResult = await base.DataSync(syncType);
            // Unauthorized also publishes the message, so subscribers hear about that result too;
            // all other results return silently.
            if (httpResult == HttpResultEnum.OK || httpResult == HttpResultEnum.Unauthorized)
            {
                _messenger.Publish(new DataSyncMessage(this));
            }

            return httpResult;
        }

        /// <summary>
        /// Property names match Init's parameter names, so the values map onto Init when used as
        /// navigation parameters.
        /// </summary>
        public class LoginProfileParam
        {
            public string name { get; set; }
            public string zipCode { get; set; }
            public int gender { get; set; }
            public DateTime birthDayTime { get; set; }
            public string address { get; set; }
            public string mailAddress { get; set; }
            public string accessTokenForWEB { get; set; }
            public string sessionIDForWEB { get; set; }
        }
    }
}
