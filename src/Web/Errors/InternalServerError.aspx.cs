/*
 * Takes the last unhandled exception, keeps its text in Message for the markup, and clears it so
 * the error is treated as handled.
 */
using System;
using System.Web.UI;

namespace CDN.Web.Errors
{
    public class InternalServerError : Page
    {
        public string Message = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            var error = Server.GetLastError();
            Message = error is null ? "Something went wrong on the server side." : error.ToString();
            Server.ClearError();
        }
    }
}
