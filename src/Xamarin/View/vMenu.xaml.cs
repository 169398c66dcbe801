/*
 * Hosts a master menu whose selected mMenuItem decides the detail page. Picking an item creates an
 * instance of its TargetType, sets the item's title on it and wraps it in a NavigationPage as the
 * detail. The master pane then closes and the selection is cleared. The constructor preselects the
 * first item so the first detail page is shown at start.
 */
using QuariTro.XPlatform.Model;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vMenu : MasterDetailPage
    {
        public vMenu()
        {
            InitializeComponent();

            MasterPage.ListView.ItemSelected += ListView_ItemSelected;

            var menuItems = MasterPage.ListView.ItemsSource as ObservableCollection<mMenuItem>;

            if (menuItems != null)
            {
                var menuItem = menuItems[0];

                // The handler is already subscribed, so this selection immediately loads the first
                // item's page as the detail.
                MasterPage.ListView.SelectedItem = menuItem;
            }
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var menuItem = e.SelectedItem as mMenuItem;

            // A null selection arrives when the handler clears the selection below.
            if (menuItem == null)
            {
                return;
            }

            // TargetType must derive from Page and have a parameterless constructor for this cast
            // and creation to succeed.
            var newPage = (Page)Activator.CreateInstance(menuItem.TargetType);
            newPage.Title = menuItem.Title;

            Detail = new NavigationPage(newPage);

            IsPresented = false;
            // Clearing the selection lets the same item be chosen again later.
            MasterPage.ListView.SelectedItem = null;
        }
    }
}
