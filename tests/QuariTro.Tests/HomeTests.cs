/*
 * Checks the home list against results computed here from the fixture's store: the newest page,
 * refresh, paging and search. Before each action the tests clear or change vHome's shared
 * collection, so only a reload can fill it again.
 */
using System.Linq;
using QuariTro.Droid;
using QuariTro.Xamarin.View;
using Xamarin.Forms;
using Xunit;

namespace QuariTro.Tests
{
    [Collection("app")]
    public class HomeTests
    {
        readonly NewsServiceFixture service;

        public HomeTests(NewsServiceFixture service) => this.service = service;

        /// <summary>
        /// Mirrors the service's first page: the title or teaser contains the text regardless of
        /// case, newest first, 10 at most; an empty text matches every article.
        /// </summary>
        string[] Newest(string text = "") => service.Store.Articles
            .Where(a => a.Title.Contains(text, System.StringComparison.OrdinalIgnoreCase) || a.Teaser.Contains(text, System.StringComparison.OrdinalIgnoreCase))
            .OrderByDescending(a => a.PublicationDateTime).Take(10).Select(a => a.Title).ToArray();

        static string[] Shown() => vHome.ViewModel.ArticlesCollection.Select(a => a.Title).ToArray();

        [Fact]
        public void Home_ListsTheNewestArticles_AndReloadsThemOnRefresh()
        {
            var home = Screen.Home();
            var list = home.FindByName<CollectionView>("listArticles");
            Assert.Equal(Newest(), Shown());
            // The first visible text of the first row must be the newest title, so the title is
            // the first label that the row template shows.
            Assert.Equal(Newest()[0], Phone.Rows(list.ItemTemplate, list.ItemsSource).First().Split(" | ")[0]);

            vHome.ViewModel.ArticlesCollection.Clear();
            Screen.Tap(home, "refresh");
            Phone.WaitWhileBusy(home);
            Assert.Equal(Newest(), Shown());

            vHome.ViewModel.ArticlesCollection.Clear();
            ((RefreshView)((Grid)home.Content).Children[1]).Command.Execute(null);
            Phone.WaitWhileBusy(home);
            Assert.Equal(Newest(), Shown());
        }

        [Fact]
        public void Home_LoadsTheNextPage_SkippingArticlesItHolds()
        {
            var home = Screen.Home();
            var list = home.FindByName<CollectionView>("listArticles");

            list.RemainingItemsThresholdReachedCommand.Execute(null);
            Phone.WaitWhileBusy(home);
            var all = service.Store.Articles.OrderByDescending(a => a.PublicationDateTime).Select(a => a.Title);
            // After one extra page of up to 10, every stored article shows, so this holds only
            // while articles.json has at most 20.
            Assert.Equal(all, Shown());

            // One article fewer: the next page from there starts with the last one, which the list holds already.
            vHome.ViewModel.ArticlesCollection.RemoveAt(0);
            // With 15 stored, the list holds 14, so the next page starts at the 15th, which is
            // already held, and nothing is added.
            list.RemainingItemsThresholdReachedCommand.Execute(null);
            Phone.WaitWhileBusy(home);
            Assert.Equal(all.Skip(1), Shown());
        }

        [Fact]
        public void Search_ShowsMatchingArticles_AndBringsTheListBack()
        {
            var home = Screen.Home();
            var searchBar = home.FindByName<SearchBar>("searchBar");

            Screen.Tap(home, "search");
            Assert.True(searchBar.IsVisible);
            Assert.Empty(Shown());
            // Upper case on purpose: the match ignores case, so the result must equal
            // Newest("budget").
            searchBar.Text = "BUDGET";
            ((ISearchBarController)searchBar).OnSearchButtonPressed();
            Phone.WaitWhileBusy(home);
            Assert.Equal(Newest("budget"), Shown());
            Assert.Equal(3, Shown().Length);

            // True means the back press was handled: it closes the search instead of leaving the
            // page.
            Assert.True(Application.Current.MainPage.SendBackButtonPressed());
            Assert.False(searchBar.IsVisible);
            Assert.Equal(Newest(), Shown());

            // Opening and then closing search with the button alone must also restore the newest
            // list.
            Screen.Tap(home, "search");
            Screen.Tap(home, "search");
            Assert.Equal(Newest(), Shown());
        }
    }
}
