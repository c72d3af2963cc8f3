/*
 * Uploads files as different users and reads back the download links that Files.aspx lists.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace CDN.Tests;

[Collection("site")]
public class FilesTests
{
    [Fact]
    public async Task UploadsAreListedForTheirOwnerOnly()
    {
        var anonymous = new Browser();
        await anonymous.Get("Files.aspx");
        Assert.Contains("Only signed in users can upload files.", await anonymous.Submit("Upload", ("a.txt", "a"u8.ToArray())));

        var owner = await Browser.SignedIn("cat");
        // With no file tuple, Submit adds no file content to the form.
        Assert.Contains("No file attached.", await owner.Submit("Upload"));
        Assert.Contains("File upload successful.", await owner.Submit("Upload", ("first.txt", "one"u8.ToArray())));
        await owner.Submit("Upload", ("second.bin", new byte[] { 0, 1, 255 }));
        // Group 1 is the base64 file data and group 2 the download name.
        var links = Regex.Matches(await owner.Get("Files.aspx"), "<a href=\"data:application/octet-stream;base64,([^\"]*)\" download=\"([^\"]*)\"");
        Assert.Equal(["first.txt", "second.bin"], links.Select(link => link.Groups[2].Value));
        // The second file's bytes come back as uploaded, including 0 and 255.
        Assert.Equal([0, 1, 255], Convert.FromBase64String(links[1].Groups[1].Value));

        var other = await Browser.SignedIn("dan");
        // dan is signed in on a browser of his own, so cat's file must not be listed for him.
        Assert.DoesNotContain("first.txt", await other.Get("Files.aspx"));
    }
}
