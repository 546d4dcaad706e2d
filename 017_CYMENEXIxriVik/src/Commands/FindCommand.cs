/*
 * Find command that opens the control's search form, and supplies its command id, localized
 * caption and description ids, image name and key tip.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Commands {
    public class FindCommand : FindAndReplaceStringCommand {
        public FindCommand(IRichEditControl control) : base(control) { }
        [DescriptionAttribute("Gets the ID of the FindCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.Find; } }
        [DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_FindDescription; } }
        [DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to FindCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_Find; } }
        [DescriptionAttribute("Gets the name of the resource image corresponding to FindCommand.")]
        public override string ImageName { get { return "Find"; } }
        /// <summary>
        /// The search string handed in by the base, always empty, is not passed on; the form is
        /// opened through the parameterless ShowSearchForm call.
        /// </summary>
        protected override void ShowForm(string searchString) {
            Control.ShowSearchForm();
        }
        public override string KeyTip { get { return "FD"; } }
    }
}
