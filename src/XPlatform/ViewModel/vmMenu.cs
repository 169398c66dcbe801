/*
 * Builds the fixed menu entries, each pairing an id and a display title with a view type.
 */
using QuariTro.Xamarin.View;
using QuariTro.XPlatform.Model;
using System.Collections.ObjectModel;

namespace QuariTro.XPlatform.ViewModel
{
    public class vmMenu : BaseViewModel
    {
        public ObservableCollection<mMenuItem> MenuItems { get; set; }

        public vmMenu()
        {
            // Ids run 0 to 2 in display order: home list, most-read list and contact page.
            MenuItems = new ObservableCollection<mMenuItem>(new[]
                {
                    new mMenuItem { Id = 0, Title = "à la une", TargetType = typeof(vHome) },
                    new mMenuItem { Id = 1, Title = "les plus lus", TargetType = typeof(vLesPlusLus) },
                    new mMenuItem { Id = 2, Title = "contact", TargetType = typeof(vAbout) },
                });
        }
    }
}
