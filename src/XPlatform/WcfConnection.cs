/*
 * Sends one request to the data service and returns the response body as a string; LiveAccess
 * routes every call through here. Each call builds a new HttpClient with decompression and basic
 * authentication, adds a JSON body when content is given, and disposes the client afterwards.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace QuariTro.XPlatform
{
    public static class WcfConnection
    {
        public static async Task<string> InitializeWcf(object content, string url)
        {
            HttpClientHandler handler = new HttpClientHandler();
            if (handler.SupportsAutomaticDecompression)
            {
                // The handler decodes compressed responses, so callers receive plain text.
                handler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }

            HttpClient client = new HttpClient(handler);
            client.DefaultRequestHeaders.IfModifiedSince = DateTime.UtcNow;

            //Basic authentication
            string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", "YOUR_SERVICE_USER", "YOUR_SERVICE_PASSWORD")));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);

            HttpMethod method;
            string mediaType = "application/json";
            HttpContent httpContent = null;

            // The method depends only on the payload: null gives a GET with no body, anything else
            // a POST.
            if (content == null)
                method = HttpMethod.Get;
            else
                method = HttpMethod.Post;

            // A string is taken as JSON already and sent unchanged. Any other object is serialized
            // with Newtonsoft.Json, so a QueryParameter becomes an object with Skip and
            // SearchText.
            if (content is string)
            {
                httpContent = new StringContent(content as string, Encoding.UTF8, mediaType);
            }
            else
            {
                if (content != null)
                    httpContent = new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, mediaType);
            }

            // The relative path is appended to the base address with no separator added.
            HttpRequestMessage request = new HttpRequestMessage(method, Definitions.WCFconnectionString + url);
            request.Content = httpContent;

            try
            {
                HttpResponseMessage response = await client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }

                // Any non-success status becomes an HttpRequestException, which ExceptionHandler
                // shows under the Connection Error title.
                throw new HttpRequestException("Server is unavailable at the moment. Please try again later.");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Disposing the client also disposes the handler it was built with.
                client.Dispose();
            }
        }
    }
}
