/*
 * Defines modifiers that each carry one new value for a section property. Each can read that
 * property from a section through GetSectionPropertyValue and write NewValue back through
 * ModifySection. The merged variants add Merge, which folds the values read from two sections into
 * one. The page-setup and column Merge methods keep a field only when both sides agree and leave
 * it unset otherwise, so a later ModifySection skips it. An orientation change swaps page width
 * and height, and the page-setup modifier also turns the margins a quarter turn.
 */
using System;
using CYMENEX.Data;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Printing;
using CYMENEX.Printing;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Forms;

namespace CYMENEX.IxriVik.Model {
	/// <summary>
	/// Root of all section modifiers; ModifySection receives the section index as well, though no
	/// override in this file reads it.
	/// </summary>
	public abstract class SectionPropertyModifierBase {
		public abstract void ModifySection(Section section, SectionIndex sectionIndex);
		protected SectionPropertyModifierBase() {
		}
	}
	#region SectionPropertyModifier<T>
	/// <summary>
	/// NewValue is fixed at construction, while GetSectionPropertyValue reads the section's current
	/// value, so the same object serves both to collect existing values and to apply the new one.
	/// </summary>
	public abstract class SectionPropertyModifier<T> : SectionPropertyModifierBase {
		readonly T newValue;
		protected SectionPropertyModifier(T newValue) {
			this.newValue = newValue;
		}
		public T NewValue { get { return newValue; } }
		public abstract T GetSectionPropertyValue(Section section);
	}
	#endregion
	#region MergedSectionPropertyModifier<T>
	/// <summary>
	/// Merge takes two values read from sections and returns one combined value of the same type.
	/// </summary>
	public abstract class MergedSectionPropertyModifier<T> : SectionPropertyModifier<T> {
		public abstract T Merge(T leftValue, T rightValue);
		protected MergedSectionPropertyModifier(T newValue) : base(newValue) {
		}
	}
	#endregion
	#region SectionPageOrientationLandscapeModifier
	public class SectionPageOrientationLandscapeModifier : SectionPropertyModifier<bool> {
		public SectionPageOrientationLandscapeModifier(bool value) : base(value) {
		}
		public override void ModifySection(Section section, SectionIndex sectionIndex) {
			// The early return matters: without it the width/height swap below would run again and
			// give a page that is already landscape portrait dimensions.
			if (section.Page.Landscape == NewValue)
				return;
			section.Page.Landscape = NewValue;
			// Only the page size is swapped here; unlike
			// SectionPageSetupModifier.ChangeOrientation, the margins are left as they were.
			// Example: 12240 x 15840 going to landscape becomes 15840 x 12240.
			int tmp = section.Page.Width;
			section.Page.Width = section.Page.Height;
			section.Page.Height = tmp;
		}
		public override bool GetSectionPropertyValue(Section section) {
			return section.Page.Landscape;
		}
	}
	#endregion
	#region PageMargins
	/// <summary>
	/// Plain mutable value type with four margins; as a struct, every assignment or return hands
	/// over an independent copy.
	/// </summary>
	public struct PageMargins {
		int left;
		int right;
		int top;
		int bottom;
		public int Left { get { return left; } set { left = value; } }
		public int Right { get { return right; } set { right = value; } }
		public int Top { get { return top; } set { top = value; } }
		public int Bottom { get { return bottom; } set { bottom = value; } }
	}
	#endregion
	#region SectionPageMarginsModifier
	public class SectionPageMarginsModifier : SectionPropertyModifier<PageMargins> {
		public SectionPageMarginsModifier(PageMargins value)
			: base(value) {
		}
		public override void ModifySection(Section section, SectionIndex sectionIndex) {
			SectionMargins margins = section.Margins;
			PageMargins newValue = NewValue;
			margins.Left = newValue.Left;
			margins.Right = newValue.Right;
			margins.Top = newValue.Top;
			margins.Bottom = newValue.Bottom;
		}
		/// <summary>
		/// Reading uses the actual left and right margins but the raw top and bottom, while
		/// ModifySection writes raw Left and Right, so a value read and written back can differ
		/// from the stored raw margins.
		/// </summary>
		public override PageMargins GetSectionPropertyValue(Section section) {
			SectionMargins margins = section.Margins;
			return new PageMargins {
				Left = margins.GetActualLeft(),
				Right = margins.GetActualRight(),
				Top = margins.Top,
				Bottom = margins.Bottom
			};
		}
	}
	#endregion
	#region SectionPaperKindAndSizeModifier
	public class SectionPaperKindAndSizeModifier : SectionPropertyModifier<DXPaperKind> {
		public SectionPaperKindAndSizeModifier(DXPaperKind value)
			: base(value) {
		}
		public override void ModifySection(Section section, SectionIndex sectionIndex) {
			SectionPage page = section.Page;
			page.PaperKind = NewValue;
			// For Custom only the kind changes and the current width and height stay as they were.
			if (NewValue != DXPaperKind.Custom) {
				// The standard paper size comes in twips and is converted to the document's model
				// units before it is stored.
				System.Drawing.Size size = PaperSizeCalculator.CalculatePaperSize(NewValue);
				DocumentModelUnitConverter unitConverter = section.DocumentModel.UnitConverter;
				// A landscape page keeps its dimensions swapped, so the stored width takes the
				// paper's height. Example: a paper of 12240 x 15840 twips on a landscape page is
				// stored as width 15840, height 12240 (before unit conversion).
				if (page.Landscape) {
					page.Height = unitConverter.TwipsToModelUnits(size.Width);
					page.Width = unitConverter.TwipsToModelUnits(size.Height);
				}
				else {
					page.Width = unitConverter.TwipsToModelUnits(size.Width);
					page.Height = unitConverter.TwipsToModelUnits(size.Height);
				}
			}
		}
		public override DXPaperKind GetSectionPropertyValue(Section section) {
			return section.Page.PaperKind;
		}
	}
	#endregion
	#region SectionLineNumberingStepAndRestartModifier
	public class SectionLineNumberingStepAndRestartModifier : SectionPropertyModifier<LineNumberingRestart> {
		public SectionLineNumberingStepAndRestartModifier(LineNumberingRestart value)
			: base(value) {
		}
		public override void ModifySection(Section section, SectionIndex sectionIndex) {
			section.LineNumbering.NumberingRestartType = NewValue;
			// Step 0 stands for no line numbering; any other restart type sets step 1, overwriting
			// any earlier step value.
			section.LineNumbering.Step = NewValue == LineNumberingRestart.None ? 0 : 1;
		}
		public override LineNumberingRestart GetSectionPropertyValue(Section section) {
			// A step of 0 or less reads as None whatever restart type is stored, which mirrors how
			// ModifySection encodes None.
			if (section.LineNumbering.Step > 0)
				return section.LineNumbering.NumberingRestartType;
			else
				return LineNumberingRestart.None;
		}
	}
	#endregion
	#region SectionLineNumberingModifier
	public class SectionLineNumberingModifier : MergedSectionPropertyModifier<LineNumberingInfo> {
		public SectionLineNumberingModifier(LineNumberingInfo newValue) : base(newValue) {
		}
		public override LineNumberingInfo GetSectionPropertyValue(Section section) {
			// A clone is returned rather than the live info, so values collected from sections and
			// later merged are separate from the section's own state.
			return section.LineNumbering.Info.Clone();
		}
		public override void ModifySection(Section section, SectionIndex sectionIndex) {
			// The whole info is replaced in one call, passing the line-numbering object's
			// batch-update change actions along.
			section.LineNumbering.ReplaceInfo(NewValue, section.LineNumbering.GetBatchUpdateChangeActions());
		}
		public override LineNumberingInfo Merge(LineNumberingInfo leftValue, LineNumberingInfo rightValue) {
			// Merge ignores the left value and copies the right one, so merging a run of sections
			// yields the last section's info; the copy keeps the result from sharing the right
			// object.
			LineNumberingInfo result = new LineNumberingInfo();
			result.CopyFrom(rightValue);
			return result;
		}
	}
	#endregion
	#region SectionPageSetupModifier
	public class SectionPageSetupModifier : MergedSectionPropertyModifier<PageSetupInfo> {
		public SectionPageSetupModifier(PageSetupInfo newValue)
			: base(newValue) {
		}
		/// <summary>
		/// Builds a snapshot from margins, page and general settings; every field is filled, none
		/// left unset.
		/// </summary>
		public override PageSetupInfo GetSectionPropertyValue(Section section) {
			PageSetupInfo result = new PageSetupInfo();
			SectionMargins margins = section.Margins;
			result.LeftMargin = margins.Left;
			result.Gutter = margins.Gutter;
			result.GutterPosition = margins.GetPageSetupGutterPosition();
			// MarginType and DifferentOddAndEvenPages come from document-wide settings, not from
			// the section, so every section reports the same value for them.
			result.MarginType = margins.PieceTable.DocumentModel.DocumentSettings.MirrorMargins ? Forms.MarginType.Mirrored : Forms.MarginType.Normal;
			result.RightMargin = margins.Right;
			result.TopMargin = margins.Top;
			result.BottomMargin = margins.Bottom;
			result.HeaderOffset = margins.HeaderOffset;
			result.FooterOffset = margins.FooterOffset;
			SectionPage page = section.Page;
			result.PaperWidth = page.Width;
			result.PaperHeight = page.Height;
			result.PaperKind = page.PaperKind;
			result.Landscape = page.Landscape;
			SectionGeneralSettings generalSettings = section.GeneralSettings;
			result.DifferentFirstPage = generalSettings.DifferentFirstPage;
			result.SectionStartType = generalSettings.StartType;
			result.SectionRightToLeft = generalSettings.RightToLeft;
			result.DifferentOddAndEvenPages = section.DocumentModel.DocumentSettings.DifferentOddAndEvenPages;
			result.SuppressEndnotes =generalSettings.SuppressEndnotes;
			return result;
		}
		/// <summary>
		/// Order of steps: orientation and paper kind first, then a width/height and margin
		/// rotation if the orientation flipped, then any explicit width, height and margins.
		/// Explicit values therefore win over the rotated ones, and fields left unset keep the
		/// rotated result.
		/// </summary>
		public override void ModifySection(Section section, SectionIndex sectionIndex) {
			SectionPage page = section.Page;
			bool landscape = page.Landscape;
			if (NewValue.Landscape != null)
				page.Landscape = NewValue.Landscape.Value;
			bool newLandscape = page.Landscape;
			if (NewValue.PaperKind != null)
				page.PaperKind = NewValue.PaperKind.Value;
			// landscape was captured before the update, so this compares the old orientation with
			// the one now on the page.
			if (landscape != newLandscape)
				ChangeOrientation(section, newLandscape);
			if (NewValue.PaperWidth != null)
				page.Width = NewValue.PaperWidth.Value;
			if (NewValue.PaperHeight != null)
				page.Height = NewValue.PaperHeight.Value;
			SectionMargins margins = section.Margins;
			if (NewValue.LeftMargin != null)
				margins.Left = NewValue.LeftMargin.Value;
			if (NewValue.Gutter != null)
				margins.Gutter = NewValue.Gutter.Value;
			// Top sets a document-wide flag; any other value clears it and sets the section's
			// gutter alignment, Right for Right and Left otherwise.
			if (NewValue.GutterPosition == Forms.GutterPosition.Top)
				margins.PieceTable.DocumentModel.DocumentSettings.GutterAtTop = true;
			else {
				margins.PieceTable.DocumentModel.DocumentSettings.GutterAtTop = false;
				margins.GutterAlignment = NewValue.GutterPosition == Forms.GutterPosition.Right ? SectionGutterAlignment.Right : SectionGutterAlignment.Left;
			}
			// Unlike most fields this one is not null-guarded and always writes the document-wide
			// mirror-margins setting.
			margins.PieceTable.DocumentModel.DocumentSettings.MirrorMargins = NewValue.MarginType == Forms.MarginType.Mirrored;
			if (NewValue.RightMargin != null)
				margins.Right = NewValue.RightMargin.Value;
			if (NewValue.TopMargin != null)
				margins.Top = NewValue.TopMargin.Value;
			if (NewValue.BottomMargin != null)
				margins.Bottom = NewValue.BottomMargin.Value;
			if (NewValue.HeaderOffset != null)
				margins.HeaderOffset = NewValue.HeaderOffset.Value;
			if (NewValue.FooterOffset != null)
				margins.FooterOffset = NewValue.FooterOffset.Value;
			SectionGeneralSettings generalSettings = section.GeneralSettings;
			if (NewValue.DifferentFirstPage != null)
				generalSettings.DifferentFirstPage = NewValue.DifferentFirstPage.Value;
			if (NewValue.SectionStartType != null)
				generalSettings.StartType = NewValue.SectionStartType.Value;
			if (NewValue.SectionRightToLeft != null)
				generalSettings.RightToLeft = NewValue.SectionRightToLeft.Value;
			// This writes a document-wide setting, so applying it to one section changes it for
			// all.
			if (NewValue.DifferentOddAndEvenPages != null)
				section.DocumentModel.DocumentSettings.DifferentOddAndEvenPages = NewValue.DifferentOddAndEvenPages.Value;
			if (NewValue.SuppressEndnotes != null)
				generalSettings.SuppressEndnotes = NewValue.SuppressEndnotes.Value;
		}
		/// <summary>
		/// Swaps page width and height and turns the margins a quarter turn. Example: L=1000,
		/// R=1200, T=1400, B=1600 going to landscape gives L=1400, R=1600, T=1200, B=1000; going
		/// back to portrait from there gives L=1000, R=1200, T=1400, B=1600 again.
		/// </summary>
		protected internal virtual void ChangeOrientation(Section section, bool landscape) {
			SectionPage page = section.Page;
			int tmpVal = page.Width;
			page.Width = page.Height;
			page.Height = tmpVal;
			SectionMargins margins = section.Margins;
			int actualLeft = margins.GetActualLeft();
			int actualRight = margins.GetActualRight();
			// The top comes from GetActualTop while the bottom uses the raw Bottom value.
			int topMargin = margins.GetActualTop();
			int bottomMargin = margins.Bottom;
			if (landscape) {
				margins.Left = topMargin;
				margins.Right = bottomMargin;
				margins.Top = actualRight;
				margins.Bottom = actualLeft;
			} else {
				margins.Left = bottomMargin;
				margins.Right = topMargin;
				margins.Top = actualLeft;
				margins.Bottom = actualRight;
			}
		}
		/// <summary>
		/// The apply-type fields are taken from the left value as they are; every other field is
		/// copied only when both sides are equal and otherwise left unset. Example: top margins
		/// 1440 and 1080 leave TopMargin unset, so ModifySection keeps each section's own top
		/// margin.
		/// </summary>
		public override PageSetupInfo Merge(PageSetupInfo leftValue, PageSetupInfo rightValue) {
			PageSetupInfo result = new PageSetupInfo();
			result.AvailableApplyType = leftValue.AvailableApplyType;
			result.ApplyType = leftValue.ApplyType;
			if (leftValue.Landscape == rightValue.Landscape)
				result.Landscape = leftValue.Landscape;
			if (leftValue.LeftMargin == rightValue.LeftMargin)
				result.LeftMargin = leftValue.LeftMargin;
			if (leftValue.Gutter == rightValue.Gutter)
				result.Gutter = leftValue.Gutter;
			if (leftValue.GutterPosition == rightValue.GutterPosition)
				result.GutterPosition = leftValue.GutterPosition;
			if (leftValue.MarginType == rightValue.MarginType)
				result.MarginType = leftValue.MarginType;
			if (leftValue.RightMargin == rightValue.RightMargin)
				result.RightMargin = leftValue.RightMargin;
			if (leftValue.TopMargin == rightValue.TopMargin)
				result.TopMargin = leftValue.TopMargin;
			if (leftValue.BottomMargin == rightValue.BottomMargin)
				result.BottomMargin = leftValue.BottomMargin;
			if (leftValue.HeaderOffset == rightValue.HeaderOffset)
				result.HeaderOffset = leftValue.HeaderOffset;
			if (leftValue.FooterOffset == rightValue.FooterOffset)
				result.FooterOffset = leftValue.FooterOffset;
			if (leftValue.PaperWidth == rightValue.PaperWidth)
				result.PaperWidth = leftValue.PaperWidth;
			if (leftValue.PaperHeight == rightValue.PaperHeight)
				result.PaperHeight = leftValue.PaperHeight;
			if (leftValue.PaperKind == rightValue.PaperKind)
				result.PaperKind = leftValue.PaperKind;
			if (leftValue.SectionStartType == rightValue.SectionStartType)
				result.SectionStartType = leftValue.SectionStartType;
			if (leftValue.SectionRightToLeft== rightValue.SectionRightToLeft)
				result.SectionRightToLeft = leftValue.SectionRightToLeft;
			if(leftValue.DifferentFirstPage == rightValue.DifferentFirstPage)
				result.DifferentFirstPage = leftValue.DifferentFirstPage;
			if(leftValue.DifferentOddAndEvenPages == rightValue.DifferentOddAndEvenPages)
				result.DifferentOddAndEvenPages = leftValue.DifferentOddAndEvenPages;
			if (leftValue.SuppressEndnotes == rightValue.SuppressEndnotes)
				result.SuppressEndnotes = leftValue.SuppressEndnotes;
			return result;
		}
	}
	#endregion
	#region SectionColumnsSetupModifier
	public class SectionColumnsSetupModifier : MergedSectionPropertyModifier<ColumnsInfoUI> {
		public SectionColumnsSetupModifier(ColumnsInfoUI newValue) : base(newValue) {
		}
		/// <summary>
		/// PageWidth is the usable width between the actual left and right margins. Example: 12240
		/// - (1800 + 1800) = 8640.
		/// </summary>
		public override ColumnsInfoUI GetSectionPropertyValue(Section section) {
			ColumnsInfoUI result = new ColumnsInfoUI {
				PageWidth = section.Page.Width - (section.Margins.GetActualLeft() + section.Margins.GetActualRight()),
				EqualColumnWidth = section.Columns.EqualWidthColumns
			};
			// Equal-width sections report the stored column count and widths computed from the
			// single spacing; other sections report one entry per stored column, with its width
			// and spacing copied.
			if (section.Columns.EqualWidthColumns)
				result.ChangeColumnCount(section.Columns.ColumnCount);
			else
				result.ChangeColumnCount(section.Columns.GetColumns().Count);
			if (section.Columns.EqualWidthColumns)
				result.CalculateUniformColumnsByColumnSpacing(section.Columns.Space);
			else {
				ColumnInfoCollection columnInfoList = section.Columns.GetColumns();
				for (int i = 0; i < result.ColumnCount; i++) {
					result.Columns[i].Width = columnInfoList[i].Width;
					result.Columns[i].Spacing = columnInfoList[i].Space;
				}
			}
			return result;
		}
		public override void ModifySection(Section section, SectionIndex sectionIndex) {
			// Raises the count so it is never below the number of stored columns; the early-return
			// test below compares the two.
			section.Columns.ColumnCount = Math.Max(section.Columns.ColumnCount, section.Columns.GetColumns().Count);
			// The old flag is captured before NewValue may overwrite it, because the early-return
			// test needs the previous state.
			bool oldEqualWidthColumns = section.Columns.EqualWidthColumns;
			ColumnInfoCollection columnInfoList = section.Columns.GetColumns();
			if (NewValue.EqualColumnWidth != null)
				section.Columns.EqualWidthColumns = NewValue.EqualColumnWidth.Value;
			// A count of zero or less is ignored and the current count stays.
			if (NewValue.ColumnCount != null && NewValue.ColumnCount.Value > 0)
				section.Columns.ColumnCount = NewValue.ColumnCount.Value;
			// Equal-width columns keep only one spacing, taken from the first requested column,
			// else from the first stored column; if both are empty, the spacing stays unchanged.
			if (section.Columns.EqualWidthColumns) {
				if (NewValue.Columns.Count > 0 && NewValue.Columns[0].Spacing != null)
					section.Columns.Space = NewValue.Columns[0].Spacing.Value;
				else if (columnInfoList.Count > 0)
					section.Columns.Space = columnInfoList[0].Space;
			}
			else {
				// Normalization works on a clone so NewValue is not changed by filling in missing
				// fields.
				ColumnsInfoUI normalizedColumnsInfoUI = NewValue.Clone();
				bool needNormalize = normalizedColumnsInfoUI.HasColumnsInfoUINull();
				if (needNormalize)
				{
					// With no requested count or no requested columns, a stored list that already
					// matches the count and a section that was not equal-width before, there is
					// nothing to rebuild and the existing custom columns are kept.
					if ((normalizedColumnsInfoUI.ColumnCount == null
						|| normalizedColumnsInfoUI.Columns.Count <= 0)
						&& columnInfoList.Count == section.Columns.ColumnCount
						&& !oldEqualWidthColumns)
						return;
					if (normalizedColumnsInfoUI.EqualColumnWidth == null)
						normalizedColumnsInfoUI.EqualColumnWidth = section.Columns.EqualWidthColumns;
					if (normalizedColumnsInfoUI.ColumnCount == null)
						normalizedColumnsInfoUI.ChangeColumnCount(section.Columns.ColumnCount);
					// Unset widths and spacings are filled as uniform columns based on the
					// section's current spacing.
					normalizedColumnsInfoUI.CalculateUniformColumnsByColumnSpacing(section.Columns.Space);
				}
				// The list is rebuilt with ColumnCount entries; each of the first ColumnCount UI
				// columns must have a width and spacing by now, since .Value on an unset nullable
				// throws InvalidOperationException.
				columnInfoList.Clear();
				for (int i = 0; i < section.Columns.ColumnCount; i++) {
					ColumnInfo ci = new ColumnInfo();
					ci.Width = normalizedColumnsInfoUI.Columns[i].Width.Value;
					ci.Space = normalizedColumnsInfoUI.Columns[i].Spacing.Value;
					columnInfoList.Add(ci);
				}
				section.Columns.SetColumns(columnInfoList);
			}
		}
		public override ColumnsInfoUI Merge(ColumnsInfoUI leftValue, ColumnsInfoUI rightValue) {
			// PageWidth takes the smaller of the two usable widths so the merged layout fits both
			// sections.
			ColumnsInfoUI result = new ColumnsInfoUI {
				AvailableApplyType = leftValue.AvailableApplyType,
				ApplyType = leftValue.ApplyType,
				PageWidth = Math.Min(leftValue.PageWidth, rightValue.PageWidth)
			};
			if (leftValue.EqualColumnWidth == rightValue.EqualColumnWidth)
				result.EqualColumnWidth = leftValue.EqualColumnWidth;
			if (leftValue.ColumnCount == rightValue.ColumnCount)
				result.ColumnCount = leftValue.ColumnCount;
			// Column details are copied only when both sides have exactly the agreed count and
			// every width and spacing matches; any mismatch returns the result with the count but
			// no per-column values.
			if (result.ColumnCount != null) {
				if (leftValue.Columns.Count != result.ColumnCount.Value)
					return result;
				if (rightValue.Columns.Count != result.ColumnCount.Value)
					return result;
				for (int i = 0; i < result.ColumnCount; i++) {
					if (leftValue.Columns[i].Width != rightValue.Columns[i].Width)
						return result;
					if (leftValue.Columns[i].Spacing != rightValue.Columns[i].Spacing)
						return result;
				}
				result.ChangeColumnCount(leftValue.ColumnCount.Value);
				for (int i = 0; i < result.ColumnCount; i++) {
					result.Columns[i].Width = leftValue.Columns[i].Width;
					result.Columns[i].Spacing = leftValue.Columns[i].Spacing;
				}
			}
			return result;
		}
	}
	#endregion
}
