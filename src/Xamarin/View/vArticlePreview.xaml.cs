/*
 * Shows one article by handing it to a view model held in a static field and binding the page to
 * it. A tap on the read-more label opens a web page for the same article, and a toolbar item
 * shares it. Exceptions during setup go to ExceptionHandler.
 */
using System;
using QuariTro.XPlatform;
using QuariTro.XPlatform.Model;
using QuariTro.XPlatform.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class vArticlePreview : ContentPage
	{
        #region ViewModel
        /// <summary>
        /// Static and filled once from App.Locator on first read, so every page of this type uses
        /// the same view model.
        /// </summary>
        private static vmArticle viewModel;
        public static vmArticle ViewModel
        {
            get
            {
                if(viewModel == null)
                {
                    viewModel = App.Locator.vmArticle;
                }    
               return viewModel;
            }
        }
        #endregion

        public vArticlePreview(mArticle article)
        {
            try
            {
                InitializeComponent();
                // Set before BindingContext so the first binding pass reads this article.
                ViewModel.SetArticle(article);
                BindingContext = ViewModel;

                // Taps while IsLoading is true do nothing, and PushAsync is not awaited.
                txtReadMore.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { if (!ViewModel.IsLoading) Navigation.PushAsync(new vArticleWeb(article)); }) });
                
                ToolbarItems.Add(new ToolbarItem("share", "tbshare.png", async () => { await ViewModel.Share(); }, ToolbarItemOrder.Primary, 0));
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }
    }
}
