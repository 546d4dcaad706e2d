/*
 * Entry points for views: each call builds a new BuilderFactory around the helper, and the typed
 * overload keeps the model type.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CYMENEX.AspNetCore {
    public static class HtmlHelperExtensions {
        public static BuilderFactory CYMENEX(this IHtmlHelper htmlHelper) {
            return new BuilderFactory(htmlHelper);
        }
        public static BuilderFactory<TModel> CYMENEX<TModel>(this IHtmlHelper<TModel> htmlHelper) {
            return new BuilderFactory<TModel>(htmlHelper);
        }
    }
}
