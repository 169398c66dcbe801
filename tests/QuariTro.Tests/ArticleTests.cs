/*
 * Checks how article pages load, count reads and shares, and report errors against the news
 * service that the fixture runs. Tests steer the app's HTTP through HttpClient.DefaultProxy,
 * pointing it at local sockets to hold an answer back or refuse the connection, and restore the
 * fixture's proxy in a finally block. Pages are pushed on the current navigation page, and labels
 * are read only after the page stops being busy.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using QuariTro.Droid;
using QuariTro.Xamarin.View;
using QuariTro.XPlatform.Model;
using Xamarin.Forms;
using Xunit;

namespace QuariTro.Tests
{
    [Collection("app")]
    public class ArticleTests
    {
        readonly NewsServiceFixture service;

        public ArticleTests(NewsServiceFixture service) => this.service = service;

        /// <summary>
        /// Pushes a preview on the current page and returns whatever page is current afterwards,
        /// once it is no longer busy.
        /// </summary>
        static Page Open(mArticle article)
        {
            Screen.Current(Application.Current).Navigation.PushAsync(new vArticlePreview(article));
            var preview = Screen.Current(Application.Current);
            Phone.WaitWhileBusy(preview);
            return preview;
        }

        [Fact]
        public void Open_FromHome_LoadsTheArticle_AndReadMoreOpensTheWeb()
        {
            var home = Screen.Home();
            var app = Application.Current;
            var row = vHome.ViewModel.ArticlesCollection.First(a => a.ArticleID == 101);
            var stored = service.Store.Articles.Single(a => a.ArticleID == 101);
            // Read before opening: the service's /Article call adds one to ReadCount each time it
            // serves the article.
            var reads = stored.ReadCount;

            // Selecting the row is what opens the article; the test does no push of its own.
            home.FindByName<CollectionView>("listArticles").SelectedItem = row;

            var preview = Assert.IsType<vArticlePreview>(Screen.Current(app));
            Phone.WaitWhileBusy(preview);
            Assert.Equal(reads + 1, stored.ReadCount);
            // Only the first 290 characters show, then an ellipsis: a 1,000-character text shows
            // 293 characters in all.
            Assert.Equal(stored.Content.Substring(0, 290) + "...", preview.FindByName<Label>("txtContent").Text);
            var readMore = preview.FindByName<Label>("txtReadMore");
            Assert.Equal("Lire la suite", readMore.Text);

            ((TapGestureRecognizer)readMore.GestureRecognizers[0]).SendTapped(readMore);
            var web = Assert.IsType<vArticleWeb>(Screen.Current(app));
            var webView = (WebView)((Grid)web.Content).Children[0];
            Assert.Equal(stored.Uri, ((UrlWebViewSource)webView.Source).Url);
        }

        [Fact]
        public void Article_LoadsItsContentWhenItAppears()
        {
            var app = Phone.Start();
            var stored = service.Store.Articles.Single(a => a.ArticleID == 102);

            // Only the ID is given, so the title and content on screen can come only from the
            // service.
            Screen.Current(app).Navigation.PushAsync(new vArticle(new mArticle { ArticleID = 102 }));

            var page = Assert.IsType<vArticle>(Screen.Current(app));
            Phone.WaitWhileBusy(page);
            Assert.Equal(stored.Content, page.FindByName<Label>("txtContent").Text);
            Assert.Equal(stored.Title, page.FindByName<Label>("txtTitle").Text);
        }

        [Fact]
        public void Open_AnotherArticleWhileOneLoads_ShowsTheLastOpened()
        {
            var app = Phone.Start();
            var first = service.Store.Articles.Single(a => a.ArticleID == 104);
            var second = service.Store.Articles.Single(a => a.ArticleID == 106);
            // Port 0 lets the system choose a free port; nothing answers there until the test
            // writes by hand, which holds the first request open.
            var slow = new TcpListener(IPAddress.Loopback, 0);
            slow.Start();
            try
            {
                HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port);
                Screen.Current(app).Navigation.PushAsync(new vArticlePreview(new mArticle { ArticleID = first.ArticleID }));
                // Blocks until the app connects, so the first request is surely in flight before
                // the proxy is switched back to the service.
                using var firstRequest = slow.AcceptTcpClient();
                HttpClient.DefaultProxy = service.Proxy;
                var preview = new vArticlePreview(new mArticle { ArticleID = second.ArticleID });
                Screen.Current(app).Navigation.PushAsync(preview);

                // The first article's answer comes after the second was opened.
                var body = JsonConvert.SerializeObject(new { first.ArticleID, first.Title, first.Content, first.Uri });
                // Content-Length counts UTF-8 bytes, not characters: each é in a French text takes
                // two, and a wrong length would cut or stall the body.
                var answer = "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nConnection: close\r\nContent-Length: "
                    + Encoding.UTF8.GetByteCount(body) + "\r\n\r\n" + body;
                firstRequest.GetStream().Write(Encoding.UTF8.GetBytes(answer));
                // The second title is awaited first; the content check then runs after the late
                // first answer has arrived, which must not have replaced it.
                Screen.Until(() => preview.FindByName<Label>("txtTitle").Text == second.Title);
                Phone.WaitWhileBusy(preview);
                Assert.Equal(second.Content, preview.FindByName<Label>("txtContent").Text);
            }
            finally
            {
                HttpClient.DefaultProxy = service.Proxy;
                slow.Stop();
            }
        }

        [Fact]
        public void Share_FromEachArticlePage_IsCountedByTheService()
        {
            Phone.Start();
            var stored = service.Store.Articles.Single(a => a.ArticleID == 103);
            var shares = stored.ShareCount;
            var preview = Open(new mArticle { ArticleID = 103 });
            var navigation = preview.Navigation;

            // Open has already pushed the preview; vArticle and vArticleWeb are built from the
            // article that the preview's shared view model loaded.
            foreach (var page in new[] { preview, new vArticle(vArticlePreview.ViewModel.Article), new vArticleWeb(vArticlePreview.ViewModel.Article) })
            {
                if (page != preview)
                    navigation.PushAsync(page);
                Screen.Tap(page, "share");
                shares++;
                // One more share per page: from a starting count of 5, the service must reach 6, 7
                // and 8.
                Screen.Until(() => stored.ShareCount == shares);
            }
        }

        [Fact]
        public void Errors_ShowAnAlert_AndLeaveTheListEmpty()
        {
            var home = Screen.Home();
            // Starting and stopping a listener yields a port nothing listens on, so connections to
            // it are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var alerts = Screen.Alerts(() =>
            {
                try
                {
                    // For an ID the store lacks, the service answers 404, which the test expects
                    // to end in the first Oops alert.
                    Open(new mArticle { ArticleID = 999 });

                    HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + closedPort);
                    Open(new mArticle { ArticleID = 101 });
                    // The refresh goes through the same refused proxy; its error gives a
                    // Connection Error alert, not the article message, and leaves the list empty.
                    Screen.Tap(home, "refresh");
                    Phone.WaitWhileBusy(home);
                    Assert.Empty(vHome.ViewModel.ArticlesCollection);
                }
                finally
                {
                    HttpClient.DefaultProxy = service.Proxy;
                }
            });

            var oops = "Oops!: Une erreur est survenue lors du chargement de l'article.";
            Assert.Equal(new[] { oops, oops, "Connection Error: Connection refused (127.0.0.1:" + closedPort + ")" }, alerts);
        }
    }
}
