using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Pelvitix.Stubs.Server;

/// <summary>
/// The pages of the education articles: GET /articles/{name} gives the page (the "Html" field) of
/// the education entry whose content path ends with the name. An entry without a page is content
/// that cannot be had: 404.
/// </summary>
public static class EducationEndpoints
{
    public static void Map(WebApplication app, ServerState state)
    {
        app.MapGet("/articles/{name}", (string name) =>
        {
            var article = state.Education.Values.SelectMany(entries => entries.AsArray())
                .FirstOrDefault(entry => ((string)entry["ContentPath"])?.EndsWith("/articles/" + name, StringComparison.Ordinal) == true && entry["Html"] != null);
            return article == null ? Results.NotFound() : Results.Text((string)article["Html"], "text/html");
        });
    }
}
