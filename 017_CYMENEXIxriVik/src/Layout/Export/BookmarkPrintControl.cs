/*
 * Supplies a minimal brick owner for bookmark and navigation bricks during export. Most
 * IBrickOwner members return fixed answers: empty text, no anchoring, no summaries, no container
 * height calculation, and drawing or HTML hooks that do nothing. Only the navigation link and
 * target flags vary, read from the public IsLink and IsTarget properties, while Name and
 * NavigateUrl are kept here for callers to read.
 */
using System;
using System.Drawing;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraReports.UI;
using CYMENEX.XtraPrinting.Export.Web;
using CYMENEX.XtraPrinting.HtmlExport.Controls;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.IxriVik.Layout.Export {
	#region BookmarkPrintControl
	public class BookmarkPrintControl : IBrickOwner {
		bool isLink = false;
		bool isTarget = false;
		string name = String.Empty;
		string navigateUrl = String.Empty;
		string IBrickOwner.Text { get { return String.Empty; } }
		/// <summary>
		/// Both navigation flags default to false, so a new instance counts as neither a link nor a
		/// target until IsLink or IsTarget is set.
		/// </summary>
		bool IBrickOwner.IsNavigationLink { get { return isLink; } }
		bool IBrickOwner.IsNavigationTarget { get { return isTarget; } }
		bool IBrickOwner.NeedCalcContainerHeight { get { return false; } }
		bool IBrickOwner.HasRunningSummary { get { return false; } }
		bool IBrickOwner.HasPageSummary { get { return false; } }
		ConvertHelper IBrickOwner.ConvertHelper { get { return ConvertHelper.Instance; } }
		BookmarkInfo IBrickOwner.EmptyBookmarkInfo { get { return BookmarkInfo.Empty; } }
		bool IBrickOwner.CanCacheImages { get { return true; } }
		/// <summary>
		/// The owner reports itself as the real control, since no other control stands behind it.
		/// </summary>
		object IBrickOwner.RealControl { get { return this; } }
		public bool IsLink { get { return isLink; } set { isLink = value; } }
		public bool IsTarget { get { return isTarget; } set { isTarget = value; } }
		public string Name { get { return name; } set { name = value; } }
		public string NavigateUrl { get { return navigateUrl; } set { navigateUrl = value; } }
		VerticalAnchorStyles IBrickOwner.AnchorVertical { get { return VerticalAnchorStyles.None; } }
		HorizontalAnchorStyles IBrickOwner.AnchorHorizontal { get { return HorizontalAnchorStyles.None; } }
		void IBrickOwner.UpdateBrickBounds(VisualBrick brick) { }
		/// <summary>
		/// Separability is not overridden: whatever the brick reports is returned unchanged.
		/// </summary>
		bool IBrickOwner.IsSeparableVert(bool isBrickSeparableVert) { return isBrickSeparableVert; }
		bool IBrickOwner.IsSeparableHorz(bool isBrickSeparableHorz) { return isBrickSeparableHorz; }
		void IBrickOwner.RaiseDraw(VisualBrick brick, IGraphics gr, RectangleF bounds) { }
		/// <summary>
		/// Returning true accepts every page the brick is printed on.
		/// </summary>
		bool IBrickOwner.RaiseAfterPrintOnPage(VisualBrick brick, XtraPrinting.Page page, int pageNumber, int pageCount) { return true; }
		void IBrickOwner.RaiseHtmlItemCreated(VisualBrick brick, IScriptContainer scriptContainer, DXHtmlContainerControl contentCell) { }
		void IBrickOwner.RaiseSummaryCalculated(VisualBrick brick, string text, string format, object value) { }
		void IBrickOwner.AddToSummaryUpdater(VisualBrick brick, VisualBrick prototypeBrick) { }
	}
	#endregion
}
