// Stand-in for the RIS services proxy library, which can't be had here.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace RisServices.Proxy
{
    public class RisServicesHttpClientProxy
    {
        public static RisServicesHttpClientProxy Instance { get; } = new RisServicesHttpClientProxy();

        /// <summary>
        /// Posts the items as a JSON array to controllerUrl under RIS_SERVICES_URL; true only when
        /// the services answer success with the body true.
        /// </summary>
        public async Task<bool> UpdateDataLog<T>(List<T> logItems, string controllerUrl)
        {
            var baseAddress = new Uri(Environment.GetEnvironmentVariable("RIS_SERVICES_URL") ?? "http://localhost:5080/");
            using var response = await _client.PostAsJsonAsync(new Uri(baseAddress, controllerUrl), logItems).ConfigureAwait(false);
            return response.IsSuccessStatusCode && await response.Content.ReadAsStringAsync().ConfigureAwait(false) == "true";
        }

        private readonly HttpClient _client = new HttpClient();
    }
}
