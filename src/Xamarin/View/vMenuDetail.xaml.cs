/*
 * Detail page of the menu, whose layout comes wholly from its compiled XAML, loaded in the
 * constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuariTro.Xamarin.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vMenuDetail : ContentPage
    {
        public vMenuDetail()
        {
            InitializeComponent();
        }
    }
}
