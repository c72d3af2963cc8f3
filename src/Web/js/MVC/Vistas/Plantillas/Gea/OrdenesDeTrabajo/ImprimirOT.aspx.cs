/*
 * Code-behind for a page with an empty Page_Load, so the page's markup alone produces its output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CDN.js.MVC.Vistas.Plantillas.Gea.OrdenesDeTrabajo {
    public partial class ImprimirOT : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
