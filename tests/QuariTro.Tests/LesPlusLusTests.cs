/*
 * Tests the "les plus lus" screen from start to finish against the news service that the "app"
 * collection shares. The expected order is the service store's articles sorted by read count. The
 * test then raises one article's count to check that a refresh reorders the list and that
 * selecting an entry opens its preview.
 */
using System.Linq;
using QuariTro.Droid;
using QuariTro.Xamarin.View;
using Xamarin.Forms;
using Xunit;

namespace QuariTro.Tests
{
    [Collection("app")]
    public class LesPlusLusTests
    {
        readonly NewsServiceFixture service;

        public LesPlusLusTests(NewsServiceFixture service) => this.service = service;

        string[] MostRead() => service.Store.Articles.OrderByDescending(a => a.ReadCount).Select(a => a.Title).ToArray();

        [Fact]
        public void LesPlusLus_ListsTheMostRead_RefreshesAndOpensAnArticle()
        {
            var app = Phone.Start();
            var page = Assert.IsType<vLesPlusLus>(Screen.Menu(app, "les plus lus"));
            Phone.WaitWhileBusy(page);
            Assert.Equal(MostRead(), vLesPlusLus.ViewModel.ArticlesPlusLus.Select(a => a.Title));

            // Adding 1000 reads pushes the last stored article to the top, so it must come first
            // after the refresh.
            service.Store.Articles.Last().ReadCount += 1000;
            Screen.Tap(page, "refresh");
            Phone.WaitWhileBusy(page);
            Assert.Equal(service.Store.Articles.Last().Title, vLesPlusLus.ViewModel.ArticlesPlusLus[0].Title);

            // Setting SelectedItem acts as the user's tap. MostRead()[1] is recomputed after the
            // raised count, so it matches this entry.
            page.FindByName<CollectionView>("listArticles").SelectedItem = vLesPlusLus.ViewModel.ArticlesPlusLus[1];
            var preview = Assert.IsType<vArticlePreview>(Screen.Current(app));
            Phone.WaitWhileBusy(preview);
            Assert.Equal(MostRead()[1], preview.FindByName<Label>("txtTitle").Text);
        }
    }
}
