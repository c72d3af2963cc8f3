// Stand-in for the Microsoft.Owin package (not served here): a request's OWIN context and its
// authentication manager, which hands a sign-in to the handler that cookie authentication sets.
using System;
using System.Collections.Generic;
using System.Security.Claims;
using Microsoft.Owin.Security;

namespace Microsoft.Owin
{
    public struct PathString
    {
        public PathString(string value) { Value = value; }

        public string Value { get; }
    }

    public interface IOwinContext
    {
        IDictionary<string, object> Environment { get; }
        IAuthenticationManager Authentication { get; }
    }

    public class OwinContext : IOwinContext, IAuthenticationManager
    {
        public const string SignInKey = "security.SignIn";

        public IDictionary<string, object> Environment { get; } = new Dictionary<string, object>();
        public IAuthenticationManager Authentication => this;

        public void SignIn(AuthenticationProperties properties, params ClaimsIdentity[] identities)
        {
            ((Action<AuthenticationProperties, ClaimsIdentity[]>)Environment[SignInKey])(properties, identities);
        }
    }
}

namespace Microsoft.Owin.Security
{
    public class AuthenticationProperties
    {
        public bool IsPersistent { get; set; }
    }

    public interface IAuthenticationManager
    {
        void SignIn(AuthenticationProperties properties, params ClaimsIdentity[] identities);
    }
}
