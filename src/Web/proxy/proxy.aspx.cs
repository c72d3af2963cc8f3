/*
 * Forwards a GET request to the URL given in the src query parameter and streams the reply back.
 * It does this only for http or https targets whose host and port appear in the PROXY_HOSTS
 * environment variable.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using System.IO;

namespace CDN.proxy
{
    public partial class proxy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            String url = null;
            try{
                // A missing src key throws on ToString, so the catch writes a message, url stays
                // null and the guard below skips the request.
                url = HttpUtility.UrlDecode(Request.QueryString["src"].ToString());   
            }catch(Exception e1){
                Response.Write("No se ha especificado el recurso");
            }
            Uri uri;
            // Authority must exactly equal one comma-separated entry, for example "host:8080", and
            // entries are not trimmed.
            if (!string.IsNullOrWhiteSpace(url)
                && Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && Array.IndexOf((Environment.GetEnvironmentVariable("PROXY_HOSTS") ?? "").Split(','), uri.Authority) >= 0){
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                    request.Method = "GET";
                    using (HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse()){
                        // Only a 200 reply is copied to the output, under the same content type.
                        if (webResponse.StatusCode.ToString().ToLower() == "ok"){
                            String mimeType = webResponse.ContentType;
                            Stream reader = webResponse.GetResponseStream();
                            Response.ContentType = mimeType;
                            reader.CopyTo(Response.OutputStream);
                            Response.End();
                        }
                    }
            }
        }        
    }
}
