/*
 * Sends HTTP requests for all four INetworkService entry points through one private SendAsync. The
 * entry points differ only in whether a bearer token is added, which extra headers and log flag
 * apply, whether the caller can cancel, and how the result arrives: as a task, as a cold
 * observable, or to a callback on a pool thread. One static HttpClient serves every request. A
 * non-success status comes back in StatusCode rather than as an exception, and only a request with
 * no answer fills Exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Infrastructure.Network.Utils;
using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Network
{
    public interface INetworkService
    {
        /// <summary>
        /// Sends a request without the user's token.
        /// </summary>
        Task<ApiRawResult> ExecuteAnonymousRequest(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, object body = null);

        /// <summary>
        /// The anonymous request as a cold observable: it is sent on subscription and gives one result.
        /// </summary>
        IObservable<ApiRawResult> ExecuteAnonymousRequestRx(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, CancellationToken? cancellationToken, object body, bool logResponse);

        /// <summary>
        /// Sends the request in the background and hands the result to the callback.
        /// </summary>
        Task ExecuteAnonymousRequestFireAndWaitForCallBackAsync(ApiInfo apiInfo, ProviderAccessInfo providerAccessInfo, FireAndWaitCallInfo callInfo, Action<FireAndWaitCallResult> callback, object body);

        /// <summary>
        /// Sends a request with the access token of the provider access info as bearer token.
        /// </summary>
        Task<ApiRawResult> ExecuteRequest(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, object body = null, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// INetworkService over HttpClient. A request that gets no answer gives a result holding the
    /// exception; it never throws.
    /// </summary>
    public class NetworkService : INetworkService
    {
        /// <summary>
        /// The client is shared for the life of the process; a request still running after 60 s is
        /// abandoned and comes back as a result holding the timeout exception.
        /// </summary>
        private static readonly HttpClient s_HttpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(NetworkService));

        public Task<ApiRawResult> ExecuteAnonymousRequest(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, object body = null)
        {
            // This path adds no token, no extra headers and no cancellation; logging follows the
            // access info.
            return SendAsync(providerAccessInfo, method, baseUrl, apiUrl, body, null, false, providerAccessInfo.LogRequest, CancellationToken.None);
        }

        public IObservable<ApiRawResult> ExecuteAnonymousRequestRx(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, CancellationToken? cancellationToken, object body, bool logResponse)
        {
            // FromAsync starts SendAsync on each subscription, so subscribing twice sends the
            // request twice; a null token means the request cannot be cancelled.
            return Observable.FromAsync(() => SendAsync(providerAccessInfo, method, baseUrl, apiUrl, body, null, false, logResponse, cancellationToken ?? CancellationToken.None));
        }

        public Task ExecuteAnonymousRequestFireAndWaitForCallBackAsync(ApiInfo apiInfo, ProviderAccessInfo providerAccessInfo, FireAndWaitCallInfo callInfo, Action<FireAndWaitCallResult> callback, object body)
        {
            // The returned task ends after the callback, which runs on a pool thread; with a null
            // callback the result is dropped.
            return Task.Run(async () =>
            {
                // This is the only path that sends apiInfo.Headers.
                var result = await SendAsync(providerAccessInfo, apiInfo.Method, apiInfo.ApiBaseUrl, apiInfo.ApiUrl, body, apiInfo.Headers, false, callInfo.LogRequest, CancellationToken.None);
                callback?.Invoke(new FireAndWaitCallResult { CallInfo = callInfo, RawResult = result });
            });
        }

        public Task<ApiRawResult> ExecuteRequest(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, object body = null, CancellationToken cancellationToken = default)
        {
            // A null or empty AccessToken sends the request without an Authorization header, the
            // same as an anonymous one.
            return SendAsync(providerAccessInfo, method, baseUrl, apiUrl, body, null, true, providerAccessInfo.LogRequest, cancellationToken);
        }

        private static async Task<ApiRawResult> SendAsync(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, object body, Dictionary<string, string> headers, bool withToken, bool log, CancellationToken cancellationToken)
        {
            // The URI is built outside the try, so an exception from Combine reaches the caller
            // instead of becoming a result.
            var uri = UrlUtility.Combine(baseUrl, apiUrl);
            try
            {
                using var request = new HttpRequestMessage(method, uri);
                // Every request carries the correlation id of its access info, anonymous ones
                // included.
                request.Headers.Add("X-Correlation-Id", providerAccessInfo.CorrelationId.ToString());
                if (withToken && !string.IsNullOrEmpty(providerAccessInfo.AccessToken))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", providerAccessInfo.AccessToken);
                }

                // Null headers add nothing, and values are added without format checks.
                foreach (var header in headers ?? new Dictionary<string, string>())
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }

                if (body != null)
                {
                    // A string body is sent as it is, taken to be JSON already; any other object
                    // is serialized with Json.NET, so new { Id = 1 } is sent as {"Id":1}.
                    request.Content = new StringContent(body as string ?? JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }

                // ConfigureAwait(false) lets the rest run off the caller's context, and a
                // non-success status does not throw here.
                using var response = await s_HttpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
                var content = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
                if (log)
                {
                    // This logs only the method, URL and status code, never the request body or
                    // the response content.
                    Logger.Information("{Method} {Uri} answered {StatusCode}", method, uri, (int)response.StatusCode);
                }

                return new ApiRawResult { StatusCode = response.StatusCode, HttpStatusReason = response.ReasonPhrase, ResponseContent = content };
            }
            catch (Exception ex)
            {
                // Cancellation, timeouts and connection failures all end here, with a result that
                // holds no server status, the exception's message in HttpStatusReason and the
                // exception itself.
                Logger.Warning(ex, "{Method} {Uri} got no answer", method, uri);
                return new ApiRawResult { HttpStatusReason = ex.Message, Exception = ex };
            }
        }
    }
}

namespace Pelvitix.PellaRel.Infrastructure.Network.Utils
{
    public static class UrlUtility
    {
        /// <summary>
        /// Joins a base URL and a relative path with exactly one slash between them.
        /// </summary>
        public static string Combine(string baseUrl, string path)
        {
            // ("base/", "/path") and ("base", "path") both give "base/path", and a null or empty
            // path returns baseUrl unchanged, trailing slash included.
            return string.IsNullOrEmpty(path) ? baseUrl : baseUrl.TrimEnd('/') + "/" + path.TrimStart('/');
        }
    }
}
