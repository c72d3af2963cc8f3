/*
 * Code-behind for a page whose Page_Load is empty, so only its markup renders output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CDN.informes.polCorte
{
    public partial class InformeValvulas : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
