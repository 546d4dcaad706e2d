/*
 * Handler delegate types for card-view events: custom drawing of card captions, caption images and
 * per-field height.
 */
namespace CYMENEX.XtraGrid.Views.Card {
	using System.Windows.Forms;

	public delegate void CardCaptionCustomDrawEventHandler(object sender, CardCaptionCustomDrawEventArgs e);
	public delegate void CardCaptionImageEventHandler(object sender, CardCaptionImageEventArgs e);
	public delegate void FieldHeightEventHandler(object sender, FieldHeightEventArgs e);
}
