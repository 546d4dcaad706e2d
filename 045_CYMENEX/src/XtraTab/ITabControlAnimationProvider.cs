/*
 * Supplies tab page transitions with the control, the transition, page bitmaps, page visibility
 * control and an animation switch. OnEndAnimation receives the selected page.
 */
namespace CYMENEX.XtraTab {
	public interface ITabControlAnimationProvider {
		System.Windows.Forms.Control Control { get;}
		XtraTabControlTransition Transition { get;}
		System.Drawing.Bitmap CreatePageBitmap(IXtraTabPage page);
		void SetPageVisibility(IXtraTabPage page, bool value);
		bool AllowAnimation { get;}
		void OnEndAnimation(XtraTab.IXtraTabPage selectedTabPage);
	}

}
