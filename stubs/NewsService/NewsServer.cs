// Stand-in for the app's news service: the calls that LiveAccess makes, each doing its work on the articles
// of articles.json. The app asks for its own address through the proxy setting, so Kestrel receives the
// proxy form of each request and routes it by its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace NewsService
{
    public static class NewsServer
    {
        const int PageSize = 10;

        // Definitions.NewsSource of each source that the service names in its paths.
        static readonly Dictionary<string, int> Sources = new Dictionary<string, int>
        {
            ["Lexpress"] = 2, ["LeMauricien"] = 1, ["ION"] = 4, ["DefiMedia"] = 3,
        };

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            Converters = { new OffsetDateConverter() },
        };

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSingleton(NewsStore.Load(Path.Combine(AppContext.BaseDirectory, "articles.json"), Json));
            var app = builder.Build();
            var store = app.Services.GetRequiredService<NewsStore>();
            var service = app.MapGroup("/servicedb.svc");

            service.MapPost("/Download/Articles/All", (Query query) => Rows(Page(store.Articles, query)));
            service.MapGet("/Download/Articles/PlusLus", () => Rows(MostRead(store.Articles)));
            service.MapPost("/Download/Videos", (Query query) =>
                Rows(Page(store.Articles.Where(a => !string.IsNullOrEmpty(a.VideoId)), query)));

            foreach (var source in Sources)
                service.MapGet("/" + source.Key + "/LaUne", () => Rows(Newest(store.Articles.Where(a => a.NewsSourceID == source.Value))));
            foreach (var source in new[] { "Lexpress", "LeMauricien" })
                service.MapGet("/" + source + "/PlusLus", () => Rows(MostRead(store.Articles.Where(a => a.NewsSourceID == Sources[source]))));

            service.MapPost("/Article", (Key key) => Count(store, key, a => a.ReadCount++, a => Results.Json(a, Json)));
            service.MapPost("/Video", (Key key) => Count(store, key, a => a.ViewCount++, a => Results.Ok()));
            service.MapPost("/ShareArticle", (Key key) => Count(store, key, a => a.ShareCount++, a => Results.Ok()));

            return app;
        }

        static IEnumerable<Article> Newest(IEnumerable<Article> articles) => articles.OrderByDescending(a => a.PublicationDateTime);

        static IEnumerable<Article> MostRead(IEnumerable<Article> articles) => articles.OrderByDescending(a => a.ReadCount);

        static IEnumerable<Article> Page(IEnumerable<Article> articles, Query query)
        {
            if (!string.IsNullOrEmpty(query.SearchText))
                articles = articles.Where(a => a.Title.Contains(query.SearchText, StringComparison.OrdinalIgnoreCase)
                    || a.Teaser.Contains(query.SearchText, StringComparison.OrdinalIgnoreCase));
            return Newest(articles).Skip(query.Skip).Take(PageSize);
        }

        // List rows carry no Content: the app loads it when an article is opened.
        static IResult Rows(IEnumerable<Article> articles) => Results.Json(articles.Select(a => a with { Content = string.Empty }).ToList(), Json);

        static IResult Count(NewsStore store, Key key, Action<Article> count, Func<Article, IResult> answer)
        {
            var article = store.Articles.FirstOrDefault(a => a.ArticleID == key.ArticleID);
            if (article == null)
                return Results.NotFound();
            count(article);
            return answer(article);
        }

        record Query(int Skip, string SearchText);

        record Key(int ArticleID);
    }

    public class NewsStore
    {
        public List<Article> Articles { get; private set; }

        public static NewsStore Load(string path, JsonSerializerOptions options) =>
            new NewsStore { Articles = JsonSerializer.Deserialize<List<Article>>(File.ReadAllText(path), options) };
    }

    public record Article
    {
        public int ArticleID { get; init; }
        public string Title { get; init; } = string.Empty;
        public string Uri { get; init; } = string.Empty;
        public string Image { get; init; } = string.Empty;
        public DateTimeOffset PublicationDateTime { get; init; }
        public string Teaser { get; init; } = string.Empty;
        public string Content { get; init; } = string.Empty;
        public int NewsSourceID { get; init; }
        public string SourceText { get; init; } = string.Empty;
        public string VideoId { get; init; } = string.Empty;
        public int ReadCount { get; set; }
        public int? CategoryID { get; init; }
        public string CategoryDescription { get; init; } = string.Empty;
        public bool IsWebView { get; init; }
        [JsonIgnore] public int ViewCount { get; set; }
        [JsonIgnore] public int ShareCount { get; set; }
    }

    // Dates go out as the app reads them: {"DateTime": "...", "OffsetMinutes": n}; articles.json holds them as ISO 8601.
    class OffsetDateConverter : JsonConverter<DateTimeOffset>
    {
        public override DateTimeOffset Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            reader.GetDateTimeOffset();

        public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WriteString("DateTime", value.DateTime.ToString("yyyy-MM-ddTHH:mm:ss"));
            writer.WriteNumber("OffsetMinutes", value.Offset.TotalMinutes);
            writer.WriteEndObject();
        }
    }
}
