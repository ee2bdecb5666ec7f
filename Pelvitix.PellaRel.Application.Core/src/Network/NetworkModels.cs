using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace Pelvitix.PellaRel.Infrastructure.Network
{
    public enum ApiIdentifier
    {
        None,
        GetAllowedListDevices,
        UploadBluetoothAnalyticsLogs,
    }

    public enum ProviderAccessType
    {
        System = 1,
    }

    /// <summary>
    /// Who a request is made for: its correlation and application ids, the access token (none for
    /// an anonymous call) and whether the request is written to the log.
    /// </summary>
    public class ProviderAccessInfo
    {
        public ProviderAccessInfo(Guid correlationId, Guid applicationId)
            : this(correlationId, applicationId, null, (int)ProviderAccessType.System, null, true)
        {
        }

        public ProviderAccessInfo(Guid correlationId, Guid applicationId, string accessToken, int accessType, string tenantId, bool logRequest)
        {
            CorrelationId = correlationId;
            ApplicationId = applicationId;
            AccessToken = accessToken;
            AccessType = accessType;
            TenantId = tenantId;
            LogRequest = logRequest;
        }

        public ProviderAccessInfo(string accessToken, int accessType, ApiIdentifier apiIdentifier, bool logRequest)
            : this(Guid.NewGuid(), Guid.Empty, accessToken, accessType, null, logRequest)
        {
            ApiIdentifier = apiIdentifier;
        }

        public Guid CorrelationId { get; }

        public Guid ApplicationId { get; }

        public string AccessToken { get; }

        public int AccessType { get; }

        public string TenantId { get; }

        public ApiIdentifier ApiIdentifier { get; }

        public bool LogRequest { get; }
    }

    /// <summary>
    /// What came back from a request: the status and content, or the exception when no answer came.
    /// </summary>
    public class ApiRawResult
    {
        public HttpStatusCode StatusCode { get; set; }

        public string HttpStatusReason { get; set; }

        public string ResponseContent { get; set; }

        public Exception Exception { get; set; }
    }

    /// <summary>
    /// A request described apart from its access info.
    /// </summary>
    public class ApiInfo
    {
        public HttpMethod Method { get; set; }

        public string ApiBaseUrl { get; set; }

        public string ApiUrl { get; set; }

        public Dictionary<string, string> Headers { get; set; }
    }

    public class FireAndWaitCallInfo
    {
        public FireAndWaitCallInfo(Guid requestId, ApiIdentifier apiIdentifier, bool logRequest)
        {
            RequestId = requestId;
            ApiIdentifier = apiIdentifier;
            LogRequest = logRequest;
        }

        public Guid RequestId { get; }

        public ApiIdentifier ApiIdentifier { get; }

        public bool LogRequest { get; }
    }

    /// <summary>
    /// Handed to the callback of a fire-and-wait call.
    /// </summary>
    public class FireAndWaitCallResult
    {
        public FireAndWaitCallInfo CallInfo { get; set; }

        public ApiRawResult RawResult { get; set; }
    }
}
