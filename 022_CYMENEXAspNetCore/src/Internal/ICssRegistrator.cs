/*
 * Contract for a component that registers its CSS through HttpUtils.
 */
using CYMENEX.Web.Internal;

namespace CYMENEX.AspNetCore.Internal {
    public interface ICssRegistrator {
        void RegisterCss(HttpUtils httpUtils);
    }
}
