/*
 * Queries the receipt service. It posts year, CNPJ, survey and questionnaire model as a JSON
 * object and deserializes the JSON reply into the requested type. It holds only the URI and an
 * optional token, and each call creates its own HttpClient and waits synchronously.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Newtonsoft.Json;

namespace ZenmeLix.Transmissor
{
    internal class WebApiRecuperarComprovante
    {
        private readonly string apiUri;

        private readonly string apiToken;

        public WebApiRecuperarComprovante(string apiUri, string apiToken)
        {
            if (string.IsNullOrEmpty(apiUri))
            {
                throw new ArgumentException("Invalid API URI.", "apiUri");
            }

            this.apiUri = apiUri;
            this.apiToken = apiToken;
        }

        public TResult RecuperarComprovante<TResult>(string ano, string cnpj, string pesquisa, string modelo) where TResult : class
        {
            using (var client = new HttpClient())
            {
                // The token header is sent only when a non-blank token was given.
                if (!string.IsNullOrWhiteSpace(this.apiToken)) client.DefaultRequestHeaders.Add("X-API-TOKEN", this.apiToken);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The anonymous type's property names become the JSON keys ano, cnpj, pesquisa and
                // modelo, so renaming a parameter changes the request body.
                var objeto = new { ano, cnpj, pesquisa, modelo };
                var javaScriptSerializer = new JavaScriptSerializer();
                var json = javaScriptSerializer.Serialize(objeto);
                var jsonContent = new StringContent(json, Encoding.UTF8, "application/json");
                // The reply is read whatever the HTTP status is. Newtonsoft matches JSON keys to
                // TResult properties case-insensitively.
                Task<HttpResponseMessage> answer = client.PostAsync(this.apiUri, jsonContent);
                var resultAsString = answer.Result.Content.ReadAsStringAsync().Result;
                return JsonConvert.DeserializeObject<TResult>(resultAsString);
            }
        }
    }
}
