namespace CDN.proxy
{
    public partial class proxy
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
