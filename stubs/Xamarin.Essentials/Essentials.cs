// Stand-in for the phone's side of Xamarin.Essentials (its Android build), which only a phone head brings:
// the app compiles against the package, and the stand-in head loads this assembly in its place.
// The launcher and the dialer write to the console what the phone would open or dial; the app's name
// and version are those of the head's assembly, as a phone reads them from the head's package.
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("Launcher.OpenAsync: " + uri);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Console.WriteLine("PhoneDialer.Open: " + number);
    }

    public static class AppInfo
    {
        static readonly Assembly Head = Assembly.Load(new AssemblyName("QuariTro.Droid"));

        public static string Name => Head.GetCustomAttribute<AssemblyProductAttribute>().Product;

        public static string VersionString => Head.GetName().Version.ToString(3);
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => AppInfo.VersionString;
    }
}
