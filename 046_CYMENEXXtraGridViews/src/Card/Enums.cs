/*
 * Card view states, namely normal, sizing, editing, scrolling and which button is pressed, plus
 * whether a card is hidden, fully visible or partly visible.
 */
namespace CYMENEX.XtraGrid.Views.Card {
	public enum CardState {
		Normal,
		Sizing,
		Editing,
		CardUpButtonPressed,
		CardDownButtonPressed,
		CardExpandButtonPressed,
		QuickCustomizeButtonPressed,
		CloseZoomButtonPressed,
		FilterPanelCloseButtonPressed,
		FilterPanelActiveButtonPressed,
		Scrolling,
		FilterPanelTextPressed,
		FilterPanelMRUButtonPressed,
		FilterPanelCustomizeButtonPressed
	}

	public enum CardVisibleState { Hidden, Visible, Partially }
}
