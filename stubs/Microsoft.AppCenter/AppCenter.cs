// Stand-in for the Microsoft.AppCenter packages (App Center analytics and crash reporting),
// which no registry here serves. It writes to the console what the app hands it, nothing more.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Console.WriteLine("AppCenter.Start: " + string.Join(", ", services.Select(s => s.Name)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var text = properties == null ? string.Empty : string.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
            Console.WriteLine("Analytics.TrackEvent: " + name + (text.Length > 0 ? " (" + text + ")" : string.Empty));
        }

        public static Task SetEnabledAsync(bool enabled)
        {
            Console.WriteLine("Analytics.SetEnabledAsync: " + enabled);
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Console.WriteLine("Crashes.TrackError: " + exception.GetType().Name + ": " + exception.Message);
        }
    }
}
