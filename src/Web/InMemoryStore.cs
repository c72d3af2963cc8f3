/*
 * ASP.NET Identity storage kept in process memory. InMemoryUserStore holds users in a static
 * concurrent dictionary keyed by user name. ApplicationUserManager wraps one shared store with a
 * PasswordHasher. ApplicationSignInManager overrides password sign-in to look up the user, verify
 * the password and issue the sign-in. Id always equals UserName, so lookups by id and by name use
 * the same key. Every manager instance sees the same users, and all of them are lost when the
 * process ends.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNet.Identity;

namespace CDN.Web
{
    public class ApplicationUser : IUser
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public string PasswordHash { get; set; }

        /// <summary>
        /// The name doubles as the Id so that FindByIdAsync and FindByNameAsync share one
        /// dictionary key.
        /// </summary>
        public ApplicationUser(string username)
        {
            Id = username;
            UserName = username;
        }
    }

    public class InMemoryUserStore : IUserStore<ApplicationUser>, IUserPasswordStore<ApplicationUser>
    {
        /// <summary>
        /// The default string comparer is ordinal and case-sensitive, so "Bob" and "bob" are
        /// different users.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ApplicationUser> _users = new ConcurrentDictionary<string, ApplicationUser>();

        public Task CreateAsync(ApplicationUser user)
        {
            // TryAdd is atomic: when two creations race on one name, exactly one is stored and the
            // other throws.
            if (!_users.TryAdd(user.UserName, user))
            {
                throw new System.InvalidOperationException("A user with this name already exists.");
            }
            return Task.CompletedTask;
        }

        public Task<ApplicationUser> FindByNameAsync(string userName)
        {
            _users.TryGetValue(userName, out var user);
            return Task.FromResult(user);
        }

        public Task SetPasswordHashAsync(ApplicationUser user, string passwordHash)
        {
            // The dictionary stores this same object, so a hash set on a stored user needs no
            // separate save step.
            user.PasswordHash = passwordHash;
            return Task.CompletedTask;
        }

        public Task<string> GetPasswordHashAsync(ApplicationUser user)
        {
            return Task.FromResult(user.PasswordHash);
        }

        public Task<bool> HasPasswordAsync(ApplicationUser user)
        {
            // A null hash means the user has no password.
            return Task.FromResult(user.PasswordHash != null);
        }

        /// <summary>
        /// Leaves the dictionary unchanged, so the user is still found afterwards.
        /// </summary>
        public Task DeleteAsync(ApplicationUser user)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// There is nothing to persist, because changes to the stored instance are already visible.
        /// </summary>
        public Task UpdateAsync(ApplicationUser user)
        {
          return Task.CompletedTask;
        }

        public Task<ApplicationUser> FindByIdAsync(string userId)
        {
            // Looks the id up in the name-keyed dictionary, which works only because Id equals
            // UserName.
            _users.TryGetValue(userId, out var user);
            return Task.FromResult(user);
        }

        public void Dispose()
        {
        }
    }

    public class ApplicationUserManager : UserManager<ApplicationUser>
    {
        /// <summary>
        /// The static store is declared below but is initialized before any instance constructor
        /// runs, so base never receives null.
        /// </summary>
        public ApplicationUserManager() : base(_globalUserStore)
        {
          this.PasswordHasher = new PasswordHasher();
        }

        public static ApplicationUserManager Create()
        {
            return new ApplicationUserManager();
        }

        private static readonly InMemoryUserStore _globalUserStore = new InMemoryUserStore();
    }

    public class ApplicationSignInManager : Microsoft.AspNet.Identity.Owin.SignInManager<ApplicationUser, string>
    {
        public ApplicationSignInManager(ApplicationUserManager userManager, Microsoft.Owin.Security.IAuthenticationManager authenticationManager)
            : base(userManager, authenticationManager)
        {
        }

        /// <summary>
        /// Returns Failure for both an unknown name and a wrong password, and never applies
        /// lockout. On success it signs in with rememberBrowser false.
        /// </summary>
        public override async Task<Microsoft.AspNet.Identity.Owin.SignInStatus> PasswordSignInAsync(string userName, string password, bool isPersistent, bool shouldLockout)
        {
            var user = await UserManager.FindByNameAsync(userName);

            if (user == null || !await UserManager.CheckPasswordAsync(user, password))
            {
                return Microsoft.AspNet.Identity.Owin.SignInStatus.Failure;
            }

            await SignInAsync(user, isPersistent, false);
            return Microsoft.AspNet.Identity.Owin.SignInStatus.Success;
        }

        public static ApplicationSignInManager Create()
        {
            // Depends on HttpContext.Current, so it works only on a thread that is serving a
            // request.
            return new ApplicationSignInManager(ApplicationUserManager.Create(), HttpContext.Current.GetOwinContext().Authentication);
        }

        public static ApplicationSignInManager Create(System.Web.HttpContext context)
        {
            return new ApplicationSignInManager(ApplicationUserManager.Create(), context.GetOwinContext().Authentication);
        }
    }

}
