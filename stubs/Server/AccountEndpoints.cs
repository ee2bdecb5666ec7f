using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Pelvitix.Stubs.Server;

/// <summary>
/// The patient gateway's accounts: sign-up with a monitor's serial number, sign-in, the profile,
/// the mails it sends (kept in the state's outbox) and the sessions. A sign-in starts a session
/// and ends the one before it; a call with the token of an ended session, or from a discontinued
/// patient, is refused with the reason.
/// </summary>
public static class AccountEndpoints
{
    /// <summary>
    /// The patient gateway's error codes for an account that it does not create or change.
    /// </summary>
    private const int EmailAlreadyInUse = 6;
    private const int DeviceSerialNumberInvalid = 7;
    private const int InvalidInstrumentType = 8;

    /// <summary>
    /// The patient gateway's error codes for a profile that it does not save.
    /// </summary>
    private const int InvalidEmailFormat = 1;
    private const int InvalidPhoneNumberFormat = 2;
    private const int InvalidPhoneNumberLength = 3;
    private const int InvalidCountryCodeFormat = 4;

    /// <summary>
    /// Wrong passwords in a row that lock the account for a while, and for good.
    /// </summary>
    private const int TemporaryLockFailures = 3;
    private const int LockOutFailures = 5;

    /// <summary>
    /// The monitors that the app serves.
    /// </summary>
    private static readonly string[] s_AppDeviceTypes = { "Boston_Scientific_LINQII", "Orion" };

    public static void Map(WebApplication app, ServerState state)
    {
        app.Use(async (context, next) =>
        {
            var refusal = CheckSession(state, context.Request);
            if (refusal != null)
            {
                await refusal.ExecuteAsync(context);
                return;
            }

            await next();
        });
        app.MapPost("/patients/signin", (JsonObject body) => SignIn(state, (string)body["UserName"], (string)body["Password"]));
        app.MapPost("/patients/signup", (JsonObject body) =>
        {
            var serialNumber = (string)body["DeviceSerialNumber"];
            var email = (string)body["UserName"];
            var patient = state.Patients.Values.FirstOrDefault(p => string.Equals(p.DeviceSerialNumber, serialNumber, StringComparison.OrdinalIgnoreCase));
            if (patient == null)
            {
                return Error(StatusCodes.Status400BadRequest, "InvalidDeviceSerialNumber", DeviceSerialNumberInvalid);
            }

            if (!s_AppDeviceTypes.Contains(patient.DeviceType))
            {
                return Error(StatusCodes.Status400BadRequest, "InvalidInstrumentType", InvalidInstrumentType);
            }

            if (FindPatient(state, email) != null)
            {
                return Error(StatusCodes.Status400BadRequest, "EmailAlreadyInUse", EmailAlreadyInUse);
            }

            if (patient.Account != null)
            {
                return Error(StatusCodes.Status409Conflict, "DeviceSerialNumberAlreadyInUse");
            }

            patient.Account = new Account { Email = email, Password = (string)body["Password"], FirstName = (string)body["FirstName"], LastName = (string)body["LastName"] };
            state.Outbox.Enqueue(new Mail(email, "Confirmation"));
            return SignIn(state, email, patient.Account.Password);
        });
        app.MapPost("/patients/passwordreset", (JsonObject body) =>
        {
            // The answer is the same whether an account has the address or not.
            var email = (string)body["Email"];
            if (FindPatient(state, email) != null)
            {
                state.Outbox.Enqueue(new Mail(email, "PasswordReset"));
            }

            return Results.Ok();
        });
        app.MapPost("/patients/{patientId}/confirmationemail", (string patientId) =>
            WithAccount(state, patientId, (patient, account) =>
            {
                if (account.EmailConfirmed)
                {
                    return Error(StatusCodes.Status400BadRequest, "EmailAlreadyConfirmed");
                }

                state.Outbox.Enqueue(new Mail(account.Email, "Confirmation"));
                return Results.Ok();
            }));
        app.MapGet("/patients/{patientId}/profile", (string patientId) =>
            WithAccount(state, patientId, (patient, account) => Results.Json(new
            {
                ProfileData = new { account.FirstName, account.LastName, EmailAddress = account.Email, account.MobilePhone, account.MobilePhoneCountryCode },
                patient.PatientId,
                patient.MessageBoxId,
                patient.TenantId,
            })));
        app.MapPut("/patients/{patientId}/profile", (string patientId, JsonObject body) =>
            WithAccount(state, patientId, (patient, account) =>
            {
                var email = (string)body["Email"];
                var phone = (string)body["MobilePhone"];
                var countryCode = (string)body["MobilePhoneCountryCode"];
                var refusal = string.IsNullOrEmpty(email) || !email.Contains('@') ? InvalidEmailFormat
                    : phone != null && !phone.All(char.IsDigit) ? InvalidPhoneNumberFormat
                    : phone != null && phone.Length != 10 ? InvalidPhoneNumberLength
                    : phone != null && (countryCode == null || countryCode.Length < 2 || countryCode[0] != '+' || !countryCode.Skip(1).All(char.IsDigit)) ? InvalidCountryCodeFormat
                    : (int?)null;
                if (refusal != null)
                {
                    return Error(StatusCodes.Status400BadRequest, "InvalidProfile", refusal);
                }

                if (FindPatient(state, email) is { } other && other != patient)
                {
                    return Error(StatusCodes.Status400BadRequest, "EmailAlreadyInUse", EmailAlreadyInUse);
                }

                if (!string.Equals(email, account.Email, StringComparison.OrdinalIgnoreCase))
                {
                    // A new address waits for its confirmation.
                    account.EmailConfirmed = false;
                    state.Outbox.Enqueue(new Mail(email, "Confirmation"));
                }

                account.Email = email;
                account.FirstName = (string)body["FirstName"];
                account.LastName = (string)body["LastName"];
                if (phone != account.MobilePhone || countryCode != account.MobilePhoneCountryCode)
                {
                    // A new phone waits for its verification; without a phone there are no texts.
                    account.SmsVerified = false;
                    account.MessagePreferences.Sms &= phone != null;
                }

                account.MobilePhone = phone;
                account.MobilePhoneCountryCode = phone == null ? null : countryCode;
                return Results.Ok();
            }));
    }

