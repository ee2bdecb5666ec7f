namespace Pelvitix.PellaRel.Application.Core.Services.Common;

/// <summary>
/// The error code a popup shows the patient, for support to look up.
/// </summary>
public class ErrorCodeContainer
{
    public ErrorCodeContainer(ErrorCodes errorCode, int maskedErrorCode = 0)
    {
        ErrorCode = maskedErrorCode != 0 ? maskedErrorCode : (int)errorCode;
        ErrorCodeType = errorCode;
    }

    public ErrorCodes ErrorCodeType { get; }

    /// <summary>
    /// The number shown: the masked HTTP error where there is one, else the code of the error.
    /// </summary>
    public int ErrorCode { get; }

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
