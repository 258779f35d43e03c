// Stand-in for Google Play services tasks (not served): a finished task whose listeners run on the UI queue.
using Android.Host;

namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object result);
    }

    public interface IOnFailureListener
    {
        void OnFailure(Java.Lang.Exception e);
    }

    public class Task : Java.Lang.Object
    {
        internal Task(Java.Lang.Object result, Java.Lang.Exception exception = null)
        {
            Result = result;
            Exception = exception;
        }

        /// <summary>
        /// Result is null here when the task failed; Play services' Task.Result throws instead.
        /// </summary>
        public Java.Lang.Object Result { get; }
        public Java.Lang.Exception Exception { get; }
        public bool IsSuccessful => Exception == null;

        public Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            if (IsSuccessful) AndroidHost.Post(() => listener.OnSuccess(Result));
            return this;
        }

        public Task AddOnFailureListener(IOnFailureListener listener)
        {
            if (!IsSuccessful) AndroidHost.Post(() => listener.OnFailure(Exception));
            return this;
        }
    }
}
