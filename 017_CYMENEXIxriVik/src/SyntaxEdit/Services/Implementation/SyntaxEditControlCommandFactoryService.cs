/*
 * Builds rich-edit commands for a syntax-edit control, using the base factory first and falling
 * back to an optional default service only when the base yields no command.
 */
using CYMENEX.Services;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Services.Implementation;

namespace CYMENEX.IxriVik.SyntaxEdit.Services.Implementation {
    public class SyntaxEditControlCommandFactoryService : RichEditCommandFactoryService {
        readonly IRichEditControl control;
        /// <summary>
        /// May be null, since only control is null-checked; then ids the base cannot build still
        /// come back as null.
        /// </summary>
        readonly IRichEditCommandFactoryService defaultService;
        public SyntaxEditControlCommandFactoryService(IRichEditControl control, IRichEditCommandFactoryService defaultService) : base(control) {
            Guard.ArgumentNotNull(control, "control");
            this.control = control;
            this.defaultService = defaultService;
        }
        protected internal override RichEditCommand CreateCommandCore(RichEditCommandId commandId) {
            RichEditCommand command = base.CreateCommandCore(commandId);
            // A command from the base factory always wins, so the fallback never overrides an id
            // the base knows.
            if (command == null && defaultService != null)
                return defaultService.CreateCommand(commandId);
            return command;
        }
        /// <summary>
        /// Read through the holder's static Instance rather than from this control.
        /// </summary>
        protected internal override IRichEditCommandRepository CommandRepository { get { return CommandRepositoryHolderBase<SyntaxEditControlCommandRepositoryHolder, IRichEditControl>.Instance.CommandRepository; } }
    }
}
