/*
 * OWIN startup. It registers per-request factories for the user manager and the sign-in manager.
 * It also enables cookie authentication under the "ApplicationCookie" type and redirects 401
 * responses to /Account/Login.aspx.
 */
using Microsoft.AspNet.Identity;
using Owin;

using Microsoft.Owin;
using Microsoft.Owin.Security.Cookies;

using System;

namespace CDN.Web
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            Console.WriteLine("Application configured.");

            app.CreatePerOwinContext(ApplicationUserManager.Create);
            app.CreatePerOwinContext(ApplicationSignInManager.Create);

            app.UseCookieAuthentication(new CookieAuthenticationOptions
            {
                AuthenticationType = "ApplicationCookie",
                LoginPath = new PathString("/Account/Login.aspx")
            });
        }
    }
}
