/*
 * Defines three commands that open the page setup form. They differ only in their command Id, the
 * menu caption and description string ids, and the InitialTabPage value. All three derive from
 * ShowPageSetupFormCommandBase and add nothing beyond these constant overrides. The Description
 * attributes supply the text that System.ComponentModel exposes for the public properties.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Forms;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Commands {
    public class ShowPageSetupFormCommand : ShowPageSetupFormCommandBase {
        public ShowPageSetupFormCommand(IRichEditControl control) : base(control) { }
        [Description("Gets the ID of the ShowPageSetupFormCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ShowPageSetupForm; } }
        [Description("Gets a string resource identifier of a menu caption corresponding to ShowPageSetupFormCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowPageSetupForm; } }
        [Description("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowPageSetupFormDescription; } }
        /// <summary>
        /// Starts on the Default tab, the same value the margins command returns.
        /// </summary>
        protected internal override PageSetupFormInitialTabPage InitialTabPage { get { return PageSetupFormInitialTabPage.Default; } }
    }
    public class ShowPageMarginsSetupFormCommand : ShowPageSetupFormCommandBase {
        public ShowPageMarginsSetupFormCommand(IRichEditControl control) : base(control) { }
        [Description("Gets the ID of the ShowPageMarginsSetupFormCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ShowPageMarginsSetupForm; } }
        [Description("Gets a string resource identifier of a menu caption corresponding to ShowPageMarginsSetupFormCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowPageMarginsSetupForm; } }
        [Description("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowPageMarginsSetupFormDescription; } }
        /// <summary>
        /// Also returns Default rather than a margins-specific value. Apart from its Id and
        /// strings, this command therefore supplies the same InitialTabPage as
        /// ShowPageSetupFormCommand.
        /// </summary>
        protected internal override PageSetupFormInitialTabPage InitialTabPage { get { return PageSetupFormInitialTabPage.Default; } }
    }
    public class ShowPagePaperSetupFormCommand : ShowPageSetupFormCommandBase {
        public ShowPagePaperSetupFormCommand(IRichEditControl control) : base(control) { }
        [Description("Gets the ID of the ShowPagePaperSetupFormCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ShowPagePaperSetupForm; } }
        [Description("Gets a string resource identifier of a menu caption corresponding to ShowPagePaperSetupFormCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowPagePaperSetupForm; } }
        [Description("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowPagePaperSetupFormDescription; } }
        /// <summary>
        /// The only command here that asks for a tab other than Default.
        /// </summary>
        protected internal override PageSetupFormInitialTabPage InitialTabPage { get { return PageSetupFormInitialTabPage.Paper; } }
    }
}
