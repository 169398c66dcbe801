// The stand-in head's program: starts the app as the phone would and prints its first screen.
using System;
using QuariTro.Xamarin.View;
using Xamarin.Forms;

namespace QuariTro.Droid
{
    static class Program
    {
        static void Main()
        {
            var app = Phone.Start();
            var menu = (FlyoutPage)app.MainPage;
            var master = (vMenuMaster)menu.Flyout;

            Console.WriteLine("== " + master.Title);
            foreach (var row in Phone.Rows(master.ListView.ItemTemplate, master.ListView.ItemsSource))
                Console.WriteLine("  " + row);

            var page = ((NavigationPage)menu.Detail).CurrentPage;
            Phone.WaitWhileBusy(page);
            Console.WriteLine("== " + page.Title);
            var list = page.FindByName<CollectionView>("listArticles");
            foreach (var row in Phone.Rows(list.ItemTemplate, list.ItemsSource))
                Console.WriteLine("  " + row);
        }
    }
}
