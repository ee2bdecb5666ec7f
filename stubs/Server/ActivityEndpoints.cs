using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Pelvitix.Stubs.Server;

/// <summary>
/// The patient's most recent activity, as the physical activity screen asks for it: the last full
/// day (and its change from the day before), the last 7 days and the last 29 days, computed from
/// the patient's daily activity.
/// </summary>
public static class ActivityEndpoints
{
    public static void Map(WebApplication app, ServerState state)
    {
        app.MapGet("/patients/{patientId}/activity/mostrecent", (string patientId) =>
            StandInServer.WithPatient(state, patientId, patient =>
            {
                var yesterday = DateTime.UtcNow.Date.AddDays(-1);
                TimeSpan? Of(DateTime day)
                {
                    var entries = patient.Activity.Where(activity => activity.Date == day).ToList();
                    return entries.Count == 0 ? null : TimeSpan.FromMinutes(entries.Sum(activity => activity.Minutes));
                }

                object Period(int days)
                {
                    var daily = Enumerable.Range(0, days).Select(offset => yesterday.AddDays(offset - days + 1)).Select(day => new { Key = day, Value = Of(day) }).ToList();
                    var known = daily.Where(day => day.Value.HasValue).ToList();
                    return new
                    {
                        AverageActivity = known.Count == 0 ? (TimeSpan?)null : TimeSpan.FromMinutes(Math.Round(known.Average(day => day.Value.Value.TotalMinutes))),
                        ActivityData = daily,
                    };
                }

                var lastDay = Of(yesterday);
                var dayBefore = Of(yesterday.AddDays(-1));
                return Results.Json(new
                {
                    MostRecentDayData = new { AverageActivity = lastDay, ActivityDifference = lastDay - dayBefore },
                    MostRecentWeekData = Period(7),
                    MostRecentMonthData = Period(29),
                });
            }));
    }
}
