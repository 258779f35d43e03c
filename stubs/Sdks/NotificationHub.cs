// Stand-in for WindowsAzure.Messaging (not served): the hub keeps the device's template registrations in memory.
using System.Collections.Generic;
using Android.Content;

namespace WindowsAzure.Messaging
{
    public class NotificationHub : Java.Lang.Object
    {
        /// <summary>Every registration made (for the device to show).</summary>
        public static readonly List<TemplateRegistration> Registrations = new List<TemplateRegistration>();

        readonly string _path;

        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
            // The connection string and context are ignored; the Azure client uses the connection
            // string to reach the hub over the network.
            _path = notificationHubPath;
        }

        public void UnregisterAll(string pnsHandle)
        {
            lock (Registrations) Registrations.RemoveAll(r => r.HubPath == _path && r.PnsHandle == pnsHandle);
        }

        public TemplateRegistration RegisterTemplate(string pnsHandle, string templateName, string template, params string[] tags)
        {
            var registration = new TemplateRegistration(_path, pnsHandle, templateName, template, tags);
            lock (Registrations) Registrations.Add(registration);
            return registration;
        }
    }

    public class TemplateRegistration : Java.Lang.Object
    {
        internal TemplateRegistration(string hubPath, string pnsHandle, string name, string bodyTemplate, string[] tags)
        {
            HubPath = hubPath;
            PnsHandle = pnsHandle;
            Name = name;
            BodyTemplate = bodyTemplate;
            Tags = tags;
        }

        public string HubPath { get; }
        public string PnsHandle { get; }
        public string Name { get; }
        public string BodyTemplate { get; }
        public string[] Tags { get; }

        public override string ToString() => Name + " [" + string.Join(",", Tags) + "] " + BodyTemplate;
    }
}
