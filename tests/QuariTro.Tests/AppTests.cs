/*
 * Checks what a started app shows: the menu entries in order, the home page inside the flyout's
 * navigation, and the page each menu entry leads to.
 */
using System.Linq;
using QuariTro.Droid;
using QuariTro.Xamarin.View;
using QuariTro.XPlatform.Model;
using Xamarin.Forms;
using Xunit;

// The app keeps static state (App.Locator, SimpleIoc.Default, the views' view models): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuariTro.Tests
{
    [Collection("app")]
    public class AppTests
    {
        [Fact]
        public void Start_ShowsTheMenuAndTheHomePage()
        {
            var app = Phone.Start();

            var menu = Assert.IsType<vMenu>(app.MainPage);
            var master = Assert.IsType<vMenuMaster>(menu.Flyout);
            Assert.Equal(new[] { "à la une", "les plus lus", "contact" },
                master.ListView.ItemsSource.Cast<mMenuItem>().Select(m => m.Title));
            // The home page is the CurrentPage of the NavigationPage that is Detail, not Detail
            // itself.
            var home = Assert.IsType<vHome>(((NavigationPage)menu.Detail).CurrentPage);
            Assert.Equal("à la une", home.Title);
        }

        [Theory]
        [InlineData("les plus lus", typeof(vLesPlusLus))]
        [InlineData("contact", typeof(vAbout))]
        public void Menu_ShowsTheSelectedPage(string title, System.Type pageType)
        {
            // Each case starts a new App, so the page comes from a new menu rather than one left
            // by an earlier case.
            var page = Screen.Menu(Phone.Start(), title);

            Assert.IsType(pageType, page);
            Assert.Equal(title, page.Title);
        }
    }
}
