/*
 * Adds nothing to BaseDataSyncViewModel: the constructor only hands the data-sync, schedule and
 * messenger services to the base class.
 */
using GarviDor.Core.Services;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
	public class BaseValsatoSubWebViewModel : BaseDataSyncViewModel
	{
		public BaseValsatoSubWebViewModel (IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger)
			: base(dataSyncService, scheduleService, messenger)
		{
		}
	}
}
