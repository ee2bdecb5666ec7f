/*
 * Checks how ApiResult<T>.GetResultContent sorts a raw HTTP answer into a call status, parsed
 * result data and error fields. Each call passes a status code, reason text, body and an optional
 * retry value. The assertions compare tuples, so a mismatch shows every field together.
 */
using System.Net;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;

namespace Pelvitix.PellaRel.Tests;

public class ApiResultTests
{
    [Fact]
    public void AnswersAreReadIntoStatusDataAndError()
    {
        var ok = ApiResult<Transmissions>.GetResultContent(HttpStatusCode.OK, "OK", """{ "UpcomingTransmissionDate": "2026-01-02T00:00:00Z" }""", null);
        var noContent = ApiResult<Transmissions>.GetResultContent(HttpStatusCode.NoContent, "No Content", "", null);
        var refused = ApiResult<Transmissions>.GetResultContent(HttpStatusCode.BadRequest, "Bad Request", """{ "ErrorCode": 6, "ErrorMessage": "Email in use" }""", null);
        var expired = ApiResult<Transmissions>.GetResultContent(HttpStatusCode.Unauthorized, "Unauthorized", "", null);
        var down = ApiResult<Transmissions>.GetResultContent(HttpStatusCode.ServiceUnavailable, "Service Unavailable", "", 30);
        // A zero status with a null body is how a call that got no HTTP answer is passed in, and
        // the reason text is expected back as the error message.
        var noAnswer = ApiResult<Transmissions>.GetResultContent(0, "Connection refused", null, null);
        var unreadable = ApiResult<Transmissions>.GetResultContent(HttpStatusCode.OK, "OK", "{ not json", null);

        Assert.Equal((ApiCallStatus.Success, new DateTime(2026, 1, 2)), (ok.Status, ok.ResultData.UpcomingTransmissionDate.Value));
        Assert.Equal((ApiCallStatus.Success, (Transmissions)null), (noContent.Status, noContent.ResultData));
        Assert.Equal((ApiCallStatus.MeaningfulError, (int?)6, "Email in use"), (refused.Status, refused.ErrorCode, refused.ErrorMessage));
        Assert.Equal(ApiCallStatus.TokenExpiredException, expired.Status);
        Assert.Equal((ApiCallStatus.ServerError, (int?)30), (down.Status, down.AvailableIn));
        Assert.Equal((ApiCallStatus.NetworkException, "Connection refused"), (noAnswer.Status, noAnswer.ErrorMessage));
        // An OK status alone does not give Success: a body that cannot be parsed is expected to
        // give ServiceException.
        Assert.Equal(ApiCallStatus.ServiceException, unreadable.Status);
    }
}
