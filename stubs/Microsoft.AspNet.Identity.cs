// Stand-in for the Microsoft.AspNet.Identity.Core package (not served here): users kept in a store,
// passwords hashed with a random salt by PBKDF2. Only what this site calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public interface IUser
    {
        string Id { get; }
        string UserName { get; }
    }

    public interface IUserStore<TUser> : IDisposable where TUser : class, IUser
    {
        Task CreateAsync(TUser user);
        Task UpdateAsync(TUser user);
        Task DeleteAsync(TUser user);
        Task<TUser> FindByIdAsync(string userId);
        Task<TUser> FindByNameAsync(string userName);
    }

    public interface IUserPasswordStore<TUser> : IUserStore<TUser> where TUser : class, IUser
    {
        Task SetPasswordHashAsync(TUser user, string passwordHash);
        Task<string> GetPasswordHashAsync(TUser user);
        Task<bool> HasPasswordAsync(TUser user);
    }

    public class IdentityResult
    {
        public IdentityResult(IEnumerable<string> errors) { Errors = errors; }

        public IEnumerable<string> Errors { get; }
        public bool Succeeded => !Errors.Any();
    }

    public class PasswordHasher
    {
        private const int SaltSize = 16;

        public string HashPassword(string password)
        {
            var salt = new byte[SaltSize];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(salt);
            // Salt then key, without the format byte the real hasher puts first.
            return Convert.ToBase64String(salt.Concat(Derive(password, salt)).ToArray());
        }

        public bool VerifyHashedPassword(string hashedPassword, string providedPassword)
        {
            var stored = Convert.FromBase64String(hashedPassword);
            return Derive(providedPassword, stored.Take(SaltSize).ToArray()).SequenceEqual(stored.Skip(SaltSize));
        }

        private static byte[] Derive(string password, byte[] salt)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, 1000)) return pbkdf2.GetBytes(32);
        }
    }

    public class UserManager<TUser> : IDisposable where TUser : class, IUser
    {
        public UserManager(IUserStore<TUser> store) { Store = store; }

        protected IUserStore<TUser> Store { get; }
        /// <summary>
        /// Null unless the site sets it; the real UserManager constructor starts with a new
        /// PasswordHasher.
        /// </summary>
        public PasswordHasher PasswordHasher { get; set; }

        public Task<TUser> FindByNameAsync(string userName) => Store.FindByNameAsync(userName);

        /// <summary>
        /// No user validator runs here, so a name already in the store is not refused; the real
        /// UserManager rejects a taken name by default.
        /// </summary>
        public async Task<IdentityResult> CreateAsync(TUser user, string password)
        {
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(user.UserName)) errors.Add("Name cannot be null or empty.");
            if (password == null || password.Length < 6) errors.Add("Passwords must be at least 6 characters.");
            if (errors.Count == 0)
            {
                await ((IUserPasswordStore<TUser>)Store).SetPasswordHashAsync(user, PasswordHasher.HashPassword(password));
                await Store.CreateAsync(user);
            }
            return new IdentityResult(errors);
        }

        public async Task<bool> CheckPasswordAsync(TUser user, string password)
        {
            return PasswordHasher.VerifyHashedPassword(await ((IUserPasswordStore<TUser>)Store).GetPasswordHashAsync(user), password);
        }

        public void Dispose() => Store.Dispose();
    }
}
