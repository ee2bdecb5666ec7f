using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Pelvitix.Stubs.Server;

/// <summary>
/// What changes in the cloud while the app runs, for its background jobs to find: a new feature
/// configuration, and a new message in a patient's mLife inbox.
/// </summary>
public static class CloudChangeEndpoints
{
    public static void Map(WebApplication app, ServerState state)
    {
        app.MapPut("/featureconfiguration", (JsonObject configuration) =>
        {
            state.FeatureConfiguration = configuration;
            return Results.Ok();
        });

        // The message is kept as sent, with an id and the date of now unless it has them.
        app.MapPost("/messageboxes/{messageBoxId}/messages", (string messageBoxId, string tenantId, JsonObject message) =>
            StandInServer.WithMessageBox(state, messageBoxId, tenantId, patient =>
            {
                message["Id"] ??= Guid.NewGuid().ToString();
                message["Date"] ??= DateTime.UtcNow;
                patient.Messages.Add(message);
                return Results.Text(message.ToJsonString(), "application/json", statusCode: StatusCodes.Status201Created);
            }));
    }
}
