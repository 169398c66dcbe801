/*
 * Master page of the menu: loads its compiled XAML, binds a vmMenu instance and exposes the menu
 * list through a public field.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vMenuMaster : ContentPage
    {
        public ListView ListView;

        public vMenuMaster()
        {
            InitializeComponent();

            // Supplies the MenuItems binding used in the XAML.
            BindingContext = new QuariTro.XPlatform.ViewModel.vmMenu();
            // This has to come after InitializeComponent, which creates MenuItemsListView.
            ListView = MenuItemsListView;
        }
    }
}
