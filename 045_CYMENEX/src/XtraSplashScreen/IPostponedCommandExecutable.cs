/*
 * A command deferred until a splash form exists, then run against that form.
 */
using CYMENEX.XtraSplashForm;

namespace CYMENEX.XtraSplashScreen {
    public interface IPostponedCommandExecutable {
        void Execute(SplashFormBase form);
    }
}
