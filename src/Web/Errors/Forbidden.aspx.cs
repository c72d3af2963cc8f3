/*
 * Code-behind for the forbidden error page, with no server-side logic.
 */
using System;
using System.Web.UI;

namespace CDN.Web.Errors
{
    public class Forbidden : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
