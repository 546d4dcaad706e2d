/*
 * Defines the spreadsheet mail-merge commands that toggle range display and assign header, group
 * header and group footer ranges. ShowRangesCommand acts on the document model itself. The other
 * three commands only override members of SetGroupRangeCommand or SetRangeCommand: the name
 * written for the range, whether a detail range is required, and, for groups, which part of a
 * GroupInfo counts as already set. Each command also supplies its command id, caption and
 * description string ids, and image names.
 */
using System;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
namespace CYMENEX.SyvoRia.Commands {
    #region Show Ranges Command
    /// <summary>
    /// Works as an on/off toggle: each run inverts DocumentModel.ShowMailMergeRanges, and the UI
    /// state reports that same flag as checked.
    /// </summary>
    public class ShowRangesCommand : SpreadsheetMenuItemSimpleCommand {
        public ShowRangesCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.MailMergeShowRanges; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_MailMergeShowRangesCommandDescription; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_MailMergeShowRangesCommand; } }
        public override string ImageName { get { return "MailMergeShowRanges"; } }
        protected override string AspImageName { get => "ShowRanges"; }
        protected override string SvgImageName { get => "ShowRanges"; }
        /// <summary>
        /// The flip, redraw and UI notification run between BeginUpdateFromUI and EndUpdateFromUI,
        /// and the finally block keeps the two calls paired even if the redraw or notification
        /// throws.
        /// </summary>
        protected internal override void ExecuteCore() {
            DocumentModel.BeginUpdateFromUI();
            try {
                DocumentModel.ShowMailMergeRanges = !DocumentModel.ShowMailMergeRanges;
                // Repaints the owner so the new flag value shows at once, then raises the UI
                // update so bound items can refresh their state.
                this.Control.InnerControl.Owner.Redraw();
                this.Control.InnerControl.RaiseUpdateUI();
            } finally {
                DocumentModel.EndUpdateFromUI();
            }
        }
        /// <summary>
        /// Checked follows the current model flag rather than any stored command state, so the item
        /// stays in step with the flag however it was changed.
        /// </summary>
        protected override void UpdateUIStateCore(ICommandUIState state) {
            state.Checked = DocumentModel.ShowMailMergeRanges;
        }
    }
    #endregion


    #region Set Group Header Command
    public class SetGroupHeaderCommand : SetGroupRangeCommand {
        public SetGroupHeaderCommand(ISpreadsheetControl control)
            : base(control) {
        }
        protected override bool NeedDetailRange { get { return true; } }
        /// <summary>
        /// The name carries the inherited GroupIndex, so each group gets its own header range; with
        /// GroupIndex 2 the name is "GROUPHEADER2".
        /// </summary>
        protected override string RangeName { get { return "GROUPHEADER" + GroupIndex; } }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.MailMergeSetGroupHeader; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_MailMergeSetGroupHeaderCommandDescription; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_MailMergeSetGroupHeaderCommand; } }
        public override string ImageName { get { return "SortGroupHeader"; } }
        protected override string AspImageName { get => "GroupHeader"; }
        protected override string SvgImageName { get => "GroupHeader"; }
        /// <summary>
        /// True marks this as the header variant of the shared group-range command; the footer
        /// command returns false.
        /// </summary>
        protected override bool UseHeaderCommand { get { return true; } }
        /// <summary>
        /// A group counts as already having a header exactly when its Header is not null.
        /// </summary>
        protected override bool GroupHasRange(GroupInfo groupInfo) {
            return groupInfo.Header != null;
        }
    }
    #endregion

    #region Set Group Footer Command
    public class SetGroupFooterCommand : SetGroupRangeCommand {
        public SetGroupFooterCommand(ISpreadsheetControl control)
            : base(control) {
        }
        protected override bool NeedDetailRange { get { return true; } }
        /// <summary>
        /// Same scheme as the group header name; with GroupIndex 0 the name is "GROUPFOOTER0".
        /// </summary>
        protected override string RangeName { get { return "GROUPFOOTER" + GroupIndex; } }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.MailMergeSetGroupFooter; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_MailMergeSetGroupFooterCommandDescription; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_MailMergeSetGroupFooterCommand; } }
        public override string ImageName { get { return "SortGroupFooter"; } }
        protected override string AspImageName { get => "GroupFooter"; }
        protected override string SvgImageName { get => "GroupFooter"; }
        protected override bool UseHeaderCommand { get { return false; } }
        protected override bool GroupHasRange(GroupInfo groupInfo) {
            // A group counts as already having a footer exactly when its Footer is not null.
            return groupInfo.Footer != null;
        }
    }
    #endregion

    #region Set Header Range Command
    public class SetHeaderRangeCommand : SetRangeCommand {
        public SetHeaderRangeCommand(ISpreadsheetControl control)
            : base(control) {
        }
        protected override bool NeedDetailRange { get { return true; } }
        /// <summary>
        /// The header range must not intersect the detail range, and its name carries no index, so
        /// every run uses the fixed name "HEADERRANGE".
        /// </summary>
        protected override bool AllowIntersectDetailRange { get { return false; } }
        protected override string RangeName { get { return "HEADERRANGE"; } }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.MailMergeSetHeaderRange; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_MailMergeSetHeaderRangeCommandDescription; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_MailMergeSetHeaderRangeCommand; } }
        public override string ImageName { get { return "SetHeaderRange"; } }
    }
    #endregion
}
