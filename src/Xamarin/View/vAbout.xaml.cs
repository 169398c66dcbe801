/*
 * Shows an about page bound to a shared view model and makes its Facebook image open the Facebook
 * app, falling back to the website. The view model is fetched lazily from the app locator and
 * cached in a static field, so all instances share it. Each tap records an analytics event tagged
 * with the OS before launching.
 */
using QuariTro.XPlatform;
using QuariTro.XPlatform.ViewModel;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vAbout : ContentPage
    {
        /// <summary>
        /// Null until the first read of ViewModel, then reused.
        /// </summary>
        private static vmAbout viewModel;

        public static vmAbout ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = App.Locator.vmAbout;
                }
                return viewModel;
            }
        }

        public vAbout()
        {
            try
            {
                InitializeComponent();
                this.BindingContext = ViewModel;

                TapGestureRecognizer facebookTap = new TapGestureRecognizer();
                facebookTap.Tapped += async (s, e) =>
                {
                    try
                    {
                        Analytics.TrackEvent("Home Facebook", new Dictionary<string, string> { { "OS", QuariTro.XPlatform.Definitions.OS } });
                        try
                        {
                            // If the app URI cannot be opened, the catch below opens the web
                            // address instead.
                            await Launcher.OpenAsync(new Uri("fb://page/1000000000000000"));
                        }
                        catch
                        {
                            await Launcher.OpenAsync(new Uri("http://www.facebook.com/SampleApp"));
                        }
                    }
                    catch
                    {
                    }
                };
                // imgFacebook comes from the XAML, so this must follow InitializeComponent.
                this.imgFacebook.GestureRecognizers.Add(facebookTap);
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }

        }
    }
}
