/*
 * Checks shared app rules: the relative-time text, the JSON date converter on mArticle, and how
 * WcfConnection reports a failing service status.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QuariTro.XPlatform;
using QuariTro.XPlatform.Model;
using Xunit;

namespace QuariTro.Tests
{
    /// <summary>
    /// The test joins the "app" collection so that the shared fixture, which sets the default HTTP
    /// proxy, is running for the WcfConnection call.
    /// </summary>
    [Collection("app")]
    public class RulesTests
    {
        [Fact]
        public void ConvertDateTimeToTimeAgo_TakesTheUnitOfTheDelay()
        {
            // Every case is an offset from one captured now, well inside its unit. For example, 90
            // seconds gives "1 min", 80 minutes gives "1 hr", and three days falls back to a
            // month-day date.
            var now = DateTime.Now;
            Assert.Equal("à l'instant", Functions.ConvertDateTimeToTimeAgo(now.AddSeconds(-10)));
            Assert.Equal("1 min", Functions.ConvertDateTimeToTimeAgo(now.AddSeconds(-90)));
            Assert.Equal("12 mins", Functions.ConvertDateTimeToTimeAgo(now.AddMinutes(-12.5)));
            Assert.Equal("1 hr", Functions.ConvertDateTimeToTimeAgo(now.AddMinutes(-80)));
            Assert.Equal("5 hrs", Functions.ConvertDateTimeToTimeAgo(now.AddHours(-5.5)));
            Assert.Equal(now.AddDays(-3).ToString("MMM dd"), Functions.ConvertDateTimeToTimeAgo(now.AddDays(-3)));
        }

        [Fact]
        public void DateTimeOffsetConverter_ReadsTheServiceForm_AndWritesIso()
        {
            // The service sends a date as an object holding a local DateTime and OffsetMinutes.
            // Here 240 minutes becomes +04:00, and serializing it again writes an ISO string.
            var article = JsonConvert.DeserializeObject<mArticle>(
                "{\"ArticleID\":1,\"PublicationDateTime\":{\"DateTime\":\"2026-12-15T08:30:00\",\"OffsetMinutes\":240}}");
            Assert.Equal(new DateTimeOffset(2026, 12, 15, 8, 30, 0, TimeSpan.FromHours(4)), article.PublicationDateTime);

            Assert.Contains("\"PublicationDateTime\":\"2026-12-15T08:30:00+04:00\"", JsonConvert.SerializeObject(article));
        }

        [Fact]
        public async Task WcfConnection_AnswersAFailingStatusWithHttpRequestException()
        {
            // ID 999 is expected to get a failing status, which surfaces as this fixed message.
            var error = await Assert.ThrowsAsync<HttpRequestException>(() => WcfConnection.InitializeWcf(new mArticle { ArticleID = 999 }, "Article"));
            Assert.Equal("Server is unavailable at the moment. Please try again later.", error.Message);
        }
    }
}
