/*
 * Hands out one process-wide HttpClient. It is created on the first call with a JSON Accept header
 * and manual client certificate selection, and that same instance is returned on every later call.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Allabex.BugzillaService.Client
{
    public static class HttpClientBugzilla
    {
        private const string DefaultUrl = "https://ws.example:6001/";
        private static HttpClient _httpClient;

        public static HttpClient CreateHttpClient(string serviceUrl = null, string key = null)
        {
            // Only the first call's serviceUrl is used and later arguments are ignored; a null or
            // empty URL selects the built-in default address.
            if (_httpClient == null)
            {
                var clientHandler = new HttpClientHandler
                {
                    ClientCertificateOptions = System.Net.Http.ClientCertificateOption.Manual
                };
                _httpClient = new HttpClient(clientHandler)
                {
                    BaseAddress = new Uri(string.IsNullOrEmpty(serviceUrl) ? DefaultUrl : serviceUrl),
                };

                _httpClient.DefaultRequestHeaders.Accept.Clear();
                _httpClient.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                return _httpClient;
            }

            return _httpClient;
        }
    }
}
