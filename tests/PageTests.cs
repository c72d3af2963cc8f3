/*
 * Checks pages of the running site: the home page, forged postbacks, the proxy page and the report
 * pages.
 */
using System.Net;
using Xunit;

namespace CDN.Tests;

[Collection("site")]
public class PageTests(Site site)
{
    [Fact]
    public async Task TheHomePageIsServedThroughTheMaster()
    {
        var html = await new Browser().Get("Default.aspx");
        Assert.Contains("<h1>CDN</h1>", html);
        Assert.Contains("name=\"__VIEWSTATE\"", html);
        // Output is all that the started site has written to stdout or stderr so far.
        Assert.Contains("Application configured.", site.Output);
    }

    [Fact]
    public async Task AForgedPostbackShowsTheErrorPageWithTheReason()
    {
        foreach (var page in new[] { "Default.aspx", "Account/Register.aspx" })
        {
            var attacker = new Browser();
            await attacker.Get(page);
            var victim = new Browser();
            await victim.Get(page);
            // The second browser posts the first one's form fields, view state included, with its
            // own cookies, which the site must refuse.
            victim.Html = attacker.Html;
            // With a null button every submit input is skipped, since its value never equals null,
            // so the form posts with no button.
            var shown = await victim.Submit(null);
            Assert.Contains("<h1>Internal server error</h1>", shown);
            Assert.Contains("Validation of Anti-XSRF token failed.", shown);
        }
    }

    [Fact]
    public async Task TheProxyFetchesOnlyAnHttpAddress()
    {
        // Listens on the one host the Site fixture puts in PROXY_HOSTS and answers a single
        // request with these bytes as image/png.
        using var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:5082/");
        server.Start();
        byte[] image = [137, 80, 78, 71, 13, 10, 26, 10, 0, 255];
        _ = Task.Run(async () =>
        {
            var context = await server.GetContextAsync();
            context.Response.ContentType = "image/png";
            await context.Response.OutputStream.WriteAsync(image);
            context.Response.Close();
        });
        var response = await new HttpClient().GetAsync($"http://{Site.Endpoint}/proxy/proxy.aspx?src={WebUtility.UrlEncode("http://127.0.0.1:5082/x")}");
        Assert.Equal(image, await response.Content.ReadAsByteArrayAsync());
        Assert.Equal("image/png", response.Content.Headers.ContentType.MediaType);
        // The site's own address is not in PROXY_HOSTS, and its home page must not come back
        // through the proxy.
        Assert.DoesNotContain("<h1>CDN</h1>", await new Browser().Get("proxy/proxy.aspx?src=" + WebUtility.UrlEncode($"http://{Site.Endpoint}/Default.aspx")));

        Assert.StartsWith("No se ha especificado el recurso", await new Browser().Get("proxy/proxy.aspx"));
        var secret = Path.GetTempFileName();
        File.WriteAllText(secret, "not for the proxy");
        // A file: address must not make the proxy read a local file.
        Assert.DoesNotContain("not for the proxy", await new Browser().Get("proxy/proxy.aspx?src=" + WebUtility.UrlEncode("file://" + secret)));
    }

    [Fact]
    public async Task TheReportPagesOpen()
    {
        // Each report page, opened by a browser that is not signed in, must render with its title.
        var browser = new Browser();
        Assert.Contains("<title>Informe de válvulas</title>", await browser.Get("informes/polCorte/InformeValvulas.aspx"));
        Assert.Contains("<title>Imprimir orden de trabajo</title>", await browser.Get("js/MVC/Vistas/Plantillas/Gea/OrdenesDeTrabajo/ImprimirOT.aspx"));
        Assert.Contains("<title>Informe de perfil</title>", await browser.Get("js/gis/gis/dijit/Profile/templates/InformePerfil.aspx"));
        Assert.Contains("<title>Informe de aviso</title>", await browser.Get("js/gis/gis/dijit/addDeteccion/templates/InformeAviso.aspx"));
        Assert.Contains("<title>Informe de detección</title>", await browser.Get("js/gis/gis/dijit/addDeteccion/templates/InformeDeteccion.aspx"));
    }
}
