/*
 * Sends authenticated JSON requests to the back end. Each call first checks the token, then checks
 * that the server can be reached, attaches the bearer token and the optional device id, sends any
 * body as JSON, and deserializes the response into T. Every failure path, exceptions included,
 * returns default(T), so null or zero is the only failure signal callers get.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.Connectivity;
using PelmeRex.PCL.Models;

namespace PelmeRex.PCL.Helpers
{
    internal static class HttpHelper
    {
        /// <summary>
        /// The back end's address: the environment variable PELMEREX_API when set, else the
        /// production address.
        /// </summary>
        internal static readonly Uri BaseUri = new Uri(Environment.GetEnvironmentVariable("PELMEREX_API") ?? "https://apiv3.tracking.example/");

        #region Methods

        internal static async Task<T> SendAsync<T>(this HttpClient client, HttpMethod method, string uri, object data = null)
        {
            try
            {
                // CheckToken may log in again and replace the token, so it must run before
                // App.Token is read for the header.
                if (!await AccountHelper.CheckToken())
                {
                    return default;
                }
				

				// Checks that the address's port is reachable within a 5000 ms timeout before
				// sending anything.
				if (await CrossConnectivity.Current.IsRemoteReachable(BaseUri.Host, BaseUri.Port, 5000) == false)
				{
					return default;
				}

                // A relative uri string is resolved by HttpClient against the client's
                // BaseAddress.
                var request = new HttpRequestMessage(method, uri)
                {
                    Headers = { Authorization = new AuthenticationHeaderValue(App.Token.TokenType, App.Token.AccessToken) }
                };

                // The device id header is sent only when the account has one stored.
                if (App.Account != null && App.Account.Properties.ContainsKey("device_id"))
                {
                    request.Headers.Add("device_id", App.Account.Properties["device_id"]);
                }

                // Without data no content is set, so a GET carries no body.
                if (data != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                }

                HttpResponseMessage response = await client.SendAsync(request);

                // Any status outside 2xx throws here and ends in the catch below.
                response.EnsureSuccessStatusCode();

                // Other success codes, such as 204, return default without reading the body.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    return default;
                }

                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
                // Each failure is sent to analytics and also printed to the console together with
                // the request uri.
                LogHelper.Log(ex);

                Console.WriteLine($"{uri} : {ex}");

                return default;
            }
        }
        #endregion
    }
}
