// Stand-in for the Microsoft.Owin.Security.Cookies package (not served here): a sign-in writes the
// identity, protected by the machine key, into a cookie; each request signs in from that cookie;
// a 401 response is sent to LoginPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Claims;
using System.Web;
using System.Web.Security;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Cookies;

namespace Microsoft.Owin.Security.Cookies
{
    public class CookieAuthenticationOptions
    {
        public string AuthenticationType { get; set; }
        public PathString LoginPath { get; set; }
    }
}

namespace Owin
{
    public static class CookieAuthenticationExtensions
    {
        public static IAppBuilder UseCookieAuthentication(this IAppBuilder app, CookieAuthenticationOptions options)
        {
            var cookieName = ".AspNet." + options.AuthenticationType;
            return app.Use(context =>
            {
                var http = HttpContext.Current;
                var cookie = http.Request.Cookies[cookieName];
                if (cookie != null)
                {
                    try
                    {
                        var claims = new List<Claim>();
                        // The cookie holds only claim pairs and no expiry time, so unlike the real
                        // middleware's ticket nothing expires it on the server.
                        using (var reader = new BinaryReader(new MemoryStream(MachineKey.Unprotect(Convert.FromBase64String(cookie.Value), cookieName))))
                            while (reader.BaseStream.Position < reader.BaseStream.Length) claims.Add(new Claim(reader.ReadString(), reader.ReadString()));
                        http.User = new ClaimsPrincipal(new ClaimsIdentity(claims, options.AuthenticationType));
                    }
                    catch (Exception)
                    {
                        // A cookie that does not unprotect signs nobody in.
                    }
                }
                // The first identity is written whatever its type; the real middleware signs in
                // only an identity of its own AuthenticationType.
                context.Environment[OwinContext.SignInKey] = (Action<AuthenticationProperties, ClaimsIdentity[]>)((properties, identities) =>
                {
                    var data = new MemoryStream();
                    using (var writer = new BinaryWriter(data))
                        foreach (var claim in identities[0].Claims)
                        {
                            writer.Write(claim.Type);
                            writer.Write(claim.Value);
                        }
                    var signIn = new HttpCookie(cookieName, Convert.ToBase64String(MachineKey.Protect(data.ToArray(), cookieName))) { HttpOnly = true };
                    if (properties.IsPersistent) signIn.Expires = DateTime.UtcNow.AddDays(14);
                    http.Response.Cookies.Set(signIn);
                });
                return () =>
                {
                    if (http.Response.StatusCode == 401)
                        http.Response.Redirect(options.LoginPath.Value + "?ReturnUrl=" + HttpUtility.UrlEncode(http.Request.RawUrl), false);
                };
            });
        }
    }
}