    private static IResult SignIn(ServerState state, string email, string password)
    {
        var patient = FindPatient(state, email);
        if (patient == null)
        {
            return Error(StatusCodes.Status401Unauthorized, "Unauthorized");
        }

        var account = patient.Account;
        if (account.LockedOut)
        {
            return Error(StatusCodes.Status400BadRequest, "AccountLockedOut");
        }

        if (account.LockedUntil > DateTime.UtcNow)
        {
            return Error(StatusCodes.Status400BadRequest, "RCLink");
        }

        if (account.Password != password)
        {
            account.FailedSignIns++;
            if (account.FailedSignIns >= LockOutFailures)
            {
                account.LockedOut = true;
                return Error(StatusCodes.Status400BadRequest, "AccountLockedOut");
            }

            if (account.FailedSignIns >= TemporaryLockFailures)
            {
                account.LockedUntil = DateTime.UtcNow.AddMinutes(15);
                return Error(StatusCodes.Status400BadRequest, "RCLink");
            }

            return Error(StatusCodes.Status401Unauthorized, "Unauthorized");
        }

        account.FailedSignIns = 0;
        if (account.Discontinued)
        {
            return Error(StatusCodes.Status400BadRequest, "PatientDiscontinued");
        }

        if (!s_AppDeviceTypes.Contains(patient.DeviceType))
        {
            return Error(StatusCodes.Status400BadRequest, "InvalidMonitor");
        }

        if (account.SetupPending)
        {
            return Error(StatusCodes.Status403Forbidden, "SETUP_ERROR_MESSAGE");
        }

        if (account.SessionToken != null)
        {
            account.EndedTokens.Add(account.SessionToken);
        }

        account.SessionToken = Guid.NewGuid().ToString("N");
        return Results.Json(new
        {
            patient.PatientId,
            AccessToken = account.SessionToken,
            patient.DeviceSerialNumber,
            patient.DeviceType,
            patient.DeviceCommunicationId,
            MobileAppRegistrationId = Guid.NewGuid(),
            IsPatientEnrolled = account.Enrolled,
            IsUserAccountNameConfirmed = account.EmailConfirmed,
            DeviceCommStatus = new { SetupStatus = "Complete", InitialInterrogationComplete = true },
        });
    }

