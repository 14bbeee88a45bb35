/*
 * Starts the example app in memory through WebApplicationFactory and checks the sidebar by the
 * text of each rendered list item, in page order.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using System.Text.RegularExpressions;
using Xunit;

public class LibrarySearchSideBarTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly HttpClient _client;

    public LibrarySearchSideBarTests(WebApplicationFactory<Program> factory)
    {
        _client = factory.CreateClient();
    }

    private async Task<string[]> Render(string moduleViewModel)
    {
        var html = await _client.GetStringAsync("/?moduleViewModel=" + Uri.EscapeDataString(moduleViewModel));
        // The greedy .* stops at a line break, so this finds one item per line; two items on one
        // line would come back as a single match.
        return Regex.Matches(html, "<li>(.*)</li>").Select(x => x.Groups[1].Value).ToArray();
    }

    [Fact]
    public async Task ListsActiveCategoriesOfTypeInOrderWithTheirCounts()
    {
        // PaginationGroup is itself JSON held as a string, which is why its quotes are escaped.
        var categories = await Render("""{"ModuleConfig":{"Type":"Subject","PaginationGroup":"{\"GroupCounts\":[{\"GroupKey\":\"math\",\"DocCount\":12},{\"GroupKey\":\"MATH\",\"DocCount\":99},{\"GroupKey\":\"CHEM\",\"DocCount\":7}]}"}}""");
        Assert.Equal(new[] { "Mathematics (12)", "Physics (0)", "Chemistry (7)" }, categories);
    }

    [Fact]
    public async Task ListsNothingForAnEmptyType()
    {
        Assert.Empty(await Render("""{"ModuleConfig":{"Type":""}}"""));
    }
}
