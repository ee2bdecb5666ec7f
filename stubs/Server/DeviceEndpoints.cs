using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Pelvitix.Stubs.Server;

/// <summary>
/// The patient gateway's calls of the patient's monitor: the phone that marks symptoms on the
/// monitor (the session that asked last is the primary one), the symptom questionnaire of a
/// language (the feature configuration's "SymptomQuestionnaires"), the answers of a marked symptom,
/// and the uplinks that the monitor sends through the phone, each of which is a transmission.
/// </summary>
public static class DeviceEndpoints
{
    public static void Map(WebApplication app, ServerState state)
    {
        app.MapPut("/patients/{patientId}/primaryapplication", (string patientId, HttpRequest request) =>
            StandInServer.WithPatient(state, patientId, patient =>
            {
                patient.PrimaryApplicationToken = AccountEndpoints.Token(request);
                return Results.Ok();
            }));
        app.MapGet("/patients/{patientId}/symptomquestionnaire", (string patientId, string language) =>
            StandInServer.WithPatient(state, patientId, patient =>
            {
                // The questionnaire of the language, else of its language without the region.
                var questionnaires = state.FeatureConfiguration["SymptomQuestionnaires"]?.AsObject();
                var questionnaire = questionnaires?[language] ?? questionnaires?[language.Split('-')[0]];
                if (questionnaire == null)
                {
                    return Results.NotFound();
                }

                var answer = questionnaire.DeepClone().AsObject();
                answer["Language"] = language;
                return Results.Text(answer.ToJsonString(), "application/json");
            }));
        app.MapPost("/patients/{patientId}/symptoms", (string patientId, JsonObject body) =>
            StandInServer.WithPatient(state, patientId, patient =>
            {
                if (body["AnswerIds"] is not JsonArray)
                {
                    return Results.BadRequest();
                }

                patient.SymptomMarks.Add(body);
                return Results.Created();
            }));
        app.MapPost("/patients/{patientId}/transmissions", (string patientId, JsonObject body) =>
            StandInServer.WithPatient(state, patientId, patient =>
            {
                JsonNode uplink;
                try
                {
                    uplink = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)body["Uplink"])));
                }
                catch (Exception exception) when (exception is FormatException or ArgumentNullException or System.Text.Json.JsonException)
                {
                    return Results.BadRequest();
                }

                if (!string.Equals((string)uplink?["SerialNumber"], patient.DeviceSerialNumber, StringComparison.OrdinalIgnoreCase))
                {
                    return Results.BadRequest();
                }

                patient.Transmissions.Add(DateTime.UtcNow);
                return Results.Ok();
            }));
    }

    /// <summary>
    /// Where the patient's symptom marking stands for the session that asks: this phone marks
    /// symptoms (Pending), another one does (JustFixed), or none was chosen (No).
    /// </summary>
    public static string SymptomMarking(Patient patient, HttpRequest request)
    {
        return patient.PrimaryApplicationToken == null ? "No" : patient.PrimaryApplicationToken == AccountEndpoints.Token(request) ? "Pending" : "JustFixed";
    }
}
