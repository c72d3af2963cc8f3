/*
 * Code-behind for account creation. The click handler rejects mismatched passwords and taken user
 * names. It then creates the user through ApplicationUserManager and redirects to the login page.
 * All managers share one static in-memory store, so the new account is visible to sign-in straight
 * away. A single Literal reports every error, and the empty presenter, view model and view
 * interface only bind the page into WebFormsMvp.
 */
using System;
using System.Web.UI.WebControls;
using WebFormsMvp;
using WebFormsMvp.Web;

using Microsoft.AspNet.Identity;


namespace CDN.Web.Account
{
    [PresenterBinding(typeof(RegisterPresenter))]
    public class Register : MvpPage<RegisterViewModel>, IRegisterView
    {
        protected Literal ErrorMessage;
        protected TextBox UserName;
        protected TextBox Password;
        protected TextBox ConfirmPassword;
        protected Button RegisterButton;

        /// <summary>
        /// Each access builds a new manager, so the name check and the creation below use two
        /// manager instances over the same shared store.
        /// </summary>
        private ApplicationUserManager UserManager => ApplicationUserManager.Create();

        protected void CreateUser_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                var username = UserName.Text;
                var password = Password.Text;
                var confirm = ConfirmPassword.Text;

                if (password != confirm)
                {
                    ErrorMessage.Text = "Passwords do not match.";
                    return;
                }

                // The store's CreateAsync throws on a duplicate name. Checking first turns the
                // usual case into a message. If two requests race past this check, only one TryAdd
                // can succeed.
                if (UserManager.FindByNameAsync(username).Result != null)
                {
                    ErrorMessage.Text = "Username is already taken.";
                    return;
                }

                // The constructor uses the name as both Id and UserName.
                var user = new ApplicationUser(username);
                var result = UserManager.CreateAsync(user, password).Result;

                if (result.Succeeded)
                {
                    ErrorMessage.Text = "";
                    Response.Redirect("~/Account/Login.aspx");
                }
                else
                {
                    // Joins the Identity error strings, e.g. two errors "A" and "B" become "A, B".
                    ErrorMessage.Text = string.Join(", ", result.Errors);
                }
            }
        }
    }

    public class RegisterPresenter : Presenter<IRegisterView>
    {
        public RegisterPresenter(IRegisterView view)
            : base(view)
        { }
    }

    public class RegisterViewModel
    {

    }

    public interface IRegisterView : IView<RegisterViewModel>
    {
    }
}
