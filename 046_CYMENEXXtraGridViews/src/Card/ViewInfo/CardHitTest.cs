/*
 * Lists what a point in a card view can hit: card parts, fields, scroll buttons, filter-panel
 * parts, the view caption and the master tab header.
 */
namespace CYMENEX.XtraGrid.Views.Card.ViewInfo {
	public enum CardHitTest { 
		None, Card, CardCaption, 
		CardExpandButton, Field, 
		FieldCaption, FieldValue, 
		Separator, CardUpButton, CardDownButton, 
		CardCaptionErrorIcon, 
		QuickCustomizeButton, 
		CloseZoomButton, FilterPanel, FilterPanelCloseButton,
		FilterPanelActiveButton, FilterPanelText, FilterPanelMRUButton, FilterPanelCustomizeButton,
		ViewCaption, MasterTabPageHeader }
}
