/*
 * Uploads one file as a multipart form POST and deserializes the JSON reply into the caller's
 * type. The URI, form field name and optional token are fixed when the object is built. Each
 * Upload creates its own HttpClient and blocks until the reply arrives.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ZenmeLix.Transmissor
{
    internal class WebApiFileUploader
    {
        private readonly string apiUri;

        private readonly string contentName;

        private readonly string apiToken;

        public WebApiFileUploader(string apiUri, string contentName, string apiToken)
        {
            // Only the URI is required; contentName and apiToken may be null or empty.
            if (string.IsNullOrEmpty(apiUri))
            {
                throw new ArgumentException("Invalid API URI.", "apiUri");
            }

            this.apiUri = apiUri;
            this.contentName = contentName;
            this.apiToken = apiToken;
        }

        public TResult Upload<TResult>(string filePath) where TResult : class
        {
            using (var client = new HttpClient())
            {
                // The X-API-TOKEN header is added only for a non-blank token.
                if (!string.IsNullOrWhiteSpace(this.apiToken)) client.DefaultRequestHeaders.Add("X-API-TOKEN", this.apiToken);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                byte[] dataByteArray = File.ReadAllBytes(filePath);
                var content = new ByteArrayContent(dataByteArray);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/octet-stream");

                // The field and file names are quoted for Content-Disposition. Field
                // ArquivoPesquisa and path C:\dados\q.pck give name="ArquivoPesquisa" and
                // filename="q.pck".
                var formData = new MultipartFormDataContent
                {
                    { content, "\""+contentName+"\"", "\"" + Path.GetFileName(filePath) + "\"" }
                };

                // Result blocks the calling thread and wraps failures in AggregateException. The
                // body is deserialized whatever the HTTP status is.
                Task<HttpResponseMessage> answer = client.PostAsync(this.apiUri, formData);
                var resultAsString = answer.Result.Content.ReadAsStringAsync().Result;
                return JsonConvert.DeserializeObject<TResult>(resultAsString);
            }
        }
    }
}
