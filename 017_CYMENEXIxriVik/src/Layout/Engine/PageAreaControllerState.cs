/*
 * Tracks the bounds of the page area being formatted and the index the next area will take on the
 * current page, where an index of 0 means the next area starts on a new page. Each section's start
 * type sets that index: a continuous start shrinks the last area to its content and stacks the
 * next area below it, a matching column start stays on the page, and page starts reset it to 0.
 * CreateCurrentAreaBoundsCore derives bounds from the page client bounds, the previous area's
 * bottom and any column balance target. GetNextPageArea and CompleteCurrentAreaFormatting move to
 * a new page when no vertical room remains, and may drop an empty trailing area first.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.IxriVik.Internal;

using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region PageAreaControllerState
	public class PageAreaControllerState {
		readonly PageAreaController owner;
		/// <summary>
		/// Bounds that GetNextPageArea gives each new area; probing methods overwrite this and then
		/// restore it.
		/// </summary>
		Rectangle currentAreaBounds;
		/// <summary>
		/// 0 means the next area opens a new page; a positive value stacks the next area below
		/// Areas.Last on the current page.
		/// </summary>
		int nextAreaIndex;
		public PageAreaControllerState(PageAreaController owner, int nextAreaIndex) {
			Guard.ArgumentNotNull(owner, "owner");
			this.owner = owner;
			this.nextAreaIndex = nextAreaIndex;
			}
		public Rectangle CurrentAreaBounds { get { return this.currentAreaBounds; } }
		public PageController PageController { get { return Owner.PageController; } }
		protected PageAreaController Owner { get { return owner; } }
		protected DocumentModel DocumentModel { get { return Owner.Context.DocumentModel; } }
		PageAreaCollection Areas { get { return Owner.Areas; } }
		/// <summary>
		/// Passing zero columns makes CalculateSectionAreaBounds always recompute the bounds.
		/// </summary>
		public void Reset(Section section) {
			BeginSectionFormatting(section, 0, false);
			}
		public void BeginSectionFormatting(Section section, int currentColumnsCount, bool applyNextPageBreakInsteadOfContinuous) {
			ApplySectionStart(section, currentColumnsCount, applyNextPageBreakInsteadOfContinuous);
			CalculateSectionAreaBounds(currentColumnsCount);
			}
		public void RestartFormattingFromTheStartOfRowAtCurrentPage() {
			}
		void CalculateSectionAreaBounds(int columnCount) {
			// When the section continues an existing multi-column area through a column break,
			// currentAreaBounds is left unchanged.
			if (columnCount == 0 || !ShouldApplyNewColumnSectionBreak(PageController.CurrentSection))
				CreateCurrentAreaBounds();
			}
		/// <summary>
		/// Finds the area holding pos (a negative search result is turned into its complement),
		/// removes every later area and returns the found index, or -1 when no later area exists.
		/// With 4 areas and pos in area 1, areas 2 and 3 are removed and 1 is returned.
		/// </summary>
		public int ClearInvalidatedContent(FormatterPosition pos) {
			PageAreaCollection areas = Areas;
			int areaIndex = areas.BinarySearchBoxIndex(pos);
			if (areaIndex < 0) {
				areaIndex = ~areaIndex;
				}
			if (areaIndex + 1 < areas.Count) {
				areas.RemoveRange(areaIndex + 1, areas.Count - areaIndex - 1);
				return areaIndex;
				}
			return -1;
			}
		public void AdjustPageAreaBounds(int areaIndex) {
			// In balance mode the bounds set for balancing are kept.
			if (Owner.IsCurrentAreaInBalanceMode())
				return;
			Debug.Assert(this.Areas.Count > 0);
			PageArea lastArea = Areas.Last;
			Rectangle bounds;
			Page page = PageController.Pages.Last;
			Rectangle pageClientBounds = page.ClientBounds;
			if (areaIndex == 0) {
				bounds = pageClientBounds;
				}
			else {
				bounds = pageClientBounds;
				int prevAreaBottom = Areas[areaIndex - 1].Bounds.Bottom;
				// Height is taken from the client bottom before Y moves. With client Y 100, height
				// 900 and a previous bottom of 400, the result is Y 400 and height 600.
				bounds.Height = bounds.Bottom - prevAreaBottom;
				bounds.Y = prevAreaBottom;
				}
			this.currentAreaBounds = bounds;
			page.Areas[areaIndex].Bounds = bounds;
			}
		internal void CreateCurrentAreaBounds() {
			this.currentAreaBounds = CreateCurrentAreaBoundsCore();
			}
		internal void RestoreCurrentAreaBounds(Rectangle oldBounds) {
			this.currentAreaBounds = oldBounds;
		}
		public ColumnFormattingResult CompleteCurrentAreaFormatting() {
			TryRemoveEmptyLastArea();
			if (nextAreaIndex == 0)
				return PageController.CompleteCurrentPageFormatting();
			else {
				// Probes the next area's bounds and then restores the current ones, so the check
				// does not change the area being completed; no positive height left means the page
				// is finished.
				Rectangle currentBounds = CurrentAreaBounds;
				CreateCurrentAreaBounds();
				int nextAreaHeight = CurrentAreaBounds.Height;
				RestoreCurrentAreaBounds(currentBounds);
				if (nextAreaHeight <= 0)
					return PageController.CompleteCurrentPageFormatting();
				else
					return ColumnFormattingResult.Success;
				}
			}
		public bool ShouldMoveToNextPageAfterCompleteCurrentArea() {
			// Computes the probe with the core method, so currentAreaBounds is not touched.
			return (nextAreaIndex == 0 || Owner.IsCurrentAreaInBalanceMode()) || CreateCurrentAreaBoundsCore().Height <= 0;
			}
		void TryRemoveEmptyLastArea() {
			TryRemoveEmptyLastArea(Areas, Owner.PageController);
			}
		internal static void TryRemoveEmptyLastArea(PageAreaCollection areas, PageController pageController) {
			// The last area is kept when it is the only area, while a table is being laid out, or
			// when a floating table sits on the last page.
			if (areas.Count <= 1 || pageController.TableStarted || pageController.FloatingTablesLayout.Contains(box => box.PageIndex == pageController.PageCount - 1))
				return;
			PageArea oldLastArea = areas.Last;
			if (TryRemoveEmptyLastArea(areas, pageController.Context)) {
				PageArea lastArea = areas[areas.Count - 1];
				Rectangle bounds = lastArea.Bounds;
				// The new last area is stretched down to the removed area's bottom; if the removed
				// area ended at 800 and the new last one ends at 500, the height grows by 300.
				bounds.Height += oldLastArea.Bounds.Bottom - bounds.Bottom;
				lastArea.Bounds = bounds;
				}
			}
		static bool TryRemoveEmptyLastArea(PageAreaCollection areas, IDocumentFormattingContext context) {
			if (areas.Count == 0)
				return false;
			int lastAreaIndex = areas.Count - 1;
			// An area is removed only when it is empty and neither the footnote nor the endnote
			// layout holds entries for its index.
			if (areas[lastAreaIndex].IsEmpty && !context.FootnotesLayout.Contains(lastAreaIndex) && !context.EndnotesLayout.Contains(lastAreaIndex)) {
				areas.RemoveAt(lastAreaIndex);
				return true;
				}
			return false;
			}
		public PageArea GetNextPageArea(bool keepFloatingObjects) {
			if (nextAreaIndex == 0) {
				PageController.GetNextPage(keepFloatingObjects);
				CreateCurrentAreaBounds();
				}
			else {
				CreateCurrentAreaBounds();
				// No positive height left on this page, so the index is reset and the area is
				// placed on the next page.
				if (CurrentAreaBounds.Height <= 0) {
					nextAreaIndex = 0;
					PageController.GetNextPage(keepFloatingObjects);
					CreateCurrentAreaBounds();
					}
				// This overload checks notes only, not tables or floating tables, and does not
				// resize the remaining last area.
				TryRemoveEmptyLastArea(Areas, Owner.Context);
				}
			PageArea area = new PageArea(PageController.PieceTable.ContentType, PageController.CurrentSection);
			area.Bounds = this.CurrentAreaBounds;
			// Appending makes this area Areas.Last, whose bottom the next stacked area starts
			// from.
			Areas.Add(area);
			return area;
			}
		public void RestartFormattingFromTheStartOfSection(Section section, int currentAreaIndex) {
			Debug.Assert(currentAreaIndex >= 0);
			// A continuous start stacks the section below the current area, so formatting resumes
			// at the following index.
			if (CanApplyContinuousSectionStart(section))
				currentAreaIndex++;
			this.nextAreaIndex = currentAreaIndex;
			Debug.Assert(currentAreaIndex >= 0);
			// An index past the existing areas gives 0 columns, which forces the bounds to be
			// recomputed.
			int columnCount = Areas.Count > currentAreaIndex ? Areas[currentAreaIndex].Columns.Count : 0;
			CalculateSectionAreaBounds(columnCount);
			}
		public void RestartFormattingFromTheMiddleOfSection(Section section, int currentAreaIndex) {
			Debug.Assert(currentAreaIndex >= 0);
			this.nextAreaIndex = currentAreaIndex;
			Debug.Assert(currentAreaIndex >= 0);
			int columnCount = Areas.Count > currentAreaIndex ? Areas[currentAreaIndex].Columns.Count : 0;
			CalculateSectionAreaBounds(columnCount);
			if (nextAreaIndex > 0) {
				PageArea lastArea = Areas.Last;
				if (lastArea != null && lastArea.Section == section) {
					Rectangle bounds = lastArea.Bounds;
					// A last area of the same section on this page is reopened down to the client
					// bottom; with top 300 and client bottom 1000 its height becomes 700.
					bounds.Height = PageController.PageClientBounds.Bottom - bounds.Top;
					RestoreCurrentAreaBounds(bounds);
					}
				}
			// Writes the current bounds back into the last area so the stored and current bounds
			// agree.
			Areas.Last.Bounds = this.CurrentAreaBounds;
			}
		/// <summary>
		/// X and width come from the current section's column layout, and Y and height from the
		/// page client bounds. A stacked area starts at the previous area's bottom. A matching
		/// balance target then replaces only the height and leaves Y as it is.
		/// </summary>
		protected internal virtual Rectangle CreateCurrentAreaBoundsCore() {
			Rectangle bounds = PageController.PageClientBounds;
			Rectangle columnBounds = PageController.CalculatePageClientBounds(PageController.CurrentSection);
			bounds.X = columnBounds.X;
			bounds.Width = columnBounds.Width;
			if (nextAreaIndex > 0) {
				Debug.Assert(Areas.Count > 0);
				int prevAreaBottom = Areas.Last.Bounds.Bottom;
				bounds.Height = bounds.Bottom - prevAreaBottom;
				bounds.Y = prevAreaBottom;
				}
			int pageIndex = Owner.PageController.Pages.Count - 1;
			ColumnsBalanceInfo balanceInfo = Owner.PageController.BalanceInfo;
			// Balancing applies only on the last page and only to the area at the target index.
			bool shouldApplyBalance = balanceInfo != null && nextAreaIndex == balanceInfo.TargetPageAreaIndex && pageIndex == balanceInfo.TargetPageIndex;
			if (shouldApplyBalance)
				bounds.Height = balanceInfo.BalancedPageAreaHeight;
			return bounds;
			}
		protected virtual void ApplySectionStart(Section section, int currentColumnsCount, bool applyNextPageBreakInsteadOfContinuous) {
			switch (section.GeneralSettings.StartType) {
				case SectionStartType.Continuous:
					// The caller can force a new page even when a continuous start would be
					// allowed.
					if (applyNextPageBreakInsteadOfContinuous || !CanApplyContinuousSectionStart(section))
						nextAreaIndex = 0;
					else
						ApplyContinuousSectionStart();
					break;
				case SectionStartType.Column:
					// When the column start is honoured, nextAreaIndex is left as it is.
					if (!ShouldApplyNewColumnSectionBreak(section))
						nextAreaIndex = 0;
					break;
				case SectionStartType.NextPage:
				case SectionStartType.OddPage:
				case SectionStartType.EvenPage:
					nextAreaIndex = 0;
					break;
				}
			}
		void ApplyContinuousSectionStart() {
			// Advances to a stacked area, then shrinks the previous area to its tallest column or
			// its notes so the new section begins directly below.
			nextAreaIndex++;
			PageArea lastArea = Areas.Last;
			int pageAreaBottom = Owner.Context.CurrentPage.ClientBounds.Bottom;
			CompatibilitySettings compatibility = Owner.Context.DocumentModel.CompatibilitySettings;
			// Under legacy rules in balance mode, columns may not grow past the last area's
			// current bottom.
			if (compatibility.UseLegacyFormattingRulesForContinuousSections && Owner.IsCurrentAreaInBalanceMode())
				pageAreaBottom = Math.Min(pageAreaBottom, lastArea.Bounds.Bottom);
			int contentBottom = 0;
			foreach (Column column in lastArea.Columns) {
				column.ResizeToFitContent(pageAreaBottom, compatibility);
				contentBottom = Math.Max(contentBottom, column.Bounds.Bottom);
				}
			contentBottom = Math.Max(contentBottom, CalculateAreaBottomWithNotes(Areas.Count - 1));
			// Clamped so content ending above the area's top gives height 0 and never a negative
			// height.
			int lastAreaHeight = Math.Max(0, contentBottom - lastArea.Bounds.Top);
			lastArea.SetHeight(lastAreaHeight);
			}
		/// <summary>
		/// Groups notes by area, column and location. Any group not at the bottom of the text makes
		/// the method return the area's own bottom. Otherwise, for each group it adds the note
		/// heights to that column's height and adds the largest result to the area top. With top
		/// 100, column 0 of height 200 holding notes of 30 and 20, and column 1 of height 180
		/// holding a note of 40, it returns 350.
		/// </summary>
		int CalculateAreaBottomWithNotes(int areaIndex) {
			PageArea area = Areas[areaIndex];
			List<NoteBox> notes = new List<NoteBox>();
			IDocumentFormattingContext context = Owner.Context;
			// Footnotes count only when the page controller says so for the section; endnotes
			// always count.
			if (PageController.ShouldAreaBoundsIncludeFootnoteBounds(area.Section))
				notes.AddRange(context.FootnotesLayout.GetNoteBoxes(areaIndex));
			notes.AddRange(context.EndnotesLayout.GetNoteBoxes(areaIndex));
			int notesBottom = 0;
			var sectionNotes = notes.GroupBy(note => new NoteGroupKey(note.BoundAreaIndex, note.BoundColumnIndex, note.GetLocation(area.Section)));
			foreach (var currentSectionNotes in sectionNotes) {
				if (currentSectionNotes.Key.Location != NoteLocation.BottomOfText) {
					return area.Bounds.Bottom;
					}
				int columnIndex = currentSectionNotes.Key.ColumnIndex;
				int height = columnIndex < area.Columns.Count ? area.Columns[columnIndex].Bounds.Height : 0;
				height += currentSectionNotes.Sum(note => note.Bounds.Height);
				notesBottom = Math.Max(notesBottom, height);
				}
			return area.Bounds.Top + notesBottom;
			}
		/// <summary>
		/// A new page is forced when width, height or orientation differ; this comparison is
		/// symmetric, so the argument order does not change the result. No previous section never
		/// forces a break.
		/// </summary>
		public static bool ShouldForceNextPageBreak(Section section, Section previousSection) {
			if (previousSection == null)
				return false;
			if (!(previousSection.Page.Width == section.Page.Width && previousSection.Page.Height == section.Page.Height) || previousSection.Page.Landscape != section.Page.Landscape)
				return true;
			return false;
			}
		/// <summary>
		/// A continuous start requires the layout option, a Continuous start type, an existing
		/// previous section, column balancing when that section has several columns, and the same
		/// page size and orientation.
		/// </summary>
		public static bool CanApplyContinuousSectionStart(Section section) {
			if (!section.DocumentModel.LayoutEngineOptions.ContinuousSectionBreakAllowed)
				return false;
			if (section.GeneralSettings.StartType != SectionStartType.Continuous)
				return false;
			Section previousSection = section.GetPreviousSection();
			if (previousSection == null)
				return false;
			if (previousSection.Columns.ColumnCount > 1 && !section.DocumentModel.LayoutEngineOptions.ColumnBalanceAllowed)
				return false;
			if (ShouldForceNextPageBreak(previousSection, section))
				return false;
			return true;
			}
		/// <summary>
		/// A column break stays on the page only for a Column start type without the next-page
		/// compatibility setting, after a previous section that does not have exactly one column,
		/// with the same page geometry and the same column count.
		/// </summary>
		public static bool ShouldApplyNewColumnSectionBreak(Section section) {
			if (section.GeneralSettings.StartType != SectionStartType.Column)
				return false;
			if (section.DocumentModel.CompatibilitySettings.ShouldApplyNewColumnSectionBreakAsNextPage)
				return false;
			Section previousSection = section.GetPreviousSection();
			if (previousSection == null || previousSection.Columns.ColumnCount == 1)
				return false;
			if (ShouldForceNextPageBreak(section, previousSection))
				return false;
			if (section.Columns.ColumnCount != previousSection.Columns.ColumnCount)
				return false;
			return true;
			}
		}
	#endregion
	}
