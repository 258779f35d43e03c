// Stand-in for Microsoft.AppCenter (not served): records that crash reporting was started; nothing is sent.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>The services started, by name (for the device to show).</summary>
        public static readonly List<string> StartedServices = new List<string>();

        public static void Start(string appSecret, params Type[] services)
        {
            foreach (var service in services) StartedServices.Add(service.Name);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
