// Stand-in for the Microsoft.Owin.Host.SystemWeb package (not served here): a module that registers
// itself, runs the site's Startup.Configuration once and the stages it adds on each request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Compilation;
using Microsoft.Owin;
using Owin;

[assembly: PreApplicationStartMethod(typeof(Microsoft.Owin.Host.SystemWeb.OwinHttpModule), "Register")]

namespace Microsoft.Owin.Host.SystemWeb
{
    public class OwinHttpModule : IHttpModule, IAppBuilder
    {
        private static readonly List<Func<IOwinContext, Action>> Stages = new List<Func<IOwinContext, Action>>();
        private static bool _configured;

        public static void Register() => HttpApplication.RegisterModule(typeof(OwinHttpModule));

        public IAppBuilder Use(Func<IOwinContext, Action> stage)
        {
            Stages.Add(stage);
            return this;
        }

        public void Init(HttpApplication application)
        {
            lock (Stages)
            {
                if (!_configured)
                {
                    _configured = true;
                    foreach (Assembly assembly in BuildManager.GetReferencedAssemblies())
                    {
                        // As the real host does by default: class Startup in the namespace named after its assembly.
                        var startup = assembly.GetType(assembly.GetName().Name + ".Startup");
                        startup?.GetMethod("Configuration").Invoke(Activator.CreateInstance(startup), new object[] { this });
                    }
                }
            }
            application.AuthenticateRequest += (sender, e) =>
            {
                var context = application.Context.GetOwinContext();
                application.Context.Items[typeof(OwinHttpModule)] = Stages.Select(stage => stage(context)).ToList();
            };
            application.EndRequest += (sender, e) =>
                (application.Context.Items[typeof(OwinHttpModule)] as List<Action>)?.ForEach(end => end());
        }

        public void Dispose()
        {
        }
    }
}

namespace System.Web
{
    public static class HttpContextExtensions
    {
        public static IOwinContext GetOwinContext(this HttpContext context)
        {
            var owin = context.Items[typeof(IOwinContext)] as IOwinContext;
            // A missing context is created here; the real GetOwinContext throws
            // InvalidOperationException when the request has no OWIN environment.
            if (owin == null) context.Items[typeof(IOwinContext)] = owin = new OwinContext();
            return owin;
        }
    }
}
