using System.Net.Http;
using System.Text;

namespace ZALNERA.SSO.Utility.Http
{
    public static class SyncHttp
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Posts an already encoded form and returns the response text; a failure status throws.
        /// </summary>
        public static string HttpPost(string url, string data)
        {
            var content = new StringContent(data, Encoding.ASCII, "application/x-www-form-urlencoded");
            using (HttpResponseMessage response = client.PostAsync(url, content).GetAwaiter().GetResult())
            {
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }
}
