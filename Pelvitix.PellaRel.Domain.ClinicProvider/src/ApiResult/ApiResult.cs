using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult
{
    public enum ApiCallStatus
    {
        /// <summary>The server answered with a success status.</summary>
        Success,
        /// <summary>The server answered with an error that names its cause.</summary>
        MeaningfulError,
        /// <summary>The server is not available for now (503); AvailableIn tells when it may be again.</summary>
        ServerError,
        /// <summary>No answer came: no network, refused connection or time out.</summary>
        NetworkException,
        /// <summary>The answer could not be handled.</summary>
        ServiceException,
        /// <summary>The server refused the user's token (401).</summary>
        TokenExpiredException,
    }

    /// <summary>
    /// The outcome of a call whose result data is not looked at.
    /// </summary>
    public class BasicApiResult
    {
        public ApiCallStatus Status { get; set; }

        public HttpStatusCode HttpStatusCode { get; set; }

        /// <summary>
        /// The number the server gives its error, when it gives one.
        /// </summary>
        public int? ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public string ResponseContent { get; set; }

        /// <summary>
        /// Minutes until the server is available again, when it said so.
        /// </summary>
        public int? AvailableIn { get; set; }

        /// <summary>
        /// The server ended the user's session.
        /// </summary>
        public bool LogoutOccured { get; set; }

        /// <summary>
        /// Why the session ended, as the server names it in the error message.
        /// </summary>
        public ApplicationEvents LogoutEvent => Enum.TryParse(ErrorMessage, out ApplicationEvents applicationEvent) ? applicationEvent : ApplicationEvents.SessionfailedLogout;

        /// <summary>
        /// The patient's device was changed for another one.
        /// </summary>
        public bool DeviceChangeOutOccured { get; set; }
    }

    /// <summary>
    /// The outcome of a call with the data that came back.
    /// </summary>
    public class ApiResult<T> : BasicApiResult
    {
        public ApiResult()
        {
        }

        /// <summary>
        /// A call that failed with an exception, with the response when one came.
        /// </summary>
        public ApiResult(Exception exception, HttpResponseMessage response)
        {
            Status = exception is HttpRequestException || exception is TaskCanceledException || exception is IOException
                ? ApiCallStatus.NetworkException
                : ApiCallStatus.ServiceException;
            HttpStatusCode = response?.StatusCode ?? default;
            ErrorMessage = exception?.Message;
        }

        public T ResultData { get; set; }

        /// <summary>
        /// Builds the result of an answer: the content is the data on success and the error
        /// (ErrorCode, ErrorMessage) otherwise. A status code of 0 means no answer came.
        /// </summary>
        public static ApiResult<T> GetResultContent(HttpStatusCode statusCode, string reason, string content, int? availableIn)
        {
            var result = new ApiResult<T> { HttpStatusCode = statusCode, ResponseContent = content, AvailableIn = availableIn, ErrorMessage = reason };
            var code = (int)statusCode;
            try
            {
                if (code >= 200 && code < 300)
                {
                    result.Status = ApiCallStatus.Success;
                    result.ErrorMessage = null;
                    if (!string.IsNullOrWhiteSpace(content))
                    {
                        result.ResultData = JsonConvert.DeserializeObject<T>(content);
                    }

                    return result;
                }

                result.Status = code == 0 ? ApiCallStatus.NetworkException
                    : statusCode == HttpStatusCode.Unauthorized ? ApiCallStatus.TokenExpiredException
                    : statusCode == HttpStatusCode.ServiceUnavailable ? ApiCallStatus.ServerError
                    : ApiCallStatus.MeaningfulError;
                if (!string.IsNullOrWhiteSpace(content) && content.TrimStart().StartsWith("{"))
                {
                    var error = JsonConvert.DeserializeObject<BasicApiResult>(content);
                    result.ErrorCode = error.ErrorCode;
                    result.ErrorMessage = error.ErrorMessage ?? reason;
                }
            }
            catch (JsonException ex)
            {
                result.Status = ApiCallStatus.ServiceException;
                result.ErrorMessage = ex.Message;
            }

            return result;
        }
    }
}
