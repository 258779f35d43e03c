/*
 * Shows the stored public health nurse record (area, area manager and nurse name) as bindable
 * properties and offers a command that opens the input screen. SetHealthCareData reads the record
 * from the schedule service and copies its three fields into the properties. Each property setter
 * raises a change notification only when the new value differs from the old one. NextCommand is
 * built on first access and the same instance is returned afterwards.
 */
using System.ComponentModel.DataAnnotations;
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
    public class HealthCareDisplayViewModel : BaseDataSyncViewModel
    {
        private string _area;
        private string  _nursesName;
        private string _areaManager;

        public HealthCareDisplayViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, messenger)
        {
        }

        public void SetHealthCareData()
        {
            var healthCareNurse = _scheduleService.FindHealthCareNurseData();
            // When no record is stored, the properties keep their current values, which are null
            // until something has been set.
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
                // Returning early on an equal value avoids a redundant PropertyChanged event and a
                // needless view refresh.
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

        private MvxCommand _nextCommand;
        public ICommand NextCommand
        {
            get
            {
                // The command is created lazily and cached, so every binding that reads
                // NextCommand gets the same MvxCommand instance.
                _nextCommand = _nextCommand ?? new MvxCommand(() =>
                {
                    ShowViewModel<HealthCareInputViewModel>();
                });
                return _nextCommand;
            }
        }
    }
}
