/*
 * Shows one article. The constructor hands the given article to a view model taken lazily from the
 * app locator, binds the page to it, and adds a share toolbar button that calls its Share method.
 * When the page appears, it runs the view model's load command if the article has no content and
 * the command allows it. Exceptions thrown while constructing go to ExceptionHandler and are not
 * rethrown.
 */
using System;
using QuariTro.XPlatform;
using QuariTro.XPlatform.Model;
using QuariTro.XPlatform.ViewModel;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vArticle : ContentPage
    {
        #region variables
        /// <summary>
        /// Static, so every vArticle page shares one view model, and each new page replaces the
        /// Article that earlier pages are bound to.
        /// </summary>
        private static vmArticle viewModel;

        public static vmArticle ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = App.Locator.vmArticle;
                }
                return viewModel;
            }
        }

        #endregion variables

        #region constructor

        public vArticle(mArticle article)
        {
            try
            {
                InitializeComponent();
                ViewModel.Article = article;
                BindingContext = ViewModel;
                ToolbarItems.Add(new ToolbarItem("share", "tbshare.png", async () => {
                    await ViewModel.Share();
                }, ToolbarItemOrder.Primary, 0)); 
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        #endregion constructor

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Null and zero-length content both trigger a load, while an article that already has
            // content is shown without reloading.
            if (ViewModel.Article.Content == null || ViewModel.Article.Content.Length == 0)
            {
                if (ViewModel.LoadDataCommand.CanExecute(null))
                {
                    ViewModel.LoadDataCommand.Execute(null);
                }
            }
        }
    }
}
