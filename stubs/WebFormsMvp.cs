// Stand-in for the WebFormsMvp package (not served here): a page creates the presenter that its
// [PresenterBinding] names, with itself as the view. Only what this site calls.
using System;
using System.Web.UI;

namespace WebFormsMvp
{
    public class PresenterBindingAttribute : Attribute
    {
        public PresenterBindingAttribute(Type presenterType) { PresenterType = presenterType; }

        public Type PresenterType { get; }
    }

    public interface IView<TModel> { }

    public abstract class Presenter<TView>
    {
        protected Presenter(TView view) { View = view; }

        protected TView View { get; }
    }
}

namespace WebFormsMvp.Web
{
    public class MvpPage<TModel> : Page, IView<TModel>
    {
        protected override void OnInit(EventArgs e)
        {
            var binding = (PresenterBindingAttribute)Attribute.GetCustomAttribute(GetType(), typeof(PresenterBindingAttribute), true);
            if (binding != null) Activator.CreateInstance(binding.PresenterType, this);
            base.OnInit(e);
        }
    }
}
