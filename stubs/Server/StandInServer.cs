/*
 * Builds an in-process HTTP server for tests. At start it seeds a shared ServerState from JSON
 * files in a data folder, and it answers account, content, patient-gateway and device routes from
 * that state.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Pelvitix.Stubs.Server;

/// <summary>
/// Builds the stand-in server. Arguments: --urls (default http://127.0.0.1:5080) and --data, the
/// folder of the JSON files it loads at start (default: the data folder beside the program).
/// </summary>
public static class StandInServer
{
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:5080");
        var state = new ServerState(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data"));
        builder.Services.AddSingleton(state);
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();
        AccountEndpoints.Map(app, state);
        ProfileEndpoints.Map(app, state);
        MapContent(app, state);
        MapPatientGateway(app, state);
        EducationEndpoints.Map(app, state);
        ActivityEndpoints.Map(app, state);
        DeviceEndpoints.Map(app, state);
        CloudChangeEndpoints.Map(app, state);
        return app;
    }

    /// <summary>
    /// The address the server listens on, once started.
    /// </summary>
    public static string Address(WebApplication app)
    {
        return app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/";
    }

    private static void MapContent(WebApplication app, ServerState state)
    {
        // The addresses of the content are given on the server's own address.
        app.MapGet("/education/{language}", (string language, HttpRequest request) =>
            state.Education.TryGetValue(language, out var content) ? Results.Text(content.ToJsonString().Replace("http://localhost:5080/", $"{request.Scheme}://{request.Host}/"), "application/json") : Results.NotFound());
        app.MapGet("/notifications", () => Results.Text(state.Notifications.ToJsonString(), "application/json"));
        app.MapGet("/allowedlist", () => Results.Text(state.AllowedList.ToJsonString(), "application/json"));
        app.MapGet("/versions/{platform}", (string platform) =>
            state.Versions[platform] is { } requirements ? Results.Text(requirements.ToJsonString(), "application/json") : Results.NotFound());
        app.MapGet("/featureconfiguration/{deviceType}", (string deviceType) => Results.Text(state.FeatureConfiguration.ToJsonString(), "application/json"));
        app.MapPost("/logs", (HttpRequest request, JsonObject body) =>
        {
            if (string.IsNullOrEmpty(request.Headers["Install-ID"]) || body?["logs"] is not JsonArray logs)
            {
                return Results.BadRequest();
            }

            foreach (var log in logs)
            {
                state.AnalyticsLogs.Enqueue(log.DeepClone());
            }

            return Results.Ok();
        });
    }

    private static void MapPatientGateway(WebApplication app, ServerState state)
    {
        app.MapGet("/patients/{patientId}/heartrate", (string patientId, DateTime startDate, DateTime endDate) =>
            WithSharedData(state, patientId, patient =>
            {
                var days = patient.HeartRate.Where(day => day.Date >= startDate && day.Date <= endDate).OrderBy(day => day.Date).ToList();

                return Results.Json(new
                {
                    AverageHeartRateOverRange = new { AverageDayHeartRate = Average(days.Select(day => day.Day)), AverageNightHeartRate = Average(days.Select(day => day.Night)) },
                    HeartRateData = days.Select(day => new { Key = day.Date, Value = new { AverageDayHeartRate = day.Day, AverageNightHeartRate = day.Night } }),
                });
            }));
        app.MapGet("/patients/{patientId}/activity", (string patientId, DateTime startDate, DateTime endDate) =>
            WithSharedData(state, patientId, patient =>
            {
                var days = patient.Activity.Where(day => day.Date >= startDate && day.Date <= endDate).OrderBy(day => day.Date).ToList();
                return Results.Json(new
                {
                    AverageActivityOverRange = days.Count == 0 ? (TimeSpan?)null : TimeSpan.FromMinutes(Math.Round(days.Average(day => day.Minutes))),
                    ActivityData = days.Select(day => new { Key = day.Date, Value = TimeSpan.FromMinutes(day.Minutes) }),
                });
            }));
        app.MapGet("/patients/{patientId}/transmissionslog", (string patientId, DateTime startDate, DateTime endDate) =>
            WithSharedData(state, patientId, patient =>
                Results.Json(new { TransmissionDates = patient.Transmissions.Where(date => date.Date >= startDate && date.Date <= endDate).OrderBy(date => date).ToList() })));
        app.MapGet("/patients/{patientId}/transmissions", (string patientId) =>
            WithPatient(state, patientId, patient =>
            {
                // The next transmission is due one interval after the last one; the warning of a
                // missed transmission lasts until one more interval has passed.
                var last = patient.Transmissions.DefaultIfEmpty(DateTime.UtcNow).Max();
                var upcoming = last.AddDays(patient.TransmissionIntervalDays);
                return Results.Json(new
                {
                    SuccessfulTransmissionDates = patient.Transmissions.OrderByDescending(date => date),
                    TransmissionWarningExpiration = upcoming.AddDays(patient.TransmissionIntervalDays),
                    UpcomingTransmissionDate = upcoming,
                });
            }));
        app.MapGet("/patients/{patientId}/devicecommunicationstatus", (string patientId, HttpRequest request) =>
            WithPatient(state, patientId, patient =>
            {
                // A transmission is missed once more than one interval has passed since the last one.
                var last = patient.Transmissions.DefaultIfEmpty(DateTime.MinValue).Max();
                return Results.Json(new { MissedTransmission = DateTime.UtcNow > last.AddDays(patient.TransmissionIntervalDays), IsUserAccountNameConfirmed = patient.Account?.EmailConfirmed ?? true, SymptomMarking = DeviceEndpoints.SymptomMarking(patient, request) });
            }));
        app.MapGet("/messageboxes/{messageBoxId}/messages", (string messageBoxId, string tenantId, string language, int pageNumber, int pageSize) =>
            WithMessageBox(state, messageBoxId, tenantId, patient =>
            {
                var page = patient.Messages.Where(message => (string)message["Language"] == language)
                    .OrderByDescending(message => (DateTime)message["Date"])
                    .Skip((Math.Max(pageNumber, 1) - 1) * pageSize).Take(pageSize);
                return Results.Text(new JsonArray(page.Select(message => message.DeepClone()).ToArray()).ToJsonString(), "application/json");
            }));
    }

    internal static IResult WithPatient(ServerState state, string patientId, Func<Patient, IResult> answer)
    {
        return state.Patients.TryGetValue(patientId, out var patient) ? answer(patient) : Results.NotFound();
    }

    /// <summary>
    /// The patient's shared health data; no content tells the app that it is no longer shared.
    /// </summary>
    private static IResult WithSharedData(ServerState state, string patientId, Func<Patient, IResult> answer)
    {
        return WithPatient(state, patientId, patient => patient.DataSharingEnded ? Results.NoContent() : answer(patient));
    }

    internal static IResult WithMessageBox(ServerState state, string messageBoxId, string tenantId, Func<Patient, IResult> answer)
    {
        var patient = state.Patients.Values.FirstOrDefault(p => p.MessageBoxId == messageBoxId && p.TenantId == tenantId);
        return patient == null ? Results.NotFound() : answer(patient);
    }

    private static int? Average(IEnumerable<int?> values)
    {
        var known = values.Where(value => value.HasValue).ToList();
        return known.Count == 0 ? null : (int)Math.Round(known.Average(value => value.Value));
    }
}

/// <summary>
/// What the server holds, seeded from the data folder. Days and transmissions in patients.json are
/// given as days before today, so that the data stays current.
/// </summary>
public class ServerState
{
    public ServerState(string dataFolder)
    {
        JsonNode Load(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(dataFolder, name)));
        Education = Load("education.json").AsObject().ToDictionary(entry => entry.Key, entry => entry.Value);
        Notifications = Load("notifications.json");
        AllowedList = Load("allowedlist.json");
        FeatureConfiguration = Load("featureconfiguration.json");
        Versions = Load("version.json");
        foreach (var node in Load("patients.json").AsArray())
        {
            var patient = new Patient(node.AsObject());
            Patients[patient.PatientId] = patient;
        }
    }

    public Dictionary<string, JsonNode> Education { get; }

    public JsonNode Notifications { get; }

    public JsonNode AllowedList { get; }

    public JsonNode FeatureConfiguration { get; set; }

    /// <summary>
    /// The app and OS versions each platform needs.
    /// </summary>
    public JsonNode Versions { get; }

    public ConcurrentDictionary<string, Patient> Patients { get; } = new();

    public ConcurrentQueue<JsonNode> AnalyticsLogs { get; } = new();

    /// <summary>
    /// The mails that the patient gateway sent.
    /// </summary>
    public ConcurrentQueue<Mail> Outbox { get; } = new();

    /// <summary>
    /// The patient gateway is down for maintenance.
    /// </summary>
    public bool Maintenance { get; set; }
}

public record DailyHeartRate(DateTime Date, int? Day, int? Night);

public record DailyActivity(DateTime Date, double Minutes);

public class Patient
{
    public Patient(JsonObject node)
    {
        var today = DateTime.UtcNow.Date;
        DateTime DaysAgo(JsonNode day) => today.AddDays(-(double)day["DaysAgo"]);
        PatientId = (string)node["PatientId"];
        MessageBoxId = (string)node["MessageBoxId"];
        TenantId = (string)node["TenantId"];
        TransmissionIntervalDays = (int?)node["TransmissionIntervalDays"] ?? 7;
        DataSharingEnded = (bool?)node["DataSharingEnded"] ?? false;
        DeviceSerialNumber = (string)node["DeviceSerialNumber"];
        DeviceType = (string)node["DeviceType"];
        DeviceCommunicationId = Guid.TryParse((string)node["DeviceCommunicationId"], out var deviceCommunicationId) ? deviceCommunicationId : Guid.NewGuid();
        Account = node["Account"]?.Deserialize<Account>();
        HeartRate = node["HeartRate"]?.AsArray().Select(day => new DailyHeartRate(DaysAgo(day), (int?)day["Day"], (int?)day["Night"])).ToList() ?? new();
        Activity = node["Activity"]?.AsArray().Select(day => new DailyActivity(DaysAgo(day), (double)day["Minutes"])).ToList() ?? new();
        Transmissions = node["Transmissions"]?.AsArray().Select(day => DaysAgo(day).AddHours((double?)day["Hour"] ?? 9)).ToList() ?? new();
        Messages = node["Messages"]?.AsArray().Select(message =>
        {
            var copy = message.DeepClone().AsObject();
            copy["Date"] = DaysAgo(message);
            copy.Remove("DaysAgo");
            return copy;
        }).ToList() ?? new();
    }

    public string PatientId { get; }

    public string MessageBoxId { get; }

    public string TenantId { get; }

    public int TransmissionIntervalDays { get; }

    public string DeviceSerialNumber { get; }

    public string DeviceType { get; }

    public Guid DeviceCommunicationId { get; }

    /// <summary>
    /// The patient's account; null until the patient signs up with the monitor's serial number.
    /// </summary>
    public Account Account { get; set; }

    public List<DailyHeartRate> HeartRate { get; }

    public List<DailyActivity> Activity { get; }

    public List<DateTime> Transmissions { get; }

    public List<JsonObject> Messages { get; }

    /// <summary>
    /// The patient has left the sharing of their health data: its calls answer with no content.
    /// </summary>
    public bool DataSharingEnded { get; set; }

    /// <summary>
    /// The token of the session whose phone marks the patient's symptoms; null until one is chosen.
    /// </summary>
    public string PrimaryApplicationToken { get; set; }

    /// <summary>
    /// The answers of the symptoms marked on the monitor.
    /// </summary>
    public List<JsonObject> SymptomMarks { get; } = new();
}
