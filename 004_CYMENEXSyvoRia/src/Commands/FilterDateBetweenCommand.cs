/*
 * Date variant of the between filter command, reusing FilterBetweenCommand's behaviour and only
 * supplying its own command id and the caption and description string ids shown in the menu.
 */
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands {
    public class FilterDateBetweenCommand : FilterBetweenCommand {
        public FilterDateBetweenCommand(ISpreadsheetControl control) : base(control) { }
        public override SpreadsheetCommandId Id {
            get { return SpreadsheetCommandId.DataFilterDateBetween; }
        }
        public override SyvoRiaStringId MenuCaptionStringId {
            get { return SyvoRiaStringId.MenuCmd_DataFilterDateBetween; }
        }
        public override SyvoRiaStringId DescriptionStringId {
            get { return SyvoRiaStringId.MenuCmd_DataFilterDateBetweenDescription; }
        }
    }
}
