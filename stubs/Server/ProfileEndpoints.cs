using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Pelvitix.Stubs.Server;

/// <summary>
/// The patient gateway's message preferences, the verification of the mobile phone by a text (kept
/// in the state's outbox as a mail to the phone) and the deletion of an account. The gateway
/// sends messages by email and by text; a text needs a phone. A deleted account is gone: its
/// address signs in no more.
/// </summary>
public static class ProfileEndpoints
{
    private static readonly string[] s_DeliveryMethods = { "Email", "Sms" };

    public static void Map(WebApplication app, ServerState state)
    {
        app.MapGet("/patients/{patientId}/messagepreferences", (string patientId) =>
            AccountEndpoints.WithAccount(state, patientId, (patient, account) => Results.Json(new
            {
                account.MessagePreferences,
                SupportedMessageDeliveryMethods = s_DeliveryMethods,
                IsEmailVerified = account.EmailConfirmed,
                IsSmsVerified = account.SmsVerified && !string.IsNullOrEmpty(account.MobilePhone),
            })));
        app.MapPut("/patients/{patientId}/messagepreferences", (string patientId, JsonObject body) =>
            AccountEndpoints.WithAccount(state, patientId, (patient, account) =>
            {
                var preferences = new MessagePreferences { Email = (bool?)body["Email"] ?? false, Sms = (bool?)body["Sms"] ?? false, Push = (bool?)body["Push"] ?? false };
                if (preferences.Sms && string.IsNullOrEmpty(account.MobilePhone))
                {
                    return AccountEndpoints.Error(StatusCodes.Status400BadRequest, "MobilePhoneRequired");
                }

                account.MessagePreferences = preferences;
                return Results.Ok();
            }));
        app.MapPost("/patients/{patientId}/smsverification", (string patientId) =>
            AccountEndpoints.WithAccount(state, patientId, (patient, account) =>
            {
                if (string.IsNullOrEmpty(account.MobilePhone))
                {
                    return AccountEndpoints.Error(StatusCodes.Status400BadRequest, "MobilePhoneRequired");
                }

                state.Outbox.Enqueue(new Mail(account.MobilePhoneCountryCode + account.MobilePhone, "SmsVerification"));
                return Results.Ok();
            }));
        app.MapDelete("/patients/{patientId}/account", (string patientId) =>
            AccountEndpoints.WithAccount(state, patientId, (patient, account) =>
            {
                if (account.DeletionRefused)
                {
                    return AccountEndpoints.Error(StatusCodes.Status409Conflict, "AccountDeletionRefused");
                }

                patient.Account = null;
                return Results.NoContent();
            }));
    }
}

/// <summary>
/// The ways a patient chose to get messages.
/// </summary>
public class MessagePreferences
{
    public bool Email { get; set; } = true;

    public bool Sms { get; set; }

    public bool Push { get; set; }
}
