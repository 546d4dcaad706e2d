/*
 * Contract for a component that registers scripts through HttpUtils.
 */
using CYMENEX.Web.Internal;

namespace CYMENEX.AspNetCore.Internal {
    public interface IScriptRegistrator {
        void RegisterScripts(HttpUtils httpUtils);
    }
}
