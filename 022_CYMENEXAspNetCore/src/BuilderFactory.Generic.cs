/*
 * Typed BuilderFactory; its HtmlHelper hides the base one, and the cast holds because only
 * IHtmlHelper<TModel> is accepted.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CYMENEX.AspNetCore {
    public class BuilderFactory<TModel> : BuilderFactory {
        public BuilderFactory(IHtmlHelper<TModel> htmlHelper) : base(htmlHelper) { }

        internal new IHtmlHelper<TModel> HtmlHelper { get { return (IHtmlHelper<TModel>)base.HtmlHelper; } }
    }
}
