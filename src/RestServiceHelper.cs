/*
 * Static HTTP layer for talking to the central server. Requests are serialized to JSON with
 * Newtonsoft, wrapped in quotes and POSTed to an Exec endpoint whose URL is built from
 * configuration and cached; replies are parsed into ServiceResponse. The synchronous path pings
 * /api/ping first, blocks on the async HttpClient calls, and rethrows server-side exceptions and
 * AggregateExceptions as plain Exceptions carrying only a message. Further helpers GET email
 * settings or any /api/ path.
 */
using System;
using MELDADEX.APP.Common;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MELDADEX.APP.Service.Shared;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.ServiceClient
{
    public delegate void FinishExecuteDelegate(object res);

    public class RestServiceHelper
    {
        /// <summary>
        /// Built once on first read of CentralServerUrlAR and reused, so a later change to
        /// CentralServerURL is not picked up.
        /// </summary>
        private static string _centralServerUrlAR;
        /// <summary>
        /// QueryApi returns this text as its result instead of throwing when the health check
        /// fails.
        /// </summary>
        public static string SERVER_CONNECT_ERROR = "Failed to connect to central service. Ensure MELDADEX Central Server service is running.";

        /// <summary>
        /// Sends the request to the central access REST service asynchronously.
        /// </summary>              
        /// <param name="request"></param>
        /// <returns></returns>
        public static async Task<ServiceResponse> ExecuteJobOnServerAsync(ServiceRequest request)
        {
            string jsonBoData = JsonConvert.SerializeObject(request);
            // The body is the serialized request enclosed in literal double quotes, for example
            // {"Key":"a"} is sent as "{"Key":"a"}".
            string jsoncontent = "\"" + jsonBoData + "\"";

            // A new HttpClient is created per call and disposed when the method returns.
            using var httpClient = new HttpClient();

            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("content-type", "application/json");

            var response = await httpClient.PostAsync(Uri.EscapeUriString(CentralServerUrlAR), new StringContent(jsoncontent, Encoding.UTF8, "application/json"));

            // A non-success status throws HttpRequestException straight to the caller; this path
            // has no health check and no exception decoding.
            response.EnsureSuccessStatusCode();

            return JsonConvert.DeserializeObject<ServiceResponse>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Executes the job on server.
        /// </summary>        
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public static ServiceResponse ExecuteJobOnServer(ServiceRequest request)
        {
            ServiceResponse serverResponse = null;

            #region try block

            try
            {
                // Every synchronous request first costs a ping with a 10 second timeout; the
                // resulting exception is not an AggregateException, so it passes the catch below
                // unchanged.
                if (!CheckServerHealth())
                {
                    throw new Exception(AppResource.MSG_UNABLE_TO_CONNECT_TO_CENTRAL_SERVICE);
                }

                string jsonBoData = JsonConvert.SerializeObject(request);
                string jsoncontent = "\"" + jsonBoData + "\"";


                using var httpClient = new HttpClient();

                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("content-type", "application/json");

                // Blocking on Result wraps connection and HTTP failures in AggregateException,
                // which the catch below unpacks.
                var response = Task.Run(async () =>
                {
                    return await httpClient.PostAsync(Uri.EscapeUriString(CentralServerUrlAR), new StringContent(jsoncontent, Encoding.UTF8, "application/json"));
                }).Result;

                response.EnsureSuccessStatusCode();

                var responseBody = Task.Run(async () =>
                {
                    return await response.Content.ReadAsStringAsync();
                }).Result;

                serverResponse = JsonConvert.DeserializeObject<ServiceResponse>(responseBody);

                // The server can return a serialized Exception as Data; it is rethrown as a new
                // Exception with only the message, losing its type and stack.
                if (serverResponse != null)
                {
                    object resData = ObjectEncoder.Deserialize(serverResponse.Data);

                    if (resData is Exception exception)
                    {
                        throw new Exception(exception.Message);
                    }
                }
            }

            #endregion
            catch (AggregateException ae)
            {
                // Inner exceptions with that HResult are replaced by the localized
                // unable-to-connect text; other messages are appended as they are, with no
                // separator between them.
                StringBuilder ex = new StringBuilder();

                foreach (var e in ae.InnerExceptions)
                {
                    var hresult = e.HResult;

                    switch (hresult)
                    {
                        case -2146233088:
                            ex.Append(AppResource.MSG_UNABLE_TO_CONNECT_TO_CENTRAL_SERVICE);
                            break;
                        default:
                            ex.Append(e.Message);
                            break;
                    }
                }
                throw new Exception(ex.ToString());
            }

            // Null here means the response body deserialized to null; callers treat that the same
            // as missing data.
            return serverResponse;
        }

        public static string CentralServerUrlAR
        {
            get
            {
                // The URL is the configured base plus the fixed suffix, so a base of X becomes
                // X/api/Extension/RMHCAR/Exec/.
                if (string.IsNullOrWhiteSpace(_centralServerUrlAR))
                {
                    _centralServerUrlAR = $"{Core.Shared.ApplicationSession.Configuration.CentralServerURL}/api/Extension/RMHCAR/Exec/";
                }

                return _centralServerUrlAR;
            }
        }

        /// <summary>
        /// Healthy means /api/ping answered with a non-empty body; any exception, including the 10
        /// second timeout, gives false, and a non-empty serverUrl overrides the configured one.
        /// </summary>
        public static bool CheckServerHealth(string serverUrl = null)
        {
            try
            {
                string result = string.Empty;
                using (var httpClient = new HttpClient())
                {
                    // Set a timeout for the HTTP request
                    httpClient.Timeout = TimeSpan.FromSeconds(10);
                    string url = String.IsNullOrEmpty(serverUrl) ? Core.Shared.ApplicationSession.Configuration.CentralServerURL : serverUrl;
                    // The ping blocks the calling thread until it completes or times out.
                    result = httpClient.GetStringAsync(Uri.EscapeUriString(url + "/api/ping")).GetAwaiter().GetResult();
                }
                return (result != string.Empty);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static async Task<string> GetEmailSettings()
        {
            try
            {
                using var httpClient = new HttpClient();
                var url = Core.Shared.ApplicationSession.Configuration.CentralServerURL;
                // Only HttpRequestException becomes an empty string; other failures, such as a
                // timeout, propagate to the awaiting caller.
                return await httpClient.GetStringAsync(Uri.EscapeUriString(url + "/api/GetEmailSettings"));
            }
            catch (HttpRequestException)
            {
                return string.Empty;
            }
        }
        
        // Central API controller
        public static async Task<string> QueryApi(string api)
        {
            // An unreachable server yields SERVER_CONNECT_ERROR as the result string, so callers
            // must compare against it to tell it from a real response.
            if (!CheckServerHealth())
            {
                return SERVER_CONNECT_ERROR;
            }

            try
            {
                using var httpClient = new HttpClient();
                var url = Core.Shared.ApplicationSession.Configuration.CentralServerURL;
                return await httpClient.GetStringAsync(Uri.EscapeUriString(url + "/api/" + api));
            }
            catch (HttpRequestException e)
            {
                // HTTP failures after a successful ping are passed on to the caller.
                throw e;
            }
        }
    }
}
