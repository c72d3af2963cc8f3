/*
 * Code-behind for the home page, which has no server-side logic; its empty presenter, view model
 * and view interface only bind it into WebFormsMvp.
 */
using System;
using WebFormsMvp;
using WebFormsMvp.Web;

namespace CDN.Web
{
    [PresenterBinding(typeof(DefaultPresenter))]
    public class _Default : MvpPage<DefaultViewModel>, IDefaultView
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }

    public class DefaultPresenter : Presenter<IDefaultView>
    {
        public DefaultPresenter(IDefaultView view)
            : base(view)
        { }
    }

    public class DefaultViewModel
    {

    }

    public interface IDefaultView : IView<DefaultViewModel>
    {
    }
}
