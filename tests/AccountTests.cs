/*
 * Drives the registration and login pages through a Browser, checking the message each submit
 * shows and the page it lands on.
 */
using Xunit;

namespace CDN.Tests;

/// <summary>
/// Shares the one running Site with the other classes of the collection, so each test here uses a
/// user name of its own.
/// </summary>
[Collection("site")]
public class AccountTests
{
    [Fact]
    public async Task RegisteringTakesANameOnceWithMatchingLongEnoughPasswords()
    {
        var browser = new Browser();
        await browser.Get("Account/Register.aspx");
        Assert.Contains("Passwords do not match.", await browser.Submit("Register", ("UserName", "ann"), ("Password", "secret1"), ("ConfirmPassword", "secret2")));
        Assert.Contains("Passwords must be at least 6 characters.", await browser.Submit("Register", ("UserName", "ann"), ("Password", "short"), ("ConfirmPassword", "short")));
        // A valid registration redirects, and Location holds the address reached after the
        // redirect.
        await browser.Submit("Register", ("UserName", "ann"), ("Password", "secret1"), ("ConfirmPassword", "secret1"));
        Assert.Equal("/Account/Login.aspx", browser.Location.AbsolutePath);

        // Submit posts the form in the current Html, which now holds the login page, so the
        // register page is loaded again first.
        await browser.Get("Account/Register.aspx");
        Assert.Contains("Username is already taken.", await browser.Submit("Register", ("UserName", "ann"), ("Password", "secret1"), ("ConfirmPassword", "secret1")));
    }

    [Fact]
    public async Task SigningInNeedsTheRightPasswordAndThenKeepsTheUserSignedIn()
    {
        await Browser.SignedIn("ben");
        var browser = new Browser();
        await browser.Get("Account/Login.aspx");
        Assert.DoesNotContain("Username or password incorrect.", browser.Html);
        Assert.Contains("Username or password incorrect.", await browser.Submit("Log in", ("UserName", "ben"), ("Password", "wrong12")));
        // A wrong password and an unknown name give the same message.
        Assert.Contains("Username or password incorrect.", await browser.Submit("Log in", ("UserName", "nobody"), ("Password", "secret1")));

        await browser.Submit("Log in", ("UserName", "ben"), ("Password", "secret1"));
        Assert.Equal("/Files.aspx", browser.Location.AbsolutePath);
        // The browser keeps the sign-in cookie, so the login page now sends it on to the
        // unauthorized page.
        await browser.Get("Account/Login.aspx");
        Assert.Equal("/Errors/Unauthorized.aspx", browser.Location.AbsolutePath);
    }
}
