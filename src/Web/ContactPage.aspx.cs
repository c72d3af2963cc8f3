/*
 * Code-behind for the contact form. The submitted link is URL-decoded and accepted only if it is a
 * site-relative path. It is then prefixed with the host from CDN_ENDPOINT and posted as JSON to
 * /visit on the host from BOT_ENDPOINT. BotData serializes as an object with a single Url
 * property. A link that is not relative only produces a message, and no request is sent.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using WebFormsMvp;
using WebFormsMvp.Web;
using System.Web;

namespace CDN.Web
{
    [PresenterBinding(typeof(ContactPresenter))]
    public class Contact : MvpPage<ContactViewModel>, IContactView
    {
        protected Literal ErrorMessage;
        protected TextBox LinkText;
        /// <summary>
        /// One HttpClient is shared by every request in the process instead of being created per
        /// click.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient();

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void SendContactClick(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // Decoding happens before the check, so the check sees the decoded form, e.g.
                // "%2FFiles.aspx" becomes "/Files.aspx" and passes.
                var link = HttpUtility.UrlDecode(LinkText.Text);
                if (IsRelativePath(link)) {
                    ErrorMessage.Text = "";

                    // Send link to admin.

                    var botEndpoint = Environment.GetEnvironmentVariable("BOT_ENDPOINT");
                    var visitEndpoint = "http://" + botEndpoint + "/visit";
                    var cdnEndpoint = Environment.GetEnvironmentVariable("CDN_ENDPOINT");
                    var botRequest = new BotData<string>("http://" + cdnEndpoint + link);
                    var content = new StringContent(JsonConvert.SerializeObject(botRequest), Encoding.UTF8, "application/json");

                    // Wait() blocks until the POST finishes. A network exception surfaces to
                    // Application_Error, and the response status is not read.
                    _client.PostAsync(visitEndpoint, content).Wait();
                }
                else
                {
                    ErrorMessage.Text = "Link is not relative. Admin not contacted.";
                }
            }
        }

        private static bool IsRelativePath(string url)
        {
            return !string.IsNullOrEmpty(url) &&
               url[0] == '/' &&
               (url.Length == 1 || (url[1] != '/' && url[1] != '\\'));
        }
    }

    public class BotData<T>
    {
        public BotData(T url)
        {
            Url = url;
        }

        public T Url { get; }
    }

    public class ContactPresenter : Presenter<IContactView>
    {
        public ContactPresenter(IContactView view)
            : base(view)
        { }
    }

    public class ContactViewModel
    {

    }

    public interface IContactView : IView<ContactViewModel>
    {
    }
}
