/*
 * Code-behind for the sign-in page. On load, a visitor who is already authenticated is sent to the
 * unauthorized error page. The login button handler checks the posted user name and password
 * through ApplicationSignInManager. On success it redirects to Files.aspx; otherwise it shows a
 * failure message. LoginPresenter, LoginViewModel and ILoginView are empty WebFormsMvp bindings
 * that attach a presenter to the page without adding behaviour.
 */
using System;
using System.Web.UI.WebControls;
using WebFormsMvp;
using WebFormsMvp.Web;

namespace CDN.Web.Account
{
    [PresenterBinding(typeof(LoginPresenter))]
    public class Login : MvpPage<LoginViewModel>, ILoginView
    {
        protected PlaceHolder ErrorMessage;
        protected Literal FailureText;
        protected TextBox UserName;
        protected TextBox Password;
        protected Button LoginButton;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response here, so a signed-in user never sees the form or
            // posts it.
            if (User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/Errors/Unauthorized.aspx");
            }
        }

        protected void LogIn(object sender, EventArgs e)
        {
            if (IsValid)
            {
                var username = UserName.Text;
                var password = Password.Text;

                var signInManager = ApplicationSignInManager.Create(Context);
                // .Result blocks the request until sign-in completes. isPersistent is passed on to
                // the cookie sign-in, while the overridden PasswordSignInAsync ignores
                // shouldLockout.
                var result = signInManager.PasswordSignInAsync(username, password, isPersistent: true, shouldLockout: false).Result;

                // The override returns only Success or Failure, so every other outcome lands in
                // the error branch.
                if (result == Microsoft.AspNet.Identity.Owin.SignInStatus.Success)
                {
                    ErrorMessage.Visible = false;
                    FailureText.Text = "";
                    Response.Redirect("~/Files.aspx");
                }
                else
                {
                    FailureText.Text = "Username or password incorrect.";
                    ErrorMessage.Visible = true;
                }
            }
        }
    }

    public class LoginPresenter : Presenter<ILoginView>
    {
        public LoginPresenter(ILoginView view)
            : base(view)
        { }
    }

    public class LoginViewModel
    {

    }

    public interface ILoginView : IView<LoginViewModel>
    {
    }
}
