/*
 * Loads the most-read list. ExecuteLoadDataCommand fetches it through
 * LiveAccess.DownloadArticles_PlusLus and replaces ArticlesPlusLus. IsLoading blocks overlapping
 * calls, and IsRefreshing stays on while the request runs.
 */
using QuariTro.XPlatform.Model;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuariTro.XPlatform.ViewModel
{
    public class vmLesPlusLus : BaseViewModel
    {
        public vmLesPlusLus() : base()
        {

            IsLoading = false;
        }

        bool _isLoading;
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }

        bool _isRefreshing;
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }

        System.Collections.ObjectModel.ObservableCollection<mArticle> _articlesPlusLus;
        public System.Collections.ObjectModel.ObservableCollection<mArticle> ArticlesPlusLus
        {
            get
            {
                // The first read creates an empty collection through the setter, which raises
                // PropertyChanged from inside the getter.
                if (_articlesPlusLus == null)
                    ArticlesPlusLus = new System.Collections.ObjectModel.ObservableCollection<mArticle>();

                return _articlesPlusLus;
            }
            set
            {
                _articlesPlusLus = value;
                OnPropertyChanged("ArticlesPlusLus");
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                // Each read builds a new Command around the same full reload.
                return new Command(async () => await ExecuteLoadDataCommand());
            }
        }

        public async Task ExecuteLoadDataCommand()
        {
            // A call made during a load returns at once, without tracking an analytics event.
            if (IsLoading)
                return;

            try
            {
                //Track analytics
                Analytics.TrackEvent("PlusLus Load", new Dictionary<string, string> { { "OS", Definitions.OS } });

                IsLoading = true;

                // The check skips the set, and its change notification, when IsRefreshing is
                // already true.
                if (!IsRefreshing)
                    IsRefreshing = true;

                var realArticles = await LiveAccess.DownloadArticles_PlusLus();

                // Each load replaces the whole collection; this list has no paging.
                ArticlesPlusLus = new System.Collections.ObjectModel.ObservableCollection<mArticle>(realArticles);
            }
            catch (Exception ex)
            {
                // On failure the previous list stays in place, and ExceptionHandler logs and shows
                // the error.
                ExceptionHandler.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
                IsRefreshing = false;
            }
        }
    }
}
