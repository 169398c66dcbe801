/*
 * Shows an article page bound to a shared view model, loading its web data and adding a share
 * toolbar button.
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
	public partial class vArticleWeb : ContentPage
	{
		static vmArticle viewModel;

		public static vmArticle ViewModel
		{
			get
			{
				// Fetched from the locator once, then cached statically for every later page.
				if (viewModel == null)
				{
					viewModel = App.Locator.vmArticle;
				}

				return viewModel;
			}
		}

		public vArticleWeb(mArticle article)
		{
			try
			{
				InitializeComponent();
				ViewModel.LoadData_Web();
				BindingContext = ViewModel;

				this.ToolbarItems.Add(new ToolbarItem("share", "tbshare.png", async () =>
				{
					await ViewModel.Share();
				}, ToolbarItemOrder.Primary, 0));
			}
			catch (Exception ex)
			{
				// A failure here leaves the page partly built, for example without the share
				// button.
				ExceptionHandler.HandleException(ex);
			}
		}
	}
}
