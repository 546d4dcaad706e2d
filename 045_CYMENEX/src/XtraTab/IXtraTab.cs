using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraTab.Registrator;
using CYMENEX.XtraTab.ViewInfo;

namespace CYMENEX.XtraTab {
	/// <summary>
	/// IXtraTab being implemented XtraTabControl
	/// </summary>
	public interface IXtraTab {
		/// <summary>
		/// Max pages count
		/// </summary>
		int PageCount { get; }
		/// <summary>
		/// Get tabPage by index
		/// </summary>
		/// <param name="index">index</param>
		/// <returns>Page</returns>
		IXtraTabPage GetTabPage(int index);
		/// <summary>
		/// Get Current view info registrator
		/// </summary>
		BaseViewInfoRegistrator View { get; }
		/// <summary>
		/// get control bounds
		/// </summary>
		Rectangle Bounds { get; }
		/// <summary>
		/// Get Tab header location
		/// </summary>
		TabHeaderLocation HeaderLocation { get; }
		/// <summary>
		/// Get TabView HeaderOrientation
		/// </summary>
		TabOrientation HeaderOrientation { get; }
		/// <summary>
		/// Get TabControl Images
		/// </summary>
		object Images { get; }
        
		/// <summary>
		/// Create Hit info context
		/// </summary>
		/// <returns>BaseHitInfo</returns>
		ViewInfo.BaseTabHitInfo CreateHitInfo();
		/// <summary>
		/// Get TabViewInfo context
		/// </summary>
		ViewInfo.BaseTabControlViewInfo ViewInfo { get; }
		/// <summary>
		/// Get owner control
		/// </summary>
		Control OwnerControl { get; }
		/// <summary>
		/// LookAndFeel service
		/// </summary>
		CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
		/// <summary>
		/// Occurs when style changed that requales LayoutChanged()/Invalidate(), state property
		/// </summary>
        void OnPageChanged(IXtraTabPage page);
		/// <summary>
		/// Layout calcs required, perform LayoutChanged/Invalidate
		/// </summary>
		void LayoutChanged();
		/// <summary>
		/// Invalidate visually region
		/// </summary>
		/// <param name="rect">bounds</param>
		void Invalidate(Rectangle rect);
		
		/// <summary>
		/// Screen to control
		/// </summary>
		/// <param name="point">screen point</param>
		/// <returns>control-based point location</returns>
		Point ScreenPointToControl(Point point);
		/// <summary>
		/// RTL layout
		/// </summary>
		bool RightToLeftLayout { get; }
		/// <summary>
		/// this tab has been activated (sent there by focus)
		/// </summary>
		bool TabFocused { get; }
	}
}
