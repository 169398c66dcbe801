/*
 * Checks that each LiveAccess call returns what the shared news store holds. Video searches come
 * back newest first. Each source's front page is ordered by publication time. The most-read lists
 * are ordered by read count. Newest and MostRead rebuild the expected ID order for one source from
 * the store. The test ends with loading a video, which must count one view, and with an unknown
 * ID, which must fail.
 */
using System.Linq;
using System.Threading.Tasks;
using QuariTro.XPlatform;
using QuariTro.XPlatform.Model;
using Xunit;

namespace QuariTro.Tests
{
    [Collection("app")]
    public class LiveAccessTests
    {
        readonly NewsServiceFixture service;

        public LiveAccessTests(NewsServiceFixture service) => this.service = service;

        int[] Newest(int source) => service.Store.Articles.Where(a => a.NewsSourceID == source)
            .OrderByDescending(a => a.PublicationDateTime).Select(a => a.ArticleID).ToArray();

        int[] MostRead(int source) => service.Store.Articles.Where(a => a.NewsSourceID == source)
            .OrderByDescending(a => a.ReadCount).Select(a => a.ArticleID).ToArray();

        [Fact]
        public async Task TheOtherCalls_AreAnsweredFromTheData()
        {
            // Only article 105 is expected to match the search text "club".
            var videos = await LiveAccess.Download_Videos(new QueryParameter { SearchText = "club" });
            Assert.Equal(new[] { 105 }, videos.Select(a => a.ArticleID));
            var allVideos = await LiveAccess.Download_Videos(new QueryParameter());
            // An empty VideoId marks an article without a video. With no search text, every video
            // article is expected, newest first.
            Assert.Equal(service.Store.Articles.Where(a => a.VideoId != "").OrderByDescending(a => a.PublicationDateTime).Select(a => a.ArticleID),
                allVideos.Select(a => a.ArticleID));
            Assert.All(allVideos, a => Assert.NotEmpty(a.VideoId));

            Assert.Equal(Newest((int)Definitions.NewsSource.Lexpress), (await LiveAccess.Lexpress_LaUne()).Select(a => a.ArticleID));
            Assert.Equal(Newest((int)Definitions.NewsSource.LeMauricien), (await LiveAccess.LeMauricien_LaUne()).Select(a => a.ArticleID));
            Assert.Equal(Newest((int)Definitions.NewsSource.IONNews), (await LiveAccess.ION_LaUne()).Select(a => a.ArticleID));
            Assert.Equal(Newest((int)Definitions.NewsSource.DefiMedia), (await LiveAccess.DefiMedia_LaUne()).Select(a => a.ArticleID));
            Assert.Equal(MostRead((int)Definitions.NewsSource.Lexpress), (await LiveAccess.Lexpress_PlusLus()).Select(a => a.ArticleID));
            Assert.Equal(MostRead((int)Definitions.NewsSource.LeMauricien), (await LiveAccess.LeMauricien_PlusLus()).Select(a => a.ArticleID));

            // The stored object is kept, so reading its ViewCount after LoadVideo shows the count
            // as the service changed it.
            var stored = service.Store.Articles.Single(a => a.ArticleID == 112);
            var views = stored.ViewCount;
            await LiveAccess.LoadVideo(new mArticle { ArticleID = 112 });
            Assert.Equal(views + 1, stored.ViewCount);
            // ID 999 is expected to be unknown to the service, so loading it must throw
            // HttpRequestException.
            await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => LiveAccess.LoadVideo(new mArticle { ArticleID = 999 }));
        }
    }
}
