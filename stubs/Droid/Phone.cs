// Stand-in for the Android head of the app: it creates the App on the stand-in platform and does what the
// phone's renderers do for it (pages appearing, alerts shown), and reads back what a screen would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using QuariTro.Xamarin;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace QuariTro.Droid
{
    public static class Phone
    {
        static readonly object alerts = new object();

        static Phone()
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine("Alert: " + alert.Title + " - " + alert.Message);
                alert.SetResult(false);
            });
        }

        /// <summary>
        /// Starts the app as the phone does: creates it, starts it and shows its main page.
        /// </summary>
        public static App Start()
        {
            var app = new App();
            app.MainPage.IsPlatformEnabled = true;
            app.SendStart();
            Show(app.MainPage);
            return app;
        }

        static void Show(Page page)
        {
            if (page is NavigationPage navigation)
                navigation.Pushed += (s, e) => e.Page.SendAppearing();

            page.SendAppearing();

            if (page is FlyoutPage flyout)
            {
                flyout.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(FlyoutPage.Detail))
                        Show(flyout.Detail);
                };
                Show(flyout.Detail);
            }
        }

        /// <summary>
        /// Waits until the page is no longer busy, as its activity indicator would show.
        /// </summary>
        public static void WaitWhileBusy(Page page)
        {
            var watch = Stopwatch.StartNew();
            while (page.IsBusy && watch.Elapsed < TimeSpan.FromSeconds(30))
                Thread.Sleep(20);
        }

        /// <summary>
        /// The rows that a list shows: each item through its template, the visible texts of each row.
        /// </summary>
        public static IEnumerable<string> Rows(DataTemplate template, IEnumerable items)
        {
            foreach (var item in items ?? new object[0])
            {
                var row = (Element)template.CreateContent();
                row.BindingContext = item;
                yield return string.Join(" | ", Texts(row));
            }
        }

        static IEnumerable<string> Texts(Element element)
        {
            if (element is Label label)
                return label.IsVisible && !string.IsNullOrEmpty(label.Text) ? new[] { label.Text } : new string[0];
            return element.LogicalChildren.SelectMany(Texts);
        }
    }
}