    /// <summary>
    /// The patient gateway is down during maintenance. A call on a patient's resources needs the
    /// token of the patient's session, once the patient has signed in; a patient who never signed
    /// in here is served as seeded.
    /// </summary>
    private static IResult CheckSession(ServerState state, HttpRequest request)
    {
        var segments = request.Path.Value?.Split('/', StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
        if (state.Maintenance && segments.FirstOrDefault() == "patients")
        {
            return Error(StatusCodes.Status503ServiceUnavailable, "Maintenance");
        }

        if (segments.Length < 3 || segments[0] != "patients" || !state.Patients.TryGetValue(segments[1], out var patient) || patient.Account == null)
        {
            return null;
        }

        var token = Token(request);
        var account = patient.Account;
        if (account.Discontinued)
        {
            return Error(StatusCodes.Status401Unauthorized, "DiscontinuedPatientLogout");
        }

        if (account.SessionToken == null || token == account.SessionToken)
        {
            return null;
        }

        return Error(StatusCodes.Status401Unauthorized, account.EndedTokens.Contains(token) ? "TransmitterSwitchPopup" : "SessionfailedLogout");
    }

    internal static string Token(HttpRequest request) => request.Headers.Authorization.ToString().Replace("Bearer ", string.Empty);

    private static Patient FindPatient(ServerState state, string email)
    {
        return state.Patients.Values.FirstOrDefault(p => p.Account != null && string.Equals(p.Account.Email, email, StringComparison.OrdinalIgnoreCase));
    }

    internal static IResult WithAccount(ServerState state, string patientId, Func<Patient, Account, IResult> answer)
    {
        return state.Patients.TryGetValue(patientId, out var patient) && patient.Account != null ? answer(patient, patient.Account) : Results.NotFound();
    }

    internal static IResult Error(int statusCode, string message, int? code = null)
    {
        return Results.Json(new { ErrorCode = code, ErrorMessage = message }, statusCode: statusCode);
    }
}

/// <summary>
/// A patient's account with the patient gateway, seeded from a patient's "Account" in patients.json.
/// </summary>
public class Account
{
    public string Email { get; set; }

    public string Password { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string MobilePhone { get; set; }

    public string MobilePhoneCountryCode { get; set; }

    public bool EmailConfirmed { get; set; }

    public MessagePreferences MessagePreferences { get; set; } = new();

    /// <summary>
    /// The patient answered the text that verifies the mobile phone.
    /// </summary>
    public bool SmsVerified { get; set; }

    /// <summary>
    /// The patient gateway does not delete this account.
    /// </summary>
    public bool DeletionRefused { get; set; }

    public bool Enrolled { get; set; }

    public bool Discontinued { get; set; }

    /// <summary>
    /// The monitor's set-up is not finished, so the patient cannot sign in yet.
    /// </summary>
    public bool SetupPending { get; set; }

    public int FailedSignIns { get; set; }

    public DateTime LockedUntil { get; set; }

    public bool LockedOut { get; set; }

    public string SessionToken { get; set; }

    public HashSet<string> EndedTokens { get; } = new();
}

/// <summary>
/// A mail that the patient gateway sent.
/// </summary>
public record Mail(string To, string Kind);
