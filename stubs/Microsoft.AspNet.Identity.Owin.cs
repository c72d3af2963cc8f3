// Stand-in for the Microsoft.AspNet.Identity.Owin package (not served here): signs a user in through
// the OWIN authentication manager, and keeps one object a request in its OWIN context.
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.Owin.Security;
using Owin;

namespace Microsoft.AspNet.Identity.Owin
{
    public enum SignInStatus { Success, Failure }

    public abstract class SignInManager<TUser, TKey> : IDisposable where TUser : class, IUser
    {
        protected SignInManager(UserManager<TUser> userManager, IAuthenticationManager authenticationManager)
        {
            UserManager = userManager;
            AuthenticationManager = authenticationManager;
        }

        public UserManager<TUser> UserManager { get; }
        public IAuthenticationManager AuthenticationManager { get; }

        public abstract Task<SignInStatus> PasswordSignInAsync(string userName, string password, bool isPersistent, bool shouldLockout);

        /// <summary>
        /// rememberBrowser is ignored in this stub; the real SignInAsync adds a two-factor
        /// remember-browser identity when it is true and builds the main identity through the
        /// UserManager.
        /// </summary>
        public Task SignInAsync(TUser user, bool isPersistent, bool rememberBrowser)
        {
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user.Id), new Claim(ClaimTypes.Name, user.UserName) }, "ApplicationCookie");
            AuthenticationManager.SignIn(new AuthenticationProperties { IsPersistent = isPersistent }, identity);
            return Task.CompletedTask;
        }

        public void Dispose() => UserManager.Dispose();
    }
}

namespace Owin
{
    public static class AppBuilderExtensions
    {
        public static IAppBuilder CreatePerOwinContext<T>(this IAppBuilder app, Func<T> createCallback) where T : class, IDisposable
        {
            return app.Use(context =>
            {
                var value = createCallback();
                context.Environment[typeof(T).FullName] = value;
                return value.Dispose;
            });
        }
    }
}
