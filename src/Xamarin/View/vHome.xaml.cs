/*
 * Home page for browsing articles. It binds to a shared view model, loads data when the page
 * appears with an empty list, and offers refresh and search toolbar buttons. Tapping a single
 * article opens its preview page. The view model's IsLoading flag stops a second tap from starting
 * another navigation while one is being set up.
 */
using QuariTro.XPlatform;
using QuariTro.XPlatform.Model;
using QuariTro.XPlatform.ViewModel;
using QuariTro.Xamarin.Control;
using Microsoft.AppCenter.Analytics;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class vHome : ContentPage
    {
        //View and ViewModel instance
        static vmHome viewModel;
        /// <summary>
        /// The view model is fetched from App.Locator on first use and then kept in a static field,
        /// so every vHome instance shares the same one.
        /// </summary>
        public static vmHome ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = App.Locator.vmHome;
                }
                return viewModel;
            }
        }

        //Constructor
        public vHome()
        {
            //UI components
            InitializeComponent();

            //Data source for list view
            BindingContext = ViewModel;

            //Event handlers
            AddEventHandlers();

            ToolbarItems.Add(new ToolbarItem("refresh", "tbrefresh.png", async () => await ViewModel.ExecuteLoadDataCommand(true), ToolbarItemOrder.Primary, 0));
            // Toggles search mode, and focuses the search bar only when search has just become
            // visible.
            ToolbarItems.Add(new ToolbarItem("search", "tbsearch.png", () => { ViewModel.ChangeSearchMode(); if (ViewModel.IsSearchVisible) { searchBar.Focus(); } }, ToolbarItemOrder.Primary, 0));          
        }

        void AddEventHandlers()
        {
            // Removing the handler before adding it stops it from being attached twice if this
            // method runs again.
            listArticles.SelectionChanged -= ListArticles_SelectionChanged;
            listArticles.SelectionChanged += ListArticles_SelectionChanged;
        }


        /// <summary>
        /// Loads from the web service only when the collection is empty, so coming back to this
        /// page keeps the list already loaded.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            //Get data from web service
            if (ViewModel.ArticlesCollection.Count == 0) { await ViewModel.ExecuteLoadDataCommand(true); }
        }

        protected override bool OnBackButtonPressed()
        {
            // When search is open, the first back press closes it, and returning true keeps the
            // page open.
            if (ViewModel.IsSearchVisible) { ViewModel.ChangeSearchMode(); return true; }
            return base.OnBackButtonPressed();
        }

        private void ListArticles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips events with no selection or with more than one item.
            if (e.CurrentSelection == null || e.CurrentSelection.Count != 1) { return; }

            if (!ViewModel.IsLoading)
            {
                ViewModel.IsLoading = true;

                string Erreur = string.Empty;
                try
                {
                    mArticle CurrentArticle = (mArticle)e.CurrentSelection[0];
                    // Clearing the selection lets the same article be tapped again later; the
                    // event this raises has no selection and returns at the guard above.
                    listArticles.SelectedItems.Clear();
                    listArticles.SelectedItem = null;

                    // The push is not awaited, so the finally block runs as soon as the navigation
                    // starts.
                    Navigation.PushAsync(new vArticlePreview(CurrentArticle));
                }
                catch (Exception ex)
                {
                    Erreur = ex.Message;
                }
                finally
                {
                    ViewModel.IsLoading = false;
                    if (Erreur.Length > 0)
                    {
                        ApplicationMessageBox.Show(Erreur, "Error", false);                        
                    }
                }              
            }            
        }
    }
}
