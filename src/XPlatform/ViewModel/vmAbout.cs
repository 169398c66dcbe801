/*
 * Backs an about screen: it exposes the app name and version through Xamarin.Essentials and a set
 * of commands that open websites, compose emails or show the phone dialer. Each command property
 * wraps one private handler, and each handler logs any exception it catches through
 * ExceptionHandler and then rethrows it to the caller.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuariTro.XPlatform.ViewModel {
	public class vmAbout : BaseViewModel {
		/// <summary>
		/// A new Command object is built on every read of the property, so a binding that reads it
		/// twice gets two distinct instances.
		/// </summary>
		public ICommand CommandLexpress { get { return new Command(delegate () { OnLexpressTapped(); }); } }
		public ICommand CommandLeMauricien { get { return new Command(delegate () { OnLeMauricienTapped(); }); } }
		public ICommand CommandDefiMedia { get { return new Command(delegate () { OnDefiMediaTapped(); }); } }
		public ICommand CommandNousContacter { get { return new Command(delegate () { OnNousContacterTapped(); }); } }
		public ICommand CommandLexpressEmail { get { return new Command(delegate () { OnLexpressEmailTapped(); }); } }
		public ICommand CommandLeMauricienEmail { get { return new Command(delegate () { OnLeMauricienEmailTapped(); }); } }
		public ICommand CommandDefiMediaEmail { get { return new Command(delegate () { OnDefiMediaEmailTapped(); }); } }
		public ICommand CommandLexpressPhone { get { return new Command(delegate () { OnLexpressPhoneTapped(); }); } }
		public ICommand CommandLeMauricienPhone { get { return new Command(delegate () { OnLeMauricienPhoneTapped(); }); } }
		public ICommand CommandDefiMediaPhone { get { return new Command(delegate () { OnDefiMediaPhoneTapped(); }); } }

		/// <summary>
		/// ApplicationVersion comes from VersionTracking and ApplicationVersionString from AppInfo,
		/// two separate Essentials APIs for the running build's version.
		/// </summary>
		public string ApplicationName => AppInfo.Name;
		public string ApplicationVersion => VersionTracking.CurrentVersion;
		public string ApplicationVersionString => AppInfo.VersionString;

		public vmAbout() {
		}

		void OnLexpressTapped() {
			try {
				// Launcher.OpenAsync passes the URI to the platform's default handler, for an http
				// address the browser.
				Launcher.OpenAsync(new Uri("http://www.lexpress.mu"));
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		void OnLexpressEmailTapped() {
			try {
				// A mailto URI makes the launcher open the default email app with this recipient
				// filled in.
				Launcher.OpenAsync(new Uri("mailto:digital@lasentinelle.mu"));
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		void OnLexpressPhoneTapped() {
			try {
				// PhoneDialer.Open shows the dialer with the number prefilled; the user still
				// places the call.
				PhoneDialer.Open("+230 206 8200");
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		void OnLeMauricienTapped() {
			try {
				Launcher.OpenAsync(new Uri("http://www.lemauricien.com"));
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		void OnLeMauricienEmailTapped() {
			try {
				Launcher.OpenAsync(new Uri("mailto:lemauricien.redaction@gmail.com"));
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		void OnLeMauricienPhoneTapped() {
			try {
				PhoneDialer.Open("+230 207 8200");
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		void OnDefiMediaTapped() {
			try {
				Launcher.OpenAsync(new Uri("http://www.defimedia.info"));
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		void OnDefiMediaEmailTapped() {
			try {
				Launcher.OpenAsync(new Uri("mailto:webmaster@defimedia.info"));
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		void OnDefiMediaPhoneTapped() {
			try {
				PhoneDialer.Open("+230 207 0666");
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Bound to CommandNousContacter, the general contact entry, rather than to one of the
		/// per-site email commands.
		/// </summary>
		void OnNousContacterTapped() {
			try {
				Launcher.OpenAsync(new Uri("mailto:contact@newsapp.example"));
			} catch (Exception ex) {
				ExceptionHandler.LogException(ex);
				throw ex;
			}
		}
	}
}
