/*
 * Runs start.sh under bash with fixed loopback endpoints, collects all it prints, and returns only
 * once the home page serves a form; xUnit shares this one instance across the site collection and
 * disposes it at the end, killing the process tree. Browser plays one user, keeping its cookies
 * and the last page it loaded, whose form Submit posts back.
 */
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace CDN.Tests;

// Starts the site as the README does, on loopback, and stops all that it started at the end.
public sealed class Site : IDisposable
{
    public const string Endpoint = "127.0.0.1:5080";
    private readonly StringBuilder _output = new();
    private readonly Process _process;

    public Site()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root);
        var start = new ProcessStartInfo("bash", Path.Combine(root, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["CDN_ENDPOINT"] = Endpoint;
        start.Environment["BOT_ENDPOINT"] = "127.0.0.1:5081";
        start.Environment["PROXY_HOSTS"] = "127.0.0.1:5082";
        _process = Process.Start(start);
        _process.OutputDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
        _process.ErrorDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        // Until the site listens, Get fails, and the exception from Result is swallowed by
        // WaitFor.
        WaitFor(() => new Browser().Get("Default.aspx").Result.Contains("<form"));
    }

    public string Output { get { lock (_output) return _output.ToString(); } }

    public static void WaitFor(Func<bool> done)
    {
        // Tries up to 121 times, 500 ms apart, about a minute in all; exceptions are swallowed for
        // tries 0 to 119, and on try 120 an exception escapes while a false result throws
        // TimeoutException.
        for (var tries = 0; ; tries++)
        {
            try { if (done()) return; } catch (Exception) when (tries < 120) { }
            if (tries == 120) throw new TimeoutException();
            Thread.Sleep(500);
        }
    }

    public void Dispose() => _process.Kill(entireProcessTree: true);
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site>;

// A person's browser: keeps cookies, follows redirects and posts a page's form with all its inputs.
public class Browser
{
    /// <summary>
    /// The cookie container keeps sign-in cookies between requests, and the handler's default
    /// redirect following makes a post land on the page it is sent to.
    /// </summary>
    private readonly HttpClient _http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri($"http://{Site.Endpoint}/") };

    public Uri Location { get; private set; }
    public string Html { get; set; }

    public static async Task<Browser> SignedIn(string name)
    {
        var browser = new Browser();
        await browser.Get("Account/Register.aspx");
        await browser.Submit("Register", ("UserName", name), ("Password", "secret1"), ("ConfirmPassword", "secret1"));
        await browser.Submit("Log in", ("UserName", name), ("Password", "secret1"));
        return browser;
    }

    public async Task<string> Get(string path) => await Load(await _http.GetAsync(path));

    public Task<string> Submit(string button, params (string Id, string Value)[] fields) => Submit(button, null, fields);

    // Types the values into the inputs with those IDs, picks the file if any, and clicks the button with that text.
    public async Task<string> Submit(string button, (string Name, byte[] Bytes)? file, params (string Id, string Value)[] fields)
    {
        var form = new MultipartFormDataContent();
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
        {
            string Attribute(string name) => WebUtility.HtmlDecode(Regex.Match(input.Value, name + "=\"([^\"]*)\"").Groups[1].Value);
            var (name, type, value) = (Attribute("name"), Attribute("type"), Attribute("value"));
            if (type == "file" && file is { } upload) form.Add(new ByteArrayContent(upload.Bytes), name, upload.Name);
            // Reads as file or (submit other than the clicked button): the clicked button is
            // posted with its value, while file inputs and the other buttons are not.
            if (type == "file" || type == "submit" && value != button) continue;
            // A field matches the input whose name ends in $ plus its Id, as a$b$UserName does for
            // UserName; with no match FirstOrDefault gives a tuple whose Value is null, and the
            // input keeps its own value, such as a hidden __VIEWSTATE.
            form.Add(new StringContent(fields.FirstOrDefault(field => name.EndsWith("$" + field.Id)).Value ?? value), name);
        }
        var action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
        return await Load(await _http.PostAsync(new Uri(Location, action), form));
    }

    private async Task<string> Load(HttpResponseMessage response)
    {
        Location = response.RequestMessage.RequestUri;
        return Html = await response.Content.ReadAsStringAsync();
    }
}
