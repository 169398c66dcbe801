/*
 * Backs the home list. ExecuteLoadDataCommand either replaces ArticlesCollection with the first
 * page from LiveAccess.DownloadArticles_All or appends the next page, skipping articles already
 * present. Search mode is a toggle: it parks the current list in ArticlesBeforeSearch and sends
 * SearchText with each request until switched off. IsLoading allows one load at a time.
 * IsRefreshing and IsLoadingIncrementally tell the view which kind of load is running.
 */
using QuariTro.XPlatform.Model;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuariTro.XPlatform.ViewModel
{
    public class vmHome : BaseViewModel
    {
        public ICommand SearchCommand
        {
            // A new Command is built on each read. Search and refresh both run a full reload, and
            // search text is picked up from SearchText while search mode is on.
            get { return new Command(async () => await ExecuteLoadDataCommand(true)); }
        }

        public ICommand RefreshCommand
        {
            get { return new Command(async () => await ExecuteLoadDataCommand(true)); }
        }

        public vmHome() : base()
        {
            ArticlesBeforeSearch = new List<mArticle>();
            IsSearchVisible = false;
            SearchText = string.Empty;
            IsLoading = false;
            HasMoreItems = true;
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
            get { return _isRefreshing; }
            set { _isRefreshing = value; OnPropertyChanged("IsRefreshing"); }
        }

        System.Collections.ObjectModel.ObservableCollection<mArticle> _articlesCollection;
        public System.Collections.ObjectModel.ObservableCollection<mArticle> ArticlesCollection
        {
            get
            {
                // The first read creates an empty collection through the setter, so
                // PropertyChanged is raised from inside the getter.
                if (_articlesCollection == null)
                    ArticlesCollection = new System.Collections.ObjectModel.ObservableCollection<mArticle>();

                return _articlesCollection;
            }
            set
            {
                _articlesCollection = value;
                OnPropertyChanged("ArticlesCollection");
            }
        }

        System.Collections.ObjectModel.ObservableCollection<mArticle> _articlesPlusLus;
        public System.Collections.ObjectModel.ObservableCollection<mArticle> ArticlesPlusLus
        {
            get
            {
                return _articlesPlusLus;
            }
            set
            {
                _articlesPlusLus = value;
                OnPropertyChanged("ArticlesPlusLus");
            }
        }

        System.Collections.ObjectModel.ObservableCollection<mArticle> _opinionsCollection;
        public System.Collections.ObjectModel.ObservableCollection<mArticle> OpinionsCollection
        {
            get
            {
                return _opinionsCollection;
            }
            set
            {
                _opinionsCollection = value;
                OnPropertyChanged("OpinionsCollection");
            }
        }

        System.Collections.ObjectModel.ObservableCollection<mArticle> _mediaCollection;
        public System.Collections.ObjectModel.ObservableCollection<mArticle> MediaCollection
        {
            get
            {
                return _mediaCollection;
            }
            set
            {
                _mediaCollection = value;
                OnPropertyChanged("MediaCollection");
            }
        }

        string _searchText;
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
                OnPropertyChanged("SearchText");
            }
        }

        bool _isSearchVisible;
        public bool IsSearchVisible
        {
            get
            {
                return _isSearchVisible;
            }
            set
            {
                _isSearchVisible = value;
                OnPropertyChanged("IsSearchVisible");
            }
        }

        /// <summary>
        /// Holds the list shown before search mode was switched on, so ChangeSearchMode can put it
        /// back.
        /// </summary>
        public List<mArticle> ArticlesBeforeSearch { get; set; }

        public async Task ExecuteLoadDataCommand(bool cleanAll)
        {
            // A call made while another load runs is dropped, not queued.
            if (IsLoading)
                return;

            try
            {
                string eventName = "Home Load";

                IsLoading = true;
                // During a load exactly one of these two flags is true: IsRefreshing for a full
                // reload, IsLoadingIncrementally for load more.
                IsLoadingIncrementally = cleanAll == true ? false : true;
                IsRefreshing = cleanAll;

                QueryParameter param = new QueryParameter
                {
                    Skip = 0
                };

                //Clean all OR Load More
                if (cleanAll == true)
                    ArticlesCollection = new System.Collections.ObjectModel.ObservableCollection<mArticle>();
                else
                {
                    eventName += " More";
                    // Paging uses the number of items already shown: with 20 articles loaded, the
                    // request asks the server to skip 20.
                    param.Skip = ArticlesCollection.Count;
                }


                //Search Mode
                if (IsSearchVisible)
                {
                    // The analytics event name grows with the mode, giving "Home Load", "Home Load
                    // More", "Home Load Search" or "Home Load More Search".
                    eventName += " Search";
                    // SearchText is sent only in search mode; otherwise QueryParameter's default
                    // empty string goes out.
                    param.SearchText = SearchText;
                }

                //Track analytics
                Analytics.TrackEvent(eventName, new Dictionary<string, string> { { "OS", Definitions.OS } });


                var realArticles = await LiveAccess.DownloadArticles_All(param);

                if (cleanAll == true)
                {
                    // A full reload replaces the collection object, so bindings receive a new
                    // collection rather than change notifications on the old one.
                    ArticlesCollection = new System.Collections.ObjectModel.ObservableCollection<mArticle>(realArticles);
                }
                else
                {
                    foreach (var item in realArticles)
                    {
                        // Duplicates are matched by ArticleID, so if 2 of a 20-article page are
                        // already in the list, only 18 are appended.
                        if (ArticlesCollection.Where(x => x.ArticleID == item.ArticleID).Count() == 0)
                            ArticlesCollection.Add(item);
                    }
                }


            }
            catch (Exception ex)
            {
                // ExceptionHandler logs and shows the failure. The list keeps what it had, which
                // after a failed full reload is the empty collection created above.
                ExceptionHandler.HandleException(ex);
            }
            finally
            {
                // The flags are reset in every case so the guard at the top lets the next load
                // through.
                IsLoading = false;
                IsLoadingIncrementally = false;
                IsRefreshing = false;
            }
        }

        public void ChangeSearchMode()
        {
            // IsSearchVisible still holds the old state here, so true means search is being
            // switched off and the parked list is put back.
            if (IsSearchVisible)
            {
                //Search Mode - ACTIVE
                ArticlesCollection = new System.Collections.ObjectModel.ObservableCollection<mArticle>();
                //Put vmNews.NewsBeforeSearch in ArticlesCollection
                ArticlesCollection = new System.Collections.ObjectModel.ObservableCollection<mArticle>(ArticlesBeforeSearch);

            }
            else
            {
                //Search Mode - INACTIVE
                //Store ArticlesCollection in ArticlesBeforeSearch
                ArticlesBeforeSearch = ArticlesCollection.ToList();

                //Delete ArticlesCollection
                ArticlesCollection = new System.Collections.ObjectModel.ObservableCollection<mArticle>();
            }

            // Flipping the flag after the branch keeps the branch test on the old state.
            IsSearchVisible = !IsSearchVisible;
            // Clearing the text on each toggle means a new search starts empty.
            SearchText = string.Empty;
        }

        bool _isLoadingIncrementally;
        public bool IsLoadingIncrementally
        {
            get { return _isLoadingIncrementally; }
            set { _isLoadingIncrementally = value; OnPropertyChanged("IsLoadingIncrementally"); }
        }

        bool _hasMoreItems;
        public bool HasMoreItems
        {
            get { return _hasMoreItems; }
            set { _hasMoreItems = value; OnPropertyChanged("HasMoreItems"); }
        }

        /// <summary>
        /// Load articles More Articles
        /// </summary>
        public ICommand LoadMoreItemsCommand
        {
            get
            {
                return new Command(
                    async () =>
                    {
                        // Load more does nothing until a first load has filled the list; with an
                        // empty list Skip would be 0 and repeat the first page.
                        if (ArticlesCollection == null || ArticlesCollection.Count == 0) return;

                        // Passing false appends the next page instead of replacing the list.
                        await ExecuteLoadDataCommand(false);
                    }
                );
            }
        }
    }
}
