// Stand-in for Mono.Android's Android.Runtime (the Android runtime's hook for unhandled exceptions),
// which only an Android head brings. Off a phone nothing raises the event.
using System;

namespace Android.Runtime
{
    public static class AndroidEnvironment
    {
#pragma warning disable CS0067
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;
#pragma warning restore CS0067
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public bool Handled { get; set; }
        public Exception Exception { get; set; }
    }
}
