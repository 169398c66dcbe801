/*
 * A ContentPage subclass with an empty constructor, so it adds no behavior of its own to
 * ContentPage.
 */
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace QuariTro.Xamarin.View
{
    public class BaseView : ContentPage
    {
        #region constructor
        public BaseView()
        {

        }
        #endregion constructor

    }
}
