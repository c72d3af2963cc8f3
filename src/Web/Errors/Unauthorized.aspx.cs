/*
 * Code-behind for the unauthorized error page, with no server-side logic.
 */
using System;
using System.Web.UI;

namespace CDN.Web.Errors
{
    public class Unauthorized : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
