/*
 * Holds app-wide constants: a platform label sent with analytics events, the base address of the
 * data service, numeric enums for sources and sections, and fixed links, display names and service
 * identifiers.
 */
using Xamarin.Forms;

namespace QuariTro.XPlatform
{
    public class Definitions
    {
        /// <summary>
        /// Maps Xamarin.Forms Device.RuntimePlatform to a short label, which vmArticle, vmHome and
        /// vmLesPlusLus send as the "OS" property of their analytics events.
        /// </summary>
        public static string OS
        {
            get
            {
                string label = "";

                switch (Device.RuntimePlatform)
                {
                    case Device.UWP:
                        label = "UWP";
                        break;
                    case Device.WPF:
                        label = "WPF";
                        break;
                    case Device.Android:
                        label = "Android";
                        break;
                    case Device.iOS:
                        label = "iOS";
                        break;
                }

                // Platforms other than the four listed fall through and return an empty string.
                return label;
            }
        }

        /// <summary>
        /// URL de connection au serveur WCF
        /// </summary>
        public static string WCFconnectionString
        {
            // WcfConnection appends relative paths such as Article or Download/Videos directly to
            // this value, so it must keep its trailing slash.
            get
            {
                return "http://news-service.example/servicedb.svc/";
            }
        }

        /// <summary>
        /// L'identifiant de l'application sur HockeyApp
        /// </summary>
        public static string HockeyAppID
        {
            get
            {
                return "YOUR_HOCKEYAPP_ID";
            }
        }

        /// <summary>
        /// Members are numbered from 1, so default(NewsSource) is 0 and matches no member.
        /// </summary>
        public enum NewsSource
        {
            LeMauricien = 1,
            Lexpress = 2,
            DefiMedia = 3,
            IONNews = 4,
            /// <summary>
            /// With no explicit value, LexpressVideo takes the next number after IONNews, which is
            /// 5.
            /// </summary>
            LexpressVideo
        }

        /// <summary>
        /// Sections are numbered 1 to 5; as with NewsSource, 0 is not a member.
        /// </summary>
        public enum Rubrique
        {
            Politique = 1,
            Economie = 2,
            Societe = 3,
            Sport = 4,
            International = 5
        }

        /// <summary>
        /// Const values are copied into every assembly that uses them, so changing one means
        /// rebuilding those assemblies too.
        /// </summary>
        public const string LinkLeMauricien = "http://www.lemauricien.com";
        public const string LinkLeMauricien_AllArticles = "http://www.lemauricien.com/articles/all";
        public const string LinkLeMauricien_Opinions = "http://www.lemauricien.com/blogs";

        public const string LinkLexpress = "http://www.lexpress.mu";
        public const string LinkLexpress_Opinions = "http://www.lexpress.mu/idees/opinions";
        public const string LinkLexpressVideos = "http://www.lexpress.mu/multimedia/videos";

        public const string LinkDefiMedia = "http://www.defimedia.info";

        public const string LinkIonNews = "http://ionnews.mu/category/news/";

        public const string LinkRssLexpress = "http://www.lexpress.mu/rss.xml";
        public const string LinkRssDefiMedia = "http://defimedia.info/live-news.feed";

        /// <summary>
        /// Display names for the sources, kept separate from the enum member names.
        /// </summary>
        public const string LeMauricien = "Le Mauricien";
        public const string Lexpress = "L'Express";
        public const string DefiMedia = "Défi Media";
        public const string IONews = "ION - News";

        public const string YoutubeURL = "http://youtu.be/";

        public const string SoundCloud_ClientID = "YOUR_SOUNDCLOUD_CLIENT_ID";

        public const string YouTubeAPI = "YOUR_YOUTUBE_API_KEY";

        public const string Youtube_LexpressChannelID = "UCgVCdYURLZF8nB53rHLL4gw";
        public const string Youtube_DefiMediaChannelID = "UCygklH4KxJ7SOjSKhhZ76pQ";
        public const string Youtube_IoNChannelID = "UCfZ_tPtZwPu3spoxA1z_PyQ";

        public const string FacebookURI_App = "fb://page/0000000000000000";
        public const string FacebookURI_Web = "http://www.facebook.com/NewsReaderExample";

    }
}
