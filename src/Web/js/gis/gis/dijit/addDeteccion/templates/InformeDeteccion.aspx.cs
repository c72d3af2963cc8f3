/*
 * Code-behind for a page whose Page_Load does nothing, so the markup alone produces its output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CDN.js.gis.gis.dijit.addDeteccion.templates
{
    public partial class InformeDeteccion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
