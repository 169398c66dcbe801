/*
 * Checks the contact page and the exception handler on an app started by Phone.Start. What taps
 * and errors cause is read back from console output and from the alerts that Screen.Alerts
 * collects, so each test captures Console.Out only around the step it checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using QuariTro.Droid;
using QuariTro.Xamarin.View;
using QuariTro.XPlatform;
using Xamarin.Forms;
using Xunit;

namespace QuariTro.Tests
{
    [Collection("app")]
    public class AboutTests
    {
        /// <summary>
        /// Depth-first: each child comes just before its own descendants, so labels[0] is the first
        /// label in the page's logical tree.
        /// </summary>
        static IEnumerable<Element> Descendants(Element element) =>
            element.LogicalChildren.SelectMany(child => new[] { child }.Concat(Descendants(child)));

        /// <summary>
        /// Named Console, so the class's own calls must write System.Console; finally puts the old
        /// writer back even if the action throws.
        /// </summary>
        static string Console(Action action)
        {
            var output = System.Console.Out;
            var written = new StringWriter();
            System.Console.SetOut(written);
            try { action(); }
            finally { System.Console.SetOut(output); }
            return written.ToString();
        }

        [Fact]
        public void Contact_ShowsTheAppAndReachesTheDevice()
        {
            var app = Phone.Start();
            var page = Assert.IsType<vAbout>(Screen.Menu(app, "contact"));
            var labels = Descendants(page).OfType<Label>().ToList();

            // The first label's text comes from its FormattedText spans, joined here in order.
            Assert.Equal("QuariTro    (1.2.0)", string.Concat(labels[0].FormattedText.Spans.Select(s => s.Text)));
            // Assumes the view's first gesture recognizer is a tap; SendTapped raises it as a
            // finger would.
            void Tap(View view) => ((TapGestureRecognizer)view.GestureRecognizers[0]).SendTapped(view);
            var taps = Console(() =>
            {
                foreach (var text in new[] { "www.lexpress.mu", "digital@lasentinelle.mu", "+230 206 8200" })
                    Tap(labels.Single(l => l.Text == text));
                Tap(page.FindByName<Image>("imgFacebook"));
            });

            // Analytics lines are dropped so only the order of launcher and dialer calls is
            // compared; the bare host gains a trailing slash because System.Uri writes the root
            // path.
            Assert.Equal(new[]
            {
                "Launcher.OpenAsync: http://www.lexpress.mu/",
                "Launcher.OpenAsync: mailto:digital@lasentinelle.mu",
                "PhoneDialer.Open: +230 206 8200",
                "Launcher.OpenAsync: fb://page/1000000000000000",
            }, taps.Split(System.Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Where(l => !l.StartsWith("Analytics")));
        }

        [Fact]
        public void HandleException_ReportsAndShowsTheMessageOfItsKind()
        {
            Phone.Start();
            string title = null, message = null;
            ExceptionHandler.GetDisplayMessage(new HttpRequestException("no network"), ref title, ref message);
            Assert.Equal(("Connection Error", "no network"), (title, message));
            ExceptionHandler.GetDisplayMessage(new NullReferenceException("no article"), ref title, ref message);
            Assert.Equal(("Null Reference", "no article"), (title, message));
            ExceptionHandler.GetDisplayMessage(new InvalidOperationException("inner"), ref title, ref message);
            // An exception kind with no title of its own gets the generic text, not its own
            // message.
            Assert.Equal(("Unknown Error", "An unknown error has occurred, please try again"), (title, message));

            var logged = string.Empty;
            // Console capture runs inside the alert collection, so both the alert and the crash
            // report from one HandleException call are seen.
            var alerts = Screen.Alerts(() => logged = Console(() => ExceptionHandler.HandleException(new HttpRequestException("no network"))));

            Assert.Equal(new[] { "Connection Error: no network" }, alerts);
            Assert.Contains("Crashes.TrackError: HttpRequestException: no network", logged);
        }
    }
}
