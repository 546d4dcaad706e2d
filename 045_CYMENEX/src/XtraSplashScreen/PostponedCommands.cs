/*
 * Each postponed command captures its arguments when it is constructed and applies them to a
 * SplashFormBase only when run through IPostponedCommandExecutable. The generic command forwards
 * an enum and an argument to ProcessCommand. The caption and description commands act only when
 * the form is a WaitForm and otherwise do nothing.
 */
using CYMENEX.XtraSplashForm;
using CYMENEX.XtraWaitForm;

namespace CYMENEX.XtraSplashScreen {
    public abstract class PostponedCommandBase : IPostponedCommandExecutable {
        protected abstract void ExecuteCore(SplashFormBase form);

        /// <summary>
        /// Explicit implementation means Execute is reachable only through the interface;
        /// subclasses supply behaviour by overriding ExecuteCore.
        /// </summary>
        void IPostponedCommandExecutable.Execute(SplashFormBase form) {
            ExecuteCore(form);
        }
    }
    public class CommonPostponedCommand : PostponedCommandBase {
        private readonly System.Enum cmd;
        private readonly object arg;

        public CommonPostponedCommand(System.Enum cmd, object arg) {
            this.cmd = cmd;
            this.arg = arg;
        }

        /// <summary>
        /// Interpretation of the enum and its argument is left entirely to the form's
        /// ProcessCommand.
        /// </summary>
        protected override void ExecuteCore(SplashFormBase form) {
            form.ProcessCommand(Cmd, Arg);
        }

        public System.Enum Cmd { get { return cmd; } }
        public object Arg { get { return arg; } }
    }
    public class SetCaptionPostponedCommand : PostponedCommandBase {

        private readonly string caption;

        public SetCaptionPostponedCommand(string caption) {
            this.caption = caption;
        }

        protected override void ExecuteCore(SplashFormBase form) {
            // For example, a caption queued for a form that is not a WaitForm is silently dropped.
            var waitForm = form as WaitForm;
            if (waitForm != null)
                waitForm.SetCaption(Caption);
        }

        public string Caption { get { return caption; } }

    }
    public class SetDescriptionPostponedCommand : PostponedCommandBase {
        private readonly string description;

        public SetDescriptionPostponedCommand(string description) {
            this.description = description;
        }

        protected override void ExecuteCore(SplashFormBase form) {
            var waitForm = form as WaitForm;
            if (waitForm != null)
                waitForm.SetDescription(Description);
        }

        public string Description { get { return description; } }
    }
}
