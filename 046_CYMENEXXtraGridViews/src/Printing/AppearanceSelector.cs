/*
 * Chooses between the normal appearance set and the print appearance set.
 */
namespace CYMENEX.XtraGrid.Views.Printing {
	internal enum AppearanceSelector : int { Appearance, PrintAppearance }
}
