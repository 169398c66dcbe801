/*
 * Shows a list of articles and opens a preview page when the user picks one. Every instance of the
 * page shares one view model, which is fetched lazily through a static property. Articles load on
 * the first appearance while the list is empty, and again whenever the refresh toolbar item is
 * tapped. A single selection is cleared right away, then a preview page is pushed. The view
 * model's IsLoading flag guards this step, and any exception message is shown in a message box.
 */
using QuariTro.XPlatform;
using QuariTro.XPlatform.Model;
using QuariTro.XPlatform.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vLesPlusLus : ContentPage
    {
        /// <summary>
        /// Static, so every instance of this page binds to the same view model.
        /// </summary>
        private static vmLesPlusLus viewModel;

        public static vmLesPlusLus ViewModel
        {
            get
            {
                // Fetched from App.Locator only on first access; later reads return the cached
                // instance.
                if (viewModel == null)
                {
                    viewModel = App.Locator.vmLesPlusLus;
                }

                return viewModel;
            }
        }

        public vLesPlusLus()
        {
            InitializeComponent();

            BindingContext = ViewModel;

            AddEventHandlers();

            ToolbarItems.Add(new ToolbarItem("refresh", "tbrefresh.png", async () => { await ViewModel.ExecuteLoadDataCommand();  }, ToolbarItemOrder.Primary, 0));
        }

        private void AddEventHandlers()
        {
           // Removing first keeps the handler attached once even if this method runs again.
           listArticles.SelectionChanged -= ListArticles_SelectionChanged;
           listArticles.SelectionChanged += ListArticles_SelectionChanged;  
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Loading only when the list is empty keeps already loaded articles when the user
            // returns to the page.
            if (ViewModel.ArticlesPlusLus.Count == 0)
            {
                await ViewModel.ExecuteLoadDataCommand();
            }
        }

        private void ListArticles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores empty or multiple selections, including the event raised when the selection
            // is cleared below.
            if (e.CurrentSelection == null || e.CurrentSelection.Count != 1)
            {
                return;
            }

            // IsLoading blocks a second selection from being handled while one is in progress.
            if (!ViewModel.IsLoading)
            {
                ViewModel.IsLoading = true;

                var selectedError = string.Empty;

                try
                {
                    var selectedArticle = (mArticle)e.CurrentSelection[0];

                    // Clearing the selection lets the same article be picked again after returning
                    // from the preview.
                    listArticles.SelectedItems.Clear();
                    listArticles.SelectedItem = null;

                    Navigation.PushAsync(new vArticlePreview(selectedArticle));
                }
                catch (Exception ex)
                {
                    selectedError = ex.Message;
                }
                finally
                {
                    ViewModel.IsLoading = false;

                    // The message is shown only after IsLoading is reset, so the flag never stays
                    // set after a failure.
                    if (selectedError.Length > 0)
                    {
                        ApplicationMessageBox.Show(selectedError, "Error", false);
                    }
                }
            }
        }
    }
}
