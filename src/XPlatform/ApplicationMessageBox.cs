namespace QuariTro.XPlatform
{
    public class ApplicationMessageBox
    {
        public static void Show(string content, string title = "", bool vibrate = false)
        {
            try
            {
                global::Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, content, "Close");
            }
            catch
            {
                //Badly encoded string or short time to display. dont display them
            }
        }
    }
}
