/*
 * Chooses which tab the data field settings open on: summarize or show-as.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberFormatting;

namespace CYMENEX.SyvoRia.Forms {
    #region DataFieldSettingsInitialTabPage
    public enum DataFieldSettingsInitialTabPage {
        SummarizeValuesBy,
        ShowValuesAs
    }
    #endregion
}
