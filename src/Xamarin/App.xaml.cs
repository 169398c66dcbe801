/*
 * Starts the Xamarin.Forms application: it hooks process-wide and Android unhandled-exception
 * events so failures are reported as analytics events, registers a navigation service that maps
 * page keys to view types, and shows the menu page. OnStart then starts App Center with analytics
 * and crash reporting. A lazily created ViewModelLocator is shared through a static property.
 */
using System;
using System.Net.Http;
using GalaSoft.MvvmLight.Ioc;
using QuariTro.XPlatform.ViewModel;
using QuariTro.Xamarin.Infrastructure;
using QuariTro.Xamarin.View;
using Android.Runtime;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CommonServiceLocator;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin {
	public partial class App : Application {
		public App() {
			InitializeComponent();

			// Removing before adding keeps a single subscription if App is constructed more than
			// once in the same process.
			AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironment_UnhandledExceptionRaiser;
			AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;

			INavigationService navigationService;
			// The service is configured and registered only once per container; a later App
			// instance reuses the registered one.
			if (!SimpleIoc.Default.IsRegistered<INavigationService>()) {
				navigationService = new NavigationService();
				navigationService.Configure (AppPages.vMenu, typeof(vMenu));
				navigationService.Configure (AppPages.vHome, typeof(vHome));
				navigationService.Configure (AppPages.vArticle, typeof(vArticle));
				navigationService.Configure (AppPages.vLesPlusLus, typeof(vLesPlusLus));
				navigationService.Configure (AppPages.vAbout, typeof(vAbout));

				SimpleIoc.Default.Register<INavigationService>(() => navigationService);
			} else
				navigationService = SimpleIoc.Default.GetInstance<INavigationService>();

			MainPage = new vMenu();
		}

		private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e) {
			try {
				// Marking it handled tells the Android runtime not to terminate the process for
				// this exception.
				e.Handled = true;
				string sText = "UnhandledException";
				if (e.Exception != null)
					sText += ": " + e.Exception.Message + ".";
				if (e.Exception != null && e.Exception.InnerException != null)
					sText += " InnerException: " + e.Exception.InnerException.Message + ".";
				// The message text becomes the event name, e.g. "UnhandledException: Boom.
				// InnerException: Inner.".
				Analytics.TrackEvent(sText);
			} catch { }
		}

		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			try {
				string sText = "UnhandledException";
				if (e.ExceptionObject != null)
					sText += ": " + e.ExceptionObject.ToString() + ".";
				Analytics.TrackEvent(sText);
			} catch { }
		}

		static ViewModelLocator _locator;
		public static ViewModelLocator Locator {
			// Created on first read and reused afterwards; creation is not synchronized across
			// threads.
			get { return _locator ?? (_locator = new ViewModelLocator()); }
		}

		protected override void OnStart() {
			// Handle when your app starts
			AppCenter.Start("android={Your Android App secret here};"
				+ "uwp={Your UWP App secret here};"
				+ "ios={Your iOS App secret here};",
				typeof(Analytics), typeof(Crashes));
			Analytics.SetEnabledAsync(true);
		}

		protected override void OnSleep() {
			// Handle when your app sleeps
		}

		protected override void OnResume() {
			// Handle when your app resumes
		}
	}
}
