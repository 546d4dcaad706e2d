/*
 * Internal contract creating default and empty appearances for the filter panel.
 */
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors {
	interface IFilterPanelDefaultAppearanceProvider {
		AppearanceDefault CreateDefault();
		AppearanceObject CreateEmpty();
	}
}
