namespace Pelvitix.PellaRel.Application.Core.Services.Common;

/// <summary>
/// The error code a popup shows the patient, for support to look up.
/// </summary>
public class ErrorCodeContainer
{
    public ErrorCodeContainer(ErrorCodes errorCode, int maskedErrorCode = 0)
    {
        ErrorCode = errorCode;
        HttpErrorCode = maskedErrorCode;
    }

    public ErrorCodes ErrorCode { get; }

    /// <summary>
    /// The masked HTTP error, shown instead of the code when the error is HttpErrorAvailable.
    /// </summary>
    public int HttpErrorCode { get; }

    /// <summary>
    /// The HTTP status joined with a number read from the server's message, e.g. 500 and "CL401"
    /// give 500401; the status alone when the message holds no number.
    /// </summary>
    public static int GetMaskedErrorCode(int httpStatusCode, string errorMessage)
    {
        var digits = new string((errorMessage ?? string.Empty).Where(char.IsDigit).Take(3).ToArray());
        return digits.Length == 0 ? httpStatusCode : int.Parse(httpStatusCode + digits);
    }
}
