/*
 * Ribbon page group for the status bar whose DefaultText is fetched from the localizer on every
 * read.
 */
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.UI {
    public class StatusBarRibbonGroup : SpreadsheetControlRibbonPageGroup {
        public StatusBarRibbonGroup() : base() { }
        public StatusBarRibbonGroup(string text) : base(text) { }
        public override string DefaultText {
            get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.RibbonPage_StatusBar); }
        }
    }
}
