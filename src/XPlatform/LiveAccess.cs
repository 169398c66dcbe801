/*
 * Wraps each data-service call. Every method sends a relative path through
 * WcfConnection.InitializeWcf and, where a result is expected, deserializes the returned JSON into
 * mArticle objects. Methods with no payload pass null, which makes the request a GET. Those given
 * a QueryParameter or an article send it as a JSON POST body. Request and deserialization errors
 * are rethrown to the caller, except in ShareArticle, which swallows them.
 */
using QuariTro.XPlatform.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuariTro.XPlatform
{
    public class LiveAccess
    {
        /// <summary>
        /// The QueryParameter's Skip and SearchText go to the server in the body, which is how
        /// vmHome pages and filters its list.
        /// </summary>
        public static async Task<List<mArticle>> DownloadArticles_All(QueryParameter param)
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(param, @"Download/Articles/All");
                // A response body of JSON null deserializes to a null list, not an empty one.
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passing null content sends a GET with no body. The other feed methods without arguments
        /// below work the same way with their own paths.
        /// </summary>
        public static async Task<List<mArticle>> DownloadArticles_PlusLus()
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(null, @"Download/Articles/PlusLus");
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Videos come back in the same mArticle shape as articles.
        /// </summary>
        public static async Task<List<mArticle>> Download_Videos(QueryParameter param)
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(param, @"Download/Videos");
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static async Task<List<mArticle>> Lexpress_LaUne()
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(null, @"Lexpress/LaUne");
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static async Task<List<mArticle>> Lexpress_PlusLus()
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(null, @"Lexpress/PlusLus");
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static async Task<List<mArticle>> LeMauricien_LaUne()
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(null, @"LeMauricien/LaUne");
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static async Task<List<mArticle>> LeMauricien_PlusLus()
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(null, @"LeMauricien/PlusLus");
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static async Task<List<mArticle>> ION_LaUne()
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(null, @"ION/LaUne");
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static async Task<List<mArticle>> DefiMedia_LaUne()
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(null, @"DefiMedia/LaUne");
                return JsonConvert.DeserializeObject<List<mArticle>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Posts the whole article and returns a new mArticle built from the response; vmArticle
        /// replaces its current Article with this result.
        /// </summary>
        public static async Task<mArticle> LoadArticle(mArticle article)
        {
            try
            {
                string result = await WcfConnection.InitializeWcf(article, @"Article");
                return JsonConvert.DeserializeObject<mArticle>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The response body is read and discarded, so the caller only sees a failure.
        /// </summary>
        public static async Task LoadVideo(mArticle article)
        {
            try
            {
                await WcfConnection.InitializeWcf(article, @"Video");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Being async void, this cannot be awaited, and every exception, including a failed
        /// request, is caught and dropped here.
        /// </summary>
        public static async void ShareArticle(mArticle article)
        {
            try
            {
                await WcfConnection.InitializeWcf(article, @"ShareArticle");
            }
            catch
            {

            }
        }
    }
}
