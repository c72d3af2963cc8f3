/*
 * Application-wide handlers. Application_Error transfers any unhandled exception to the internal
 * error page, which reads and clears the exception. If the transfer itself throws, a fixed HTML
 * message is written instead.
 */
using System;

namespace CDN.Web
{
    public class Global : System.Web.HttpApplication
    {
        void Application_Start(object sender, EventArgs e)
        {
        }

        void Application_Error(object sender, EventArgs e)
        {
            try
            {
                Server.Transfer("~/Errors/InternalServerError.aspx", false);
            }
            catch
            {
                // Drops any partial output so that only the fallback message is sent.
                Response.ClearContent();
                Response.Write("<h2>An error occured while rendering the error page.</h2><p>All hope is lost now, you are on your own. Good luck.</p>");
            }
        }
    }
}
