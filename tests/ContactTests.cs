/*
 * Checks which links the contact form passes on to the bot, by reading the site's captured output.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace CDN.Tests;

[Collection("site")]
public class ContactTests(Site site)
{
    [Fact]
    public async Task OnlyARelativeLinkIsSentToTheBot()
    {
        var browser = new Browser();
        await browser.Get("ContactPage.aspx");
        foreach (var link in new[] { "http://example.invalid/", "//host/x", "" })
            Assert.Contains("Link is not relative. Admin not contacted.", await browser.Submit("Send", ("LinkText", link)));
        // No visit line in the output means none of these three links reached the bot.
        Assert.DoesNotContain("visit http", site.Output);

        var visited = $"visited http://{Site.Endpoint}/Files.aspx 200";
        Assert.DoesNotContain("Link is not relative.", await browser.Submit("Send", ("LinkText", "/Files.aspx")));
        Site.WaitFor(() => site.Output.Contains(visited));
        // The encoded form of the same path is accepted too, and the final count of two shows that
        // the rejected links were never visited.
        await browser.Submit("Send", ("LinkText", "%2FFiles.aspx"));
        Site.WaitFor(() => Regex.Matches(site.Output, visited).Count == 2);
        Assert.Equal(2, Regex.Matches(site.Output, "visit http").Count);
    }
}
