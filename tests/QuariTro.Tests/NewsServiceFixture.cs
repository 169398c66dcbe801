using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using NewsService;
using QuariTro.Droid;
using QuariTro.Xamarin.View;
using QuariTro.XPlatform.Model;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace QuariTro.Tests
{
    /// <summary>
    /// The stand-in news service, started in this process on 127.0.0.1; the app reaches it through the proxy setting.
    /// </summary>
    public sealed class NewsServiceFixture : IDisposable
    {
        readonly WebApplication service;

        public NewsServiceFixture()
        {
            service = NewsServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            service.StartAsync().GetAwaiter().GetResult();
            Proxy = new WebProxy(service.Urls.First());
            HttpClient.DefaultProxy = Proxy;
            Store = service.Services.GetRequiredService<NewsStore>();
        }

        public IWebProxy Proxy { get; }

        public NewsStore Store { get; }

        public void Dispose() => service.StopAsync().GetAwaiter().GetResult();
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<NewsServiceFixture>
    {
    }

    static class Screen
    {
        /// <summary>
        /// Starts the app with an empty home list, so that the home page loads it when it appears.
        /// </summary>
        public static vHome Home()
        {
            vHome.ViewModel.ArticlesCollection.Clear();
            var home = (vHome)Current(Phone.Start());
            Phone.WaitWhileBusy(home);
            return home;
        }

        public static Page Current(Application app) => ((NavigationPage)((FlyoutPage)app.MainPage).Detail).CurrentPage;

        /// <summary>
        /// Selects the menu's entry of that title, as the user taps it, and answers the page shown.
        /// </summary>
        public static Page Menu(Application app, string title)
        {
            var master = (vMenuMaster)((FlyoutPage)app.MainPage).Flyout;
            master.ListView.SelectedItem = master.ListView.ItemsSource.Cast<mMenuItem>().Single(m => m.Title == title);
            return Current(app);
        }

        /// <summary>
        /// The alerts that the app shows while the action runs, each as "title: message".
        /// </summary>
        public static List<string> Alerts(Action action)
        {
            var alerts = new List<string>();
            var subscriber = new object();
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (p, a) => alerts.Add(a.Title + ": " + a.Message));
            try { action(); }
            finally { MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName); }
            return alerts;
        }

        public static void Tap(Page page, string toolbarItem) =>
            ((IMenuItemController)page.ToolbarItems.Single(t => t.Text == toolbarItem)).Activate();

        public static void Until(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(10))
                Thread.Sleep(20);
            Assert.True(condition());
        }
    }
}
