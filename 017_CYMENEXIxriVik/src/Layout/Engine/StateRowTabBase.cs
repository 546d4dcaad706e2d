/*
 * Shared base for the tab states. Each tab is measured and placed at the next tab stop taken from
 * RowsController. Its box is added with zero width, and the leader count is then worked out.
 * Whether a tab fits is decided by a strategy chosen in the constructor from
 * AllowContentBeyondParagraphBounds. After each tab, the subclass picks the next state in
 * SwitchToNextState.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using CYMENEX.IxriVik.Model;
	#region StateRowTabBaseFormatter
	public abstract class StateRowTabBase : LineFormatterStateBase {
		TabInfo currentTab;
		StateRowTabStrategy strategy;
		protected StateRowTabBase(LineFormatter formatter)
			: base(formatter) {
			// The strategy is picked once here from the document's compatibility settings.
			strategy = CreateStrategy();
		}
		#region Properties
		protected TabInfo CurrentTab { get { return currentTab; } set { currentTab = value; } }
		protected override bool CanUseBox { get { return true; } }
		/// <summary>
		/// Tab position in layout units relative to the column; CanAddBox adds the column's left
		/// edge to make it absolute.
		/// </summary>
		protected internal int CurrentTabPosition { get { return CurrentTab.GetLayoutPosition(Formatter.DocumentModel.ToDocumentLayoutUnitConverter); } }
		StateRowTabStrategy Strategy { get { return strategy; } }
		#endregion
		StateRowTabStrategy CreateStrategy() {
			if (RowsController.DocumentModel.CompatibilitySettings.AllowContentBeyondParagraphBounds)
				return new StateRowTabWord2010Strategy(RowsController);
			else
				return new StateRowTabWord2013Strategy(RowsController);
		}
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Formatter.Measurer.MeasureTab(boxInfo);
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			// Width is set to zero before AddTabBox; only the height is kept.
			boxInfo.Size = new Size(0, boxInfo.Size.Height);
			RowsController.AddTabBox(CurrentTab, boxInfo);
			TabsController.CalculatePreciselyLeaderCount((TabSpaceBox)boxInfo.Box, RowsController.PieceTable, Formatter.Measurer);
		}
		protected override FormatResult ColumnOverfull(CanFitCurrentRowToColumnResult canFit, BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		/// <summary>
		/// Runs for every iterator result, so after each tab control always passes to
		/// SwitchToNextState.
		/// </summary>
		public override void ChangeStateManuallyIfNeeded(ParagraphIteratorResult iteratorResult) {
			SwitchToNextState();
		}
		protected override AddBoxResult CanAddBox(BoxInfo boxInfo) {
			// A tab rejected by the strategy is reported as HorizontalIntersect.
			CurrentTab = RowsController.GetNextTab(Formatter);
			if (!Strategy.CanAddBox(CurrentTab, CurrentTabPosition + RowsController.CurrentColumn.Bounds.Left))
				return AddBoxResult.HorizontalIntersect;
			return AddBoxResult.Success;
		}
		protected internal abstract void SwitchToNextState();
	}
	#region TabStrategies
	abstract class StateRowTabStrategy {
		protected StateRowTabStrategy(RowsController rowsController) {
			this.RowsController = rowsController;
		}
		protected RowsController RowsController { get; private set; }
		public abstract bool CanAddBox(TabInfo tab, int absoluteTabPosition);
		/// <summary>
		/// Returns the right edge of the last non-space box, capped at the current horizontal
		/// position, so trailing spaces are ignored. With no such box it returns the current
		/// position.
		/// </summary>
		protected int GetEffectiveHorizontalPosition() {
			Row currentRow = RowsController.CurrentRow;
			int lastNonSpaceBoxIndex = Row.FindLastNonSpaceBoxIndex(currentRow.Boxes, 0);
			if (lastNonSpaceBoxIndex < 0)
				return RowsController.CurrentHorizontalPosition;
			else
				return Math.Min(currentRow.Boxes[lastNonSpaceBoxIndex].Bounds.Right, RowsController.CurrentHorizontalPosition);
		}
	}
	class StateRowTabWord2010Strategy : StateRowTabStrategy {
		public StateRowTabWord2010Strategy(RowsController rowsController)
			: base(rowsController) {
		}
		/// <summary>
		/// Once IgnoreHorizontalOverfull is set on RowsController it is not recomputed here, and
		/// every later tab is accepted.
		/// </summary>
		public override bool CanAddBox(TabInfo tab, int absoluteTabPosition) {
			if (!RowsController.IgnoreHorizontalOverfull)
				RowsController.IgnoreHorizontalOverfull = ShouldIgnoreHorizontalOverfull(tab, absoluteTabPosition);
			return RowsController.IgnoreHorizontalOverfull || RowsController.IsPositionInsideOrEqualRightParagraphBound(absoluteTabPosition);
		}
		bool ShouldIgnoreHorizontalOverfull(TabInfo tab, int absoluteTabPosition) {
			int effectiveHorizontalPosition = GetEffectiveHorizontalPosition();
			// A default tab with the row's text ending exactly on the right bound does not turn
			// ignoring on. A row already at or past the bound that has a fixed tab does, and so
			// does a non-default tab at or past the bound.
			if (tab.IsDefault && RowsController.IsPositionEqualRightParagraphBound(effectiveHorizontalPosition))
				return false;
			if (RowsController.IsPositionOutsideOrEqualRightParagraphBound(effectiveHorizontalPosition) && RowsController.CurrentRow.HasFixedTab())
				return true;
			if (!tab.IsDefault && RowsController.IsPositionOutsideOrEqualRightParagraphBound(absoluteTabPosition))
				return true;
			return false;
		}
	}
	class StateRowTabWord2013Strategy : StateRowTabStrategy {
		public StateRowTabWord2013Strategy(RowsController rowsController)
			: base(rowsController) {
		}
		/// <summary>
		/// A tab inside or on the right bound fits. A tab past the bound that is not left-aligned
		/// still fits when the row's text ends inside the bound.
		/// </summary>
		public override bool CanAddBox(TabInfo tab, int absoluteTabPosition) {
			if (RowsController.IsPositionInsideOrEqualRightParagraphBound(absoluteTabPosition))
				return true;
			if (tab.Alignment != TabAlignment.Left) {
				int effectiveHorizontalPosition = GetEffectiveHorizontalPosition();
				if (RowsController.IsPositionInsideOrEqualRightParagraphBound(effectiveHorizontalPosition))
					return true;
			}
			return false;
		}
	}
	#endregion
	#endregion
}
