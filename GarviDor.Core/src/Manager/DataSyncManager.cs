/*
 * Singleton that decides when data must be synchronized and lets only one sync run at a time. Sync
 * asks IsSyncNeeded, which is true when a dirty flag is set (for ForceSync or CheckSync only) or
 * when more than 600 seconds have passed since the last successful sync; it then either waits for
 * a sync already running or runs the view model's DataSyncCore itself. A successful result also
 * empties the WebViewManager HTML cache, clears the dirty flags and restarts the expiry clock, so
 * a failed sync leaves all of them as they were and the next call tries again.
 */
namespace GarviDor.Core.Manager
{
    using System;
    using System.Threading.Tasks;
    using GarviDor.Core.Enums;
    using GarviDor.Core.ViewModels;
    using System.Threading;

    public class DataSyncManager
    {
        private static DataSyncManager _singleInstance = new DataSyncManager();

        public static readonly ManualResetEvent myResetEvent = new ManualResetEvent(true);

        private bool _isDirtyChild;

        private bool _isDirtyOthers;

        private HttpResultEnum _result;

        /// <summary>
        /// Static and shared; the constructor puts it one year back, so the first check after start
        /// reports expiry for any sync type.
        /// </summary>
        private static DateTime lastSyncTime;

        private static readonly long EXPIRATION_TIME_SEC = 600;

        public static readonly string JSCodeForSetEventListener = "javascript:var elem = document.getElementsByTagName('HEAD')[0];"
        + "elem.addEventListener('updated', function (e) {var iframe = document.createElement('iframe');"
        + "iframe.style.visibility = 'hidden';iframe.style.display = 'none';"
        + "iframe.src = 'setdirty://?msg=CHILD';document.body.appendChild(iframe);}, false);";

        public bool IsDirty{
            get { return _isDirty; }
            set {
                if (_isDirty == value)
                {
                    return;
                }
                _isDirty = value;
            }
        }

        private bool _isDirty;

        public bool IsSyncing
        {
            get { return _isSyncing; }
            set
            {
                if (_isSyncing == value)
                {
                    return;
                }
                _isSyncing = value;
            }
        }

        private bool _isSyncing;

        public static DataSyncManager GetInstance()
        {
            return _singleInstance;
        }

        private DataSyncManager()
        {
            lastSyncTime = DateTime.UtcNow.AddYears(-1);
        }

        private void ClearDirty()
        {
            //ClearDirty is manually called after success sync.
            _isDirtyChild = false;
            _isDirtyOthers = false;
            _isDirty = false;
        }

        /// <summary>
        /// Example: with a dirty flag set and the last success 500 s ago, CheckSync gives true,
        /// while any other type ignores the flags and gives false until more than 600 s have
        /// passed.
        /// </summary>
        public bool IsSyncNeeded(SyncTypeEnum syncType)
        {
            if (syncType == SyncTypeEnum.ForceSync || syncType == SyncTypeEnum.CheckSync)
            {
                if (_isDirtyChild || _isDirtyOthers || _isDirty)
                {
                    return true;
                }
            }
            return IsExpiredTimeElapsed();
        }

        public async Task<HttpResultEnum> Sync(BaseDataSyncViewModel model, SyncTypeEnum syncType)
        {

            if (!IsSyncNeeded(syncType))
            {
                return HttpResultEnum.OK;
            }

            if (IsSyncing)
            {
                // Polls every 100 ms; the waiting caller then returns the _result stored by the
                // sync that was running rather than starting its own.
                while (IsSyncing)
                {
                    await Task.Delay(100);
                }
                return _result;
            }
            else
            {
                IsSyncing = true;
                try
                {
                    // IsSyncing is reset in the finally block, even if DataSyncCore throws.
                    var result = await model.DataSyncCore();
                    _result = result;
                    if(result == HttpResultEnum.OK)
                    {
                        WebViewManager.GetInstance().ClearHtmlData();
                        ClearDirty();
                        lastSyncTime = DateTime.UtcNow;
                    }
                    return result;
                }
                finally
                {
                    IsSyncing = false;
                }
            }
        }

        private bool IsExpiredTimeElapsed()
        {
            var now = DateTime.UtcNow;
            //chk server clock roll back during expired duration.
            if (now < lastSyncTime)
            {
                // A current time earlier than the last sync counts as expired; otherwise exactly
                // 600 s elapsed gives false and 601 s gives true.
                return true;
            }

            return (now - lastSyncTime).TotalSeconds > EXPIRATION_TIME_SEC;
        }
    }
}
