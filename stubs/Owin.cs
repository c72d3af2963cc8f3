// Stand-in for the Owin package (not served here): the app builder that Startup.Configuration is given.
using System;
using Microsoft.Owin;

namespace Owin
{
    public interface IAppBuilder
    {
        // Adds a stage that runs when a request begins; the action it returns runs when that request ends.
        IAppBuilder Use(Func<IOwinContext, Action> stage);
    }
}
