/*
 * Find-next commands that select the match. A shared base fixes the search action to Find and
 * fills the command collection with one core find command. The forward and backward subclasses
 * supply the direction, captions, command id and matching core command.
 */
using System;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
    #region FindNextAndSelectCommand
    public abstract class FindNextAndSelectCommandBase : SearchCommandBase {
        protected FindNextAndSelectCommandBase(IRichEditControl control)
            : base(control) {
        }
        protected override SearchAction Action { get { return SearchAction.Find; } }
        /// <summary>
        /// Adds exactly one entry, so the inner work is only the core command that the subclass
        /// builds for its direction.
        /// </summary>
        protected internal override void PopulateCommands(Utils.Commands.CommandCollection commands) {
            commands.Add(CreateFindCommand());
        }
        protected internal abstract Internal.FindAndSelectCoreCommandBase CreateFindCommand();
    }
    #endregion
    #region FindAndSelectForwardCommand
    public class FindAndSelectForwardCommand : FindNextAndSelectCommandBase {
        public FindAndSelectForwardCommand(IRichEditControl control)
            : base(control) {
        }
        /// <summary>
        /// Only the forward variant reports a modal dialog; the backward one keeps the inherited
        /// value.
        /// </summary>
        public override bool ShowsModalDialog { get { return true; } }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_FindAndSelectForward; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FindAndSelectForwardDescription; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.FindForward; } }
        protected override Direction Direction { get { return Direction.Forward; } }
        /// <summary>
        /// Returns a new forward core command on each call, bound to the same control, which
        /// matches the Forward value of Direction.
        /// </summary>
        protected internal override Internal.FindAndSelectCoreCommandBase CreateFindCommand() {
            return new Internal.FindAndSelectForwardCoreCommand(Control);
        }
    }
    #endregion
    #region FindAndSelectBackwardCommand
    public class FindAndSelectBackwardCommand : FindNextAndSelectCommandBase {
        public FindAndSelectBackwardCommand(IRichEditControl control)
            : base(control) {
        }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_FindAndSelectBackward; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FindAndSelectBackwardDescription; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.FindBackward; } }
        protected override Direction Direction { get { return Direction.Backward; } }
        /// <summary>
        /// Mirrors the forward factory: a new backward core command on each call, matching
        /// Direction.Backward.
        /// </summary>
        protected internal override Internal.FindAndSelectCoreCommandBase CreateFindCommand() {
            return new Internal.FindAndSelectBackwardCoreCommand(Control);
        }
    }
    #endregion
}
