/*
 * Contract for registering custom functions and later unregistering them.
 */
namespace CYMENEX.DataAccess.UI.Design {
    public interface ICustomFunctionsRegistrator {
        void RegisterFunctions();
        void UnregisterFunctions();
    }
}
