/*
 * Contracts between the layout view and its card layout: the view info, the owner that supplies
 * cards and the record position, and the manager that arranges, scrolls and pans cards. Also
 * defines the collapsing direction and the hit-test regions. The owner clones cards from a
 * template, and the view info initializes one card per record index.
 */
namespace CYMENEX.XtraGrid.Views.Layout.ViewInfo {
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using CYMENEX.XtraGrid.Views.Grid;

	public enum CardCollapsingMode { Vertical, Horisontal }

	public interface ILayoutViewInfo {
		ILayoutViewInfoOwner Owner { get; }
		LayoutViewMode ViewMode { get; }
		bool NavigationHScrollNeed { get; }
		bool NavigationVScrollNeed { get; }
		bool CanCardAreaPan { get; }
		CardCollapsingMode CardCollapsingMode { get; }
		void UpdateView();
		LayoutViewCard InitializeCard(int recordIndex);
		List<LayoutViewCard> VisibleCards { get; }
		LayoutViewRects ViewRects { get; }
		bool NeedArrangeForce { get; set; }
	}
	/// <summary>
	/// Supplies cards by cloning the template, and exposes the current visible record index and the
	/// record count.
	/// </summary>
	public interface ILayoutViewInfoOwner {
		LayoutViewCard CloneCardFromTemplate();
		int VisibleRecordIndex { get; set; }
		int RecordCount { get; }
	}

	public interface ILayoutViewManager : IDisposable {
		bool NavigationHScrollNeed { get; }
		bool NavigationVScrollNeed { get; }
		int GetScrollableCardsCount();
		int GetVSmallChange(bool forward);
		int GetHSmallChange(bool forward);
		/// <summary>
		/// Returns an adjusted value for a proposed position newPos in the given direction.
		/// </summary>
		int CheckMinScrollChange(int newPos, bool forward);
		bool CanCardAreaPan { get; }
		LayoutViewMode ViewMode { get; }
		CardCollapsingMode CardCollapsingMode { get; }
		Size CollapsedCardSize { get; }
		void Arrange(int currentRecordIndex);
		void Pan(int dx, int dy);
		List<LayoutViewCard> VisibleCards { get; }
		List<Line> CardLines { get; }
		List<Line> Lines { get; }
		bool CheckMinMaxSizeConstraints(LayoutViewCard card);
		void ResetCache();
		void OnGridLoadComplete();
		bool CanStretchCardByWidth { get; }
		int GetRealViewHeight();
		void ClearVisibleCards();
		/// <summary>
		/// Returns a bool and reports, through maxOffset, the largest allowed touch offset.
		/// </summary>
		bool CheckTouchScroll(int touchOffset, out int maxOffset);
		int CalcTouchScrollChange(int touchOffset);
	}

	public enum LayoutViewHitTest {
		None, Bounds, ClientArea, HeaderArea, FooterArea, CardsArea,
		ViewCaption,
		Card, CardCaption, CardExpandButton, Field, FieldCaption, FieldValue, FieldPopupActionArea, FieldSortButton, FieldFilterButton, LayoutItem,
		SingleModeButton, RowModeButton, ColumnModeButton, MultiRowModeButton, MultiColumnModeButton, CarouselModeButton,
		PanButton, CustomizeButton, CloseZoomButton,
		FilterPanel, FilterPanelCloseButton, FilterPanelActiveButton,
		FilterPanelText, FilterPanelMRUButton, FilterPanelCustomizeButton,
		MasterTabPageHeader
	}
}
