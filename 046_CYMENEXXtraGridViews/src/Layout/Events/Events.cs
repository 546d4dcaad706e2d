/*
 * Handler delegates for layout-view events: card and field-value clicks, caption images, card,
 * caption, separator and field styles, custom card layout, custom drawing, editors and
 * visible-record changes.
 */
namespace CYMENEX.XtraGrid.Views.Layout.Events {
	using XtraGrid.Views.Layout.ViewInfo;

	/// <summary>
	/// Click handlers: one for a whole card and one for a field value.
	/// </summary>
	public delegate void CardClickEventHandler(object sender, CardClickEventArgs e);
	public delegate void FieldValueClickEventHandler(object sender, FieldValueClickEventArgs e);
	public delegate void LayoutViewCardCaptionImageEventHandler(object sender, LayoutViewCardCaptionImageEventArgs e);
	public delegate void LayoutViewCardStyleEventHandler(object sender, LayoutViewCardStyleEventArgs e);
	public delegate void LayoutViewCustomCardLayoutEventHandler(object sender, LayoutViewCustomCardLayoutEventArgs e);
	/// <summary>
	/// Custom-draw handlers split the card into its background and its caption.
	/// </summary>
	public delegate void LayoutViewCustomDrawCardBackgroundEventHandler(object sender, LayoutViewCustomDrawCardBackgroundEventArgs e);
	public delegate void LayoutViewCustomDrawCardCaptionEventHandler(object sender, LayoutViewCustomDrawCardCaptionEventArgs e);
	public delegate void LayoutViewCustomRowCellEditEventHandler(object sender, LayoutViewCustomRowCellEditEventArgs e);
	public delegate void LayoutViewCustomSeparatorStyleEventHandler(object sender, LayoutViewCustomSeparatorStyleEventArgs e);
	/// <summary>
	/// Field handlers: caption image and caption style, value style, and a separate style for a
	/// value being edited.
	/// </summary>
	public delegate void LayoutViewFieldCaptionImageEventHandler(object sender, LayoutViewFieldCaptionImageEventArgs e);
	public delegate void LayoutViewFieldCaptionStyleEventHandler(object sender, LayoutViewFieldCaptionStyleEventArgs e);
	public delegate void LayoutViewFieldEditingValueStyleEventHandler(object sender, LayoutViewFieldEditingValueStyleEventArgs e);
	public delegate void LayoutViewFieldValueStyleEventHandler(object sender, LayoutViewFieldValueStyleEventArgs e);
	/// <summary>
	/// Handler for changes of the visible record index.
	/// </summary>
	public delegate void LayoutViewVisibleRecordIndexChangedEventHandler(object sender, LayoutViewVisibleRecordIndexChangedEventArgs e);
}
