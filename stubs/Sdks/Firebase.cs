// Stand-in for Firebase (not served): instance id and token of this install, pushes delivered to the messaging service, dynamic links the device was told.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Gms.Tasks;
using Android.Host;
using Android.OS;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        /// <summary>What the SDK's start-up provider does: makes the instance id, announcing a new token to the app.</summary>
        public static FirebaseApp InitializeApp(Context context)
        {
            var id = Iid.FirebaseInstanceId.Instance;
            return new FirebaseApp();
        }
    }
}

namespace Firebase.Iid
{
    /// <summary>Id and token of this install, kept in the app's files (a new install gets new ones).</summary>
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public const string ActionInstanceIdEvent = "com.google.firebase.INSTANCE_ID_EVENT";

        static readonly object Gate = new object();
        static FirebaseInstanceId _instance;

        FirebaseInstanceId(string id, string token)
        {
            Id = id;
            Token = token;
        }

        public static FirebaseInstanceId Instance
        {
            get
            {
                lock (Gate)
                {
                    if (_instance != null) return _instance;
                    var file = Path.Combine(AndroidHost.Application.FilesDir.Path, "firebase_instance_id");
                    if (File.Exists(file))
                    {
                        var lines = File.ReadAllLines(file);
                        _instance = new FirebaseInstanceId(lines[0], lines[1]);
                    }
                    else
                    {
                        var id = Guid.NewGuid().ToString("N").Substring(0, 11);
                        _instance = new FirebaseInstanceId(id, id + ":" + Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N"));
                        File.WriteAllLines(file, new[] { _instance.Id, _instance.Token });
                        // A new token is announced to the app's instance-id service.
                        AndroidHost.Application.StartService(new Intent(ActionInstanceIdEvent));
                    }
                    return _instance;
                }
            }
        }

        public string Id { get; }
        public string Token { get; }
    }

    /// <summary>Started with INSTANCE_ID_EVENT when the token is new.</summary>
    public abstract class FirebaseInstanceIdService : Service
    {
        public override IBinder OnBind(Intent intent) => null;

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            OnTokenRefresh();
            StopSelf();
            return StartCommandResult.NotSticky;
        }

        public virtual void OnTokenRefresh() { }
    }
}

namespace Firebase.Messaging
{
    /// <summary>A data message: each extra of the MESSAGING_EVENT intent is one entry of Data.</summary>
    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) { Data = data; }

        public IDictionary<string, string> Data { get; }
    }

    /// <summary>Started with MESSAGING_EVENT for each push; hands it to OnMessageReceived.</summary>
    public abstract class FirebaseMessagingService : Service
    {
        public const string ActionMessagingEvent = "com.google.firebase.MESSAGING_EVENT";

        public override IBinder OnBind(Intent intent) => null;

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            var data = new Dictionary<string, string>();
            var extras = intent?.Extras;
            if (extras != null)
            {
                foreach (var key in extras.KeySet()) data[key] = extras.GetValue(key)?.ToString();
            }
            OnMessageReceived(new RemoteMessage(data));
            StopSelf();
            return StartCommandResult.NotSticky;
        }

        public virtual void OnMessageReceived(RemoteMessage message) { }
    }
}

namespace Firebase.DynamicLinks
{
    public class PendingDynamicLinkData : Java.Lang.Object
    {
        public PendingDynamicLinkData(Android.Net.Uri link) { Link = link; }
        public Android.Net.Uri Link { get; }
    }

    /// <summary>The pending link is the one the device was told ("dynamiclink"); it is handed out once.</summary>
    public class FirebaseDynamicLinks : Java.Lang.Object
    {
        public static FirebaseDynamicLinks Instance { get; } = new FirebaseDynamicLinks();

        public Task GetDynamicLink(Intent intent)
        {
            var link = AndroidHost.Told("dynamiclink");
            if (link == null) return new Task(null);
            AndroidHost.Forget("dynamiclink");
            return new Task(new PendingDynamicLinkData(Android.Net.Uri.Parse(link)));
        }
    }
}
