/*
 * Presents the main-control command's caption, description and image, but it is always visible,
 * disabled and unchecked, and it does nothing when forced to run.
 */
namespace CYMENEX.IxriVik.Services.Implementation
{
    using CYMENEX.Utils.Commands;
    using CYMENEX.IxriVik.Commands;
    using CYMENEX.IxriVik.Localization;
    using CYMENEX.IxriVik.Model;
    using CYMENEX.IxriVik.Services;
    public class RichEditCommentDisableBaseCommand : RichEditCommentBaseCommand
    {
        public RichEditCommentDisableBaseCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service) : base(commentControl, control, commandId, service) { }
        public override IxriVikStringId DescriptionStringId { get { return Command.DescriptionStringId; } }
        public override IxriVikStringId MenuCaptionStringId { get { return Command.MenuCaptionStringId; } }
        public override string ImageName { get { return Command.ImageName; } }
        /// <summary>
        /// Left empty so that forcing the command changes neither document.
        /// </summary>
        public override void ForceExecute(ICommandUIState state) { }
        protected override void UpdateUIStateCore(ICommandUIState state)
        {
            state.Visible = true;
            state.Enabled = false;
            state.Checked = false;
        }
        /// <summary>
        /// Replaces the base version, which would query both wrapped commands, so the fixed
        /// disabled state never depends on either of them.
        /// </summary>
        public override void UpdateUIState(ICommandUIState state)
        {
            UpdateUIStateCore(state);
        }
    }
}
