/*
 * Edits the public health nurse record. It loads the stored values, lets the view bind to area,
 * area manager and nurse name, and on Next registers them with the server before saving them
 * locally and opening the display screen. SaveHealthCareData builds the request from the current
 * property values and awaits the registration. Only when the response reports success does it
 * write the same values to the schedule service. On failure it shows the server message in a
 * dialog. IsConnecting is true while the request is in flight, and Back closes this view model.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Windows.Input;
using GarviDor.Core.Http;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;


namespace GarviDor.Core.ViewModels
{
    public class HealthCareInputViewModel : BaseDataSyncViewModel
    {
        private string _area;
        private string  _nursesName;
        private string _areaManager;

        public HealthCareInputViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, messenger)
        {
        }

        /// <summary>
        /// Takes no navigation parameters, so anything passed when this screen is opened is not
        /// read here.
        /// </summary>
        public void Init()
        {
            
        }

        public void SetHealthCareData()
        {
            // With no stored record, the fields stay as they are and the user starts from empty
            // values.
            var healthCareNurse = _scheduleService.FindHealthCareNurseData();
            if(healthCareNurse != null)
            {
                Area = healthCareNurse.Area;
                AreaManager = healthCareNurse.AreaManager;
                NursesName = healthCareNurse.NurseName;
            }
           
        }

        public string Area
        {
            get => _area;
            set
            {
                if(_area == value)
                    return;
                _area = value;
                RaisePropertyChanged(() => Area);
            }
        }

        public string NursesName
        {
            get => _nursesName;
            set
            {
                if(_nursesName == value)
                    return;
                _nursesName = value;
                RaisePropertyChanged(() => NursesName);
            }
        }

        public string AreaManager
        {
            get => _areaManager;
            set
            {
                if(_areaManager == value)
                    return;
                _areaManager = value;
                RaisePropertyChanged(() => AreaManager);
            }
        }

        private MvxCommand _backCommand;
        public ICommand BackCommand
        {
            get
            {
                // Cached after first access; the command simply closes this view model.
                _backCommand = _backCommand ?? new MvxCommand(() =>
                {
                    this.Close(this);
                });
                return _backCommand;
            }
        }

        private MvxCommand _nextCommand;
        public ICommand NextCommand
        {
            get
            {
                // Navigation waits for the save result. When it is false the user stays here,
                // having already seen the error dialog from SaveHealthCareData.
                _nextCommand = _nextCommand ?? new MvxCommand(async () =>
                {
                    if (await SaveHealthCareData())
                    {
                        ShowViewModel<HealthCareDisplayViewModel>();
                    }
                });
                return _nextCommand;
            }
        }

        public async Task<bool> SaveHealthCareData()
        {
            bool isSuccess = false;
            IsConnecting = true;
            // Property names differ between the view model and the request: AreaManager is sent as
            // AreaManagerName and NursesName as Name.
            var request = new MyPublicHealthNurseRequest()
            {
                Area = Area,
                AreaManagerName = AreaManager,
                Name = NursesName
            };
            var response = await _dataSyncService.RegisterPublicHealthNurse(request, AccessToken);
            // The local copy is written only after the server accepts the data, so values the
            // server rejected are never stored on the device.
            if (response.Status)
            {
                var healthCareNurse = new HealthCareNurse()
                {
                    Area = Area,
                    AreaManager = AreaManager,
                    NurseName = NursesName
                };
                _scheduleService.InsertOrUpdateHealthCareNurseData(healthCareNurse);
                isSuccess = true;
            }
            else
            {
                // The dialog's callback does nothing; dismissing it just returns the user to the
                // form.
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", response.Message , () => { });
            }
            IsConnecting = false;
            return isSuccess;
        }
    }
}
