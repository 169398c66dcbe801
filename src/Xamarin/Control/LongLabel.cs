using Xamarin.Forms;

namespace QuariTro.Xamarin.Control
{
    /// <summary>
    /// Label for the long text of an article
    /// </summary>
    public class LongLabel : Label
    {
    }
}
