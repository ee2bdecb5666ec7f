/*
 * Builds the JSON patient records that the tests load into the local test server. It also signs
 * that same patient in on a started phone, so the server and the app agree on who the patient is.
 * Patient embeds the PatientId constant and fixed heart-rate and activity days, and splices the
 * transmissions and messages text in unchanged. MLifeMessage produces one message object meant for
 * that messages array. SignInAsync resolves the user through ViewModelLocator, so the app must
 * already be started.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.UserManagement;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The patient data files of the stand-in server.
/// </summary>
internal static class PatientData
{
    public const string PatientId = "P-7";

    /// <summary>
    /// Both arguments are inserted verbatim into the raw string, so each must already be a valid
    /// JSON array. The heart-rate days 1 and 2 fall inside a seven-day window ending today, while
    /// day 30 does not.
    /// </summary>
    public static string Patient(string transmissions = "[ { \"DaysAgo\": 2 }, { \"DaysAgo\": 9 } ]", string messages = "[]") => $$"""
        [ { "PatientId": "{{PatientId}}", "MessageBoxId": "MB-7", "TenantId": "T-7", "TransmissionIntervalDays": 7,
            "HeartRate": [ { "DaysAgo": 1, "Day": 70, "Night": 55 }, { "DaysAgo": 2, "Day": 76, "Night": 61 }, { "DaysAgo": 30, "Day": 90, "Night": 80 } ],
            "Activity": [ { "DaysAgo": 1, "Minutes": 120 }, { "DaysAgo": 2, "Minutes": 60 } ],
            "Transmissions": {{transmissions}},
            "Messages": {{messages}} } ]
        """;

    /// <summary>
    /// The title is written into both Title and Body, so a test can match preview text such as
    /// "Body of Newest" back to its message.
    /// </summary>
    public static string MLifeMessage(string id, int daysAgo, string status, string title = "Review", string language = "en") => $$"""
        { "Id": "{{id}}", "Title": "{{title}}", "Body": "<html><body><p>Body of {{title}}</p></body></html>", "Status": "{{status}}",
          "UrgencyType": "Important", "Urgency": "Important", "DaysAgo": {{daysAgo}}, "From": "Clinic", "MessageType": "TransmissionReview", "Language": "{{language}}" }
        """;

    /// <summary>
    /// The patient signed in on the started phone: the cartridge, and the account's message box,
    /// tenant and clinic location.
    /// </summary>
    public static async Task SignInAsync(string serverUrl)
    {
        // The cartridge uses this class's PatientId, so what the app later fetches comes from the
        // record that Patient builds.
        CartridgeRepository.SaveCarelinkCartridgeToRepository(TestApp.Cartridge(DeviceType.Boston_Scientific_LINQII, PatientId, serverUrl));
        var account = ViewModelLocator.Resolve<IPellaRelUser>().UserAccountState;
        await account.UpdateMessageBoxID("MB-7");
        await account.UpdateTenantID("T-7");
        await account.UpdateClinicLocation(ClinicLocations.NorthAmericaMasked);
    }
}
