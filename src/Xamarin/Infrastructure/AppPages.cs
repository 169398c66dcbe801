/*
 * Keys under which NavigationService.Configure records a page type for each view.
 */
namespace QuariTro.Xamarin.Infrastructure
{
    public enum AppPages
    {
        vMenu,
        vHome,
        vArticle,
        vLesPlusLus,
        vAbout
    }
}
