/*
 * Loads the education list from a local server through EducationHelper. It checks how the list is
 * narrowed by region, device type and installation type and then grouped into categories. It also
 * checks what comes back for a language with a bad entry or with no entry at all. Each helper call
 * takes the list returned by the previous one.
 */
using Pelvitix.PellaRel.Domain.EducationProvider.Education;
using Pelvitix.PellaRel.Domain.EducationProvider.Education.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Tests;

public class EducationTests
{
    /// <summary>
    /// Builds one education entry. Its tags carry the region, device and installation type that the
    /// filters test, and ContentOutput and ContentCategory decide the grouping.
    /// </summary>
    private static string Entry(string title, string output, string category, params string[] tags) => $$"""
        { "Title": "{{title}}", "ThumbnailUrl": "http://cdn/{{title}}.png", "ContentOutput": ["{{output}}"], "ContentCategory": ["{{category}}"],
          "Tags": [{{string.Join(",", tags.Select(t => $"\"{t}\""))}}], "ContentPath": "http://cdn/{{title}}", "Description": "About {{title}}" }
        """;

    private static IEducationHelper HelperFor(ServerFixture server)
    {
        // The education service is registered as a single instance before the helper is built, so
        // the helper has a service to load from.
        ApplicationContainer.RegisterTypeAsSingleInstance(() => new EducationService(), typeof(IEducationService));
        return new EducationHelper();
    }

    [Fact]
    public async Task ContentIsFilteredForRegionDeviceAndInstallTypeThenGroupedIntoCategories()
    {
        // EuropeOnly, ForICDs and ForMMP each fail one filter. Monitor, the software entry, is
        // expected to become the category title. Empty's category has no articles, which leaves
        // one category holding only Transmitting.
        var content = "[" + string.Join(",",
            Entry("Monitor", "software", "monitor", "Americas", "LINQ II", "BYOD"),
            Entry("Transmitting", "webpage", "monitor", "Americas", "LINQ II", "BYOD"),
            Entry("EuropeOnly", "webpage", "monitor", "EMEA", "LINQ II", "BYOD"),
            Entry("ForICDs", "webpage", "monitor", "Americas", "ICDs", "BYOD"),
            Entry("ForMMP", "webpage", "monitor", "Americas", "LINQ II", "MMP"),
            Entry("Empty", "software", "nothing-here", "Americas", "LINQ II", "BYOD")) + "]";
        await using var server = await ServerFixture.StartAsync(("education.json", $$"""{ "en": {{content}} }"""));
        var helper = HelperFor(server);

        var models = await helper.GetEducationResponseList("en");
        // The filter values are lower case and differ in form from the tags ("us" against
        // Americas, "byod" against BYOD), yet the matching entries are expected to remain.
        models = helper.FilterByRegion(models, "us");
        models = helper.FilterByDeviceType(models, DeviceType.Boston_Scientific_LINQII);
        models = helper.FilterByInstallationType(models, new List<string> { "byod" });
        var categories = helper.GetEducationCategories(models);

        var category = Assert.Single(categories);
        Assert.Equal("Monitor", category.Title);
        Assert.Equal(new[] { "Transmitting" }, category.ArticleList.Select(a => a.Title));
        Assert.Equal("http://cdn/Transmitting", category.ArticleList[0].ContentPath);
    }

    [Fact]
    public async Task OneInvalidEntryEmptiesTheDownloadAndAnUnknownRegionOrDeviceGivesNothing()
    {
        var content = "[" + Entry("Monitor", "software", "monitor", "Americas", "LINQ II") + "," + Entry("Video", "video", "monitor", "Americas", "LINQ II") + "]";
        await using var server = await ServerFixture.StartAsync(("education.json", $$"""{ "en": {{content}}, "fr": [ {{Entry("Moniteur", "software", "monitor", "EMEA", "LINQ II")}} ] }"""));
        var helper = HelperFor(server);

        // The video entry alone makes the whole en list come back empty, while a language missing
        // from the file gives null rather than an empty list.
        Assert.Empty(await helper.GetEducationResponseList("en"));
        var french = await helper.GetEducationResponseList("fr");
        Assert.Single(french);
        Assert.Empty(helper.FilterByRegion(french, "XX"));
        Assert.Empty(helper.FilterByDeviceType(french, DeviceType.LinkUp));
        Assert.Null(await helper.GetEducationResponseList("de"));
    }
}
