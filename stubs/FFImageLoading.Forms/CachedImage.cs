// Stand-in for FFImageLoading.Forms (an image loader), which no registry here serves:
// a plain Image that holds the loader's settings which the app's XAML sets.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public bool DownsampleToViewSize { get; set; }
        public ImageSource LoadingPlaceholder { get; set; }
        public ImageSource ErrorPlaceholder { get; set; }
        public int RetryCount { get; set; }
        public int RetryDelay { get; set; }
    }
}
