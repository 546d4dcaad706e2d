/*
 * Reads a worksheet's options element from an XML Spreadsheet 2003 document into the current
 * worksheet's view, print setup, protection and properties. A static table maps each child element
 * name to a handler, and each handler returns the destination that reads that child. Simple flags
 * are written straight into the model as children are read. Zoom, freeze state, split positions,
 * visible cells and the active-pane selection are first gathered on this object or on the
 * importer. ProcessElementOpen resets that state and begins a print-setup update;
 * ProcessElementClose resolves the gathered values against each other, applies them, ends the
 * update and zeroes the importer fields for the next worksheet.
 */
using System;
using System.Xml;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003
{
	#region WorksheetOptionsDestination
	public class WorksheetOptionsDestination : ElementDestination<XmlSpreadsheet2003Importer>
	{
		#region Static Fields
		/// <summary>
		/// Built once and shared by every instance, so handlers are static and reach per-instance
		/// state through GetThis.
		/// </summary>
		static readonly ElementHandlerTable<XmlSpreadsheet2003Importer> handlerTable = CreateElementHandlerTable();
		#endregion
		#region Fields
		/// <summary>
		/// Cached from the current worksheet in ProcessElementOpen; stays between BeginUpdate there
		/// and EndUpdate in ProcessElementClose.
		/// </summary>
		PrintSetup printSetup;
		/// <summary>
		/// Cached in ProcessElementOpen so the Allow* handlers can clear individual lock flags on
		/// it.
		/// </summary>
		WorksheetProtectionOptions protectionOptions;
		#endregion

		/// <summary>
		/// Child names not added here get no handler from this table, so adding support for a new
		/// option means adding both a handler method and an entry.
		/// </summary>
		static ElementHandlerTable<XmlSpreadsheet2003Importer> CreateElementHandlerTable()
		{
			ElementHandlerTable<XmlSpreadsheet2003Importer> result = new ElementHandlerTable<XmlSpreadsheet2003Importer>();
			result.Add("PageSetup", OnPageSetup);
			result.Add("FitToPage", OnFitToPage);
			result.Add("Selected", OnSelected);
			result.Add("SplitHorizontal", OnSplitHorizontal);
			result.Add("SplitVertical", OnSplitVertical);
			result.Add("FreezePanes", OnFreezePanes);
			result.Add("FrozenNoSplit", OnFrozenNoSplit);
			result.Add("ProtectObjects", OnProtectObjects);
			result.Add("ProtectScenarios", OnProtectScenarios);
			result.Add("ActivePane", OnActivePane);
			result.Add("TopRowVisible", OnTopRowVisible);
			result.Add("Panes", OnPanes);
			result.Add("TopRowBottomPane", OnTopRowBottomPane);
			result.Add("LeftColumnRightPane", OnLeftColumnRightPane);
			result.Add("Print", OnPrint);
			result.Add("DoNotDisplayGridlines", OnDoNotDisplayGridlines);
			result.Add("DoNotDisplayHeadings", OnDoNotDisplayHeadings);
			result.Add("DoNotDisplayOutline", OnDoNotDisplayOutline);
			result.Add("DoNotDisplayZeros", OnDoNotDisplayZeros);
			result.Add("DisplayRightToLeft", OnDisplayRightToLeft);
			result.Add("DisplayFormulas", OnDisplayFormulas);
			result.Add("DisplayPageBreak", OnDisplayPageBreak);
			result.Add("GridlineColorIndex", OnGridlineColorIndex);
			result.Add("LeftColumnVisible", OnLeftColumnVisible);
			result.Add("Visible", OnVisible);
			result.Add("AllowFormatCells", OnAllowFormatCells);
			result.Add("AllowSizeCols", OnAllowSizeCols);
			result.Add("AllowSizeRows", OnAllowSizeRows);
			result.Add("AllowInsertCols", OnAllowInsertCols);
			result.Add("AllowInsertRows", OnAllowInsertRows);
			result.Add("AllowInsertHyperlinks", OnAllowInsertHyperlinks);
			result.Add("AllowDeleteCols", OnAllowDeleteCols);
			result.Add("AllowDeleteRows", OnAllowDeleteRows);
			result.Add("AllowSort", OnAllowSort);
			result.Add("AllowFilter", OnAllowFilter);
			result.Add("AllowUsePivotTables", OnAllowUsePivotTables);
			result.Add("EnableSelection", OnEnableSelection);
			result.Add("Zoom", OnZoom);
			result.Add("PageBreakZoom", OnPageBreakZoom);
			result.Add("ShowPageBreakZoom", OnShowPageBreakZoom);
			result.Add("TabColorIndex", OnTabColorIndex);
			result.Add("TransitionExpressionEvaluation", OnTransitionExpressionEvaluation);
			result.Add("TransitionFormulaEntry", OnTransitionFormulaEntry);
			result.Add("CodeName", OnCodeName);
			result.Add("ApplyAutomaticOutlineStyles", OnApplyAutomaticOutlineStyles);
			result.Add("NoSummaryRowsBelowDetail", OnNoSummaryRowsBelowDetail);
			result.Add("NoSummaryColumnsRightDetail", OnNoSummaryColumnsRightDetail);
			result.Add("FilterOn", OnFilterOn);
			return result;
		}

		/// <summary>
		/// Casts the top of the importer's destination stack, so it only returns this object while
		/// no child destination has been pushed above it; calling it at any other time gives a
		/// failing cast.
		/// </summary>
		static WorksheetOptionsDestination GetThis(XmlSpreadsheet2003Importer importer)
		{
			return (WorksheetOptionsDestination)importer.PeekDestination();
		}
		static Destination OnPageSetup(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new PageSetupDestination(importer, GetThis(importer).printSetup);
		}
		/// <summary>
		/// The element named SplitHorizontal fills the importer's VerticalSplitPosition. A negative
		/// value is ignored and leaves the previous value, which is 0 after the reset at the end of
		/// the previous close.
		/// </summary>
		static Destination OnSplitHorizontal(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new IntegerValueTagDestination(importer, value =>
			{
				if (value >= 0)
					importer.VerticalSplitPosition = value;
				return true;
			});
		}
		/// <summary>
		/// Mirror of OnSplitHorizontal: SplitVertical fills HorizontalSplitPosition, and negative
		/// values are skipped.
		/// </summary>
		static Destination OnSplitVertical(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new IntegerValueTagDestination(importer, delegate(int value)
			{
				if (value >= 0)
					importer.HorizontalSplitPosition = value;
				return true;
			});
		}
		static Destination OnSelected(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, delegate()
			{
				importer.CurrentWorksheet.ActiveView.TabSelected = true;
			});
		}
		/// <summary>
		/// Only records that the element appeared; its content is not read. The split state itself
		/// is decided in ProcessElementClose together with FreezeNoSplit.
		/// </summary>
		static Destination OnFreezePanes(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			GetThis(importer).FreezePanes = true;
			return new EmptyDestination<XmlSpreadsheet2003Importer>(importer);
		}
		static Destination OnFrozenNoSplit(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			GetThis(importer).FreezeNoSplit = true;
			return new EmptyDestination<XmlSpreadsheet2003Importer>(importer);
		}
		/// <summary>
		/// Writes to the print setup cached on open, which is inside its BeginUpdate/EndUpdate
		/// pair.
		/// </summary>
		static Destination OnFitToPage(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).printSetup.FitToPage = true);
		}
		static Destination OnProtectObjects(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new OnOffValueTagDestination(importer, value =>
			{
				importer.CurrentWorksheet.Properties.Protection.ObjectsLocked = value;
				return true;
			}, true);
		}
		static Destination OnProtectScenarios(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new OnOffValueTagDestination(importer, value =>
				{
					importer.CurrentWorksheet.Properties.Protection.ScenariosLocked = value;
					return true;
				}, true);
		}
		static Destination OnPanes(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new PanesDestination(importer);
		}
		static Destination OnActivePane(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new ActivePaneDestination(importer);
		}
		/// <summary>
		/// Stored on the importer rather than the view; ProcessElementClose pairs it with
		/// LeftColumnVisible to build the top-left cell.
		/// </summary>
		static Destination OnTopRowVisible(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new IntegerValueTagDestination(importer, value =>
			{
				importer.TopRowVisible = value;
				return true;
			});
		}
		static Destination OnTopRowBottomPane(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new IntegerValueTagDestination(importer, value =>
			{
				importer.TopRowBottomPane = value;
				return true;
			});
		}
		static Destination OnLeftColumnRightPane(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new IntegerValueTagDestination(importer, value =>
			{
				importer.LeftColumnRightPane = value;
				return true;
			});
		}
		static Destination OnPrint(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new PrintDestination(importer);
		}
		static Destination OnDoNotDisplayGridlines(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.ActiveView.ShowGridlines = false);
		}
		static Destination OnDoNotDisplayHeadings(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.ActiveView.ShowRowColumnHeaders = false);
		}
		static Destination OnDoNotDisplayOutline(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.ActiveView.ShowOutlineSymbols = false);
		}
		static Destination OnDoNotDisplayZeros(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.ActiveView.ShowZeroValues = false);
		}
		static Destination OnDisplayRightToLeft(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.ActiveView.RightToLeft = true);
		}
		static Destination OnDisplayFormulas(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.ActiveView.ShowFormulas = true);
		}
		/// <summary>
		/// An index the palette rejects is ignored and the gridline color keeps its previous value.
		/// </summary>
		static Destination OnGridlineColorIndex(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new IntegerValueTagDestination(importer, value =>
			{
				if (importer.DocumentModel.StyleSheet.Palette.IsValidColorIndex(value))
				{
					System.Drawing.Color dxColor = importer.DocumentModel.StyleSheet.Palette[value];
					// A palette entry with zero alpha would be invisible, so it is forced opaque
					// with the same RGB; for example ARGB (0, 128, 128, 128) becomes (255, 128,
					// 128, 128).
					if (dxColor.A == 0)
						dxColor = DXColor.FromArgb(255, dxColor.R, dxColor.G, dxColor.B);
					importer.CurrentWorksheet.ActiveView.GridlinesColor = dxColor;
				}
				return true;
			});
		}
		static Destination OnLeftColumnVisible(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new IntegerValueTagDestination(importer, value =>
			{
				importer.LeftColumnVisible = value;
				return true;
			});
		}
		static Destination OnVisible(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new VisibleDestination(importer);
		}
		static Destination OnDisplayPageBreak(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.ActiveView.ShowPageBreaks = true);
		}
		/// <summary>
		/// Each Allow* element clears one lock flag on the cached protection options, so an absent
		/// element leaves that flag as it already was.
		/// </summary>
		static Destination OnAllowFormatCells(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.FormatCellsLocked = false);
		}
		static Destination OnAllowSizeCols(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.FormatColumnsLocked = false);
		}
		static Destination OnAllowSizeRows(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.FormatRowsLocked = false);
		}
		static Destination OnAllowInsertCols(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.InsertColumnsLocked = false);
		}
		static Destination OnAllowInsertRows(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.InsertRowsLocked = false);
		}
		static Destination OnAllowInsertHyperlinks(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.InsertHyperlinksLocked = false);
		}
		static Destination OnAllowDeleteCols(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.DeleteColumnsLocked = false);
		}
		static Destination OnAllowDeleteRows(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.DeleteRowsLocked = false);
		}
		static Destination OnAllowSort(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.SortLocked = false);
		}
		static Destination OnAllowFilter(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.AutoFiltersLocked = false);
		}
		static Destination OnAllowUsePivotTables(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => GetThis(importer).protectionOptions.PivotTablesLocked = false);
		}
		/// <summary>
		/// Only two values are recognised: NoSelection locks selection of both locked and unlocked
		/// cells, while UnlockedCells locks only selection of locked cells. Any other value changes
		/// nothing.
		/// </summary>
		static Destination OnEnableSelection(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new StringValueTagDestination(importer, delegate(string value)
			{
				switch (value)
				{
					case "NoSelection":
						importer.CurrentWorksheet.Properties.Protection.SelectLockedCellsLocked = true;
						importer.CurrentWorksheet.Properties.Protection.SelectUnlockedCellsLocked = true;
						break;
					case "UnlockedCells":
						importer.CurrentWorksheet.Properties.Protection.SelectLockedCellsLocked = true;
						break;
                }
				return true;
			});
		}
		static Destination OnZoom(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			// The instance is taken here, while this destination is still on top of the stack, and
			// captured by the callback.
			WorksheetOptionsDestination optionsDestination = GetThis(importer);
			return new IntegerValueTagDestination(importer, value =>
			{
				// Out-of-range values fall back to 100, so 5 or 500 become 100 while 10 and 400
				// are kept. Because a read value is therefore never 0, Zoom > 0 in
				// ProcessElementClose means the element was present.
				if ((value < 10) || (value > 400))
					value = 100;
				optionsDestination.Zoom = value;
				return true;
			});
		}
		/// <summary>
		/// Same capture and 10–400 range rule as OnZoom, stored in PageBreakZoom.
		/// </summary>
		static Destination OnPageBreakZoom(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			WorksheetOptionsDestination optionsDestination = GetThis(importer);
			return new IntegerValueTagDestination(importer, value =>
			{
				if ((value < 10) || (value > 400))
					value = 100;
				optionsDestination.PageBreakZoom = value;
				return true;
			});
		}
		/// <summary>
		/// Switches the view type while children are read; ProcessElementClose checks this view
		/// type to decide which zoom property each stored zoom goes to.
		/// </summary>
		static Destination OnShowPageBreakZoom(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.ActiveView.ViewType = SheetViewType.PageBreakPreview);
		}
		/// <summary>
		/// A tab color is always assigned: with an index the palette rejects, the cache index of a
		/// ColorModelInfo without a ColorIndex set is stored instead.
		/// </summary>
		static Destination OnTabColorIndex(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new IntegerValueTagDestination(importer, value =>
			{
				ColorModelInfoCache cache = importer.DocumentModel.Cache.ColorModelInfoCache;
				ColorModelInfo info = new ColorModelInfo();
				if (importer.DocumentModel.StyleSheet.Palette.IsValidColorIndex(value))
					info.ColorIndex = value;
				importer.CurrentWorksheet.Properties.TabColorIndex = cache.GetItemIndex(info);
				return true;
			});
		}
		static Destination OnTransitionExpressionEvaluation(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.Properties.TransitionOptions.TransitionFormulaEvaluation = true);
		}
		static Destination OnTransitionFormulaEntry(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.Properties.TransitionOptions.TransitionFormulaEntry = true);
		}
		/// <summary>
		/// A null or empty name leaves the existing code name; a name CodeNameHelper rejects is
		/// replaced by its cleaned-up form before being stored.
		/// </summary>
		static Destination OnCodeName(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new StringValueTagDestination(importer, value =>
			{
				if (!String.IsNullOrEmpty(value))
				{
					if (!CodeNameHelper.IsValidCodeName(value))
						value = CodeNameHelper.CleanUp(value);
					importer.CurrentWorksheet.Properties.CodeName = value;
				}
				return true;
			});
		}
		static Destination OnApplyAutomaticOutlineStyles(XmlSpreadsheet2003Importer importer, XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.Properties.GroupAndOutlineProperties.ApplyStyles = true);
		}
		/// <summary>
		/// These outline options are written directly into the worksheet's group and outline
		/// properties as each child element is read.
		/// </summary>
		static Destination OnNoSummaryRowsBelowDetail(XmlSpreadsheet2003Importer importer, System.Xml.XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.Properties.GroupAndOutlineProperties.ShowRowSumsBelow = false);
		}
		static Destination OnNoSummaryColumnsRightDetail(XmlSpreadsheet2003Importer importer, System.Xml.XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.Properties.GroupAndOutlineProperties.ShowColumnSumsRight = false);
		}
		static Destination OnFilterOn(XmlSpreadsheet2003Importer importer, System.Xml.XmlReader reader)
		{
			return new TogglePropertyDestination(importer, () => importer.CurrentWorksheet.Properties.FilterMode = true);
		}
		#region properties
		public WorksheetOptionsDestination(XmlSpreadsheet2003Importer importer) : base(importer)
		{
		}
		Worksheet Worksheet { get { return Importer.CurrentWorksheet; } }
		/// <summary>
		/// Zero means not read; the handlers only store values from 10 to 400.
		/// </summary>
		public int Zoom { get; set; }
		public int PageBreakZoom { get; set; }
		public bool FreezePanes { get; set; }
		public bool FreezeNoSplit { get; set; }
		protected override ElementHandlerTable<XmlSpreadsheet2003Importer> ElementHandlerTable { get { return handlerTable; } }
		#endregion

		/// <summary>
		/// Resets state left by a previous worksheet's options element, because one instance's
		/// fields would otherwise carry over.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader)
		{
			Zoom = 0;
			PageBreakZoom = 0;
			FreezePanes = false;
			FreezeNoSplit = false;
			this.printSetup = Worksheet.PrintSetup;
			this.protectionOptions = Worksheet.Properties.Protection;
			Importer.ActivePaneSelection.Reset();
			// Paired with EndUpdate in ProcessElementClose; every handler that touches printSetup
			// runs between the two calls.
			this.printSetup.BeginUpdate();
		}

		/// <summary>
		/// Runs after all children are read, so values that depend on each other are resolved
		/// regardless of their order in the input.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader)
		{
			ModelWorksheetView view = Worksheet.ActiveView;
			// In page break preview the page-break zoom becomes the current ZoomScale and the
			// plain zoom is kept as ZoomScaleNormal. Otherwise Zoom is the current scale and
			// PageBreakZoom goes to ZoomScaleSheetLayoutView. For example, Zoom 75 and
			// PageBreakZoom 60 with ShowPageBreakZoom give ZoomScale 60 and ZoomScaleNormal 75.
			if (view.ViewType == SheetViewType.PageBreakPreview)
			{
				if (PageBreakZoom > 0)
					view.ZoomScale = PageBreakZoom;
				if (Zoom > 0)
					view.ZoomScaleNormal = Zoom;
			}
			else
			{
				if (Zoom > 0)
					view.ZoomScale = Zoom;
				if (PageBreakZoom > 0)
					view.ZoomScaleSheetLayoutView = PageBreakZoom;
			}
			// FreezePanes alone gives FrozenSplit, FreezePanes with FrozenNoSplit gives Frozen,
			// and without FreezePanes the state is Split even if FrozenNoSplit was present.
			if (FreezePanes)
				view.SplitState = FreezeNoSplit ? ViewSplitState.Frozen : ViewSplitState.FrozenSplit;
			else
				view.SplitState = ViewSplitState.Split;
			// Only a plain split converts the stored positions from twips to model units.
			if (view.SplitState == ViewSplitState.Split)
			{
				view.VerticalSplitPosition = Worksheet.Workbook.UnitConverter.TwipsToModelUnits(Importer.VerticalSplitPosition);
				view.HorizontalSplitPosition = Worksheet.Workbook.UnitConverter.TwipsToModelUnits(Importer.HorizontalSplitPosition);
			}
			else
			{
				// In either frozen state the stored positions are passed to the view unconverted.
				view.VerticalSplitPosition = Importer.VerticalSplitPosition;
				view.HorizontalSplitPosition = Importer.HorizontalSplitPosition;
			}
			// CellPosition takes the column first, then the row; the view keeps its current
			// top-left cell when the pair equals CellPosition.InvalidValue.
			CellPosition topLeftCell = new CellPosition(Importer.LeftColumnVisible, Importer.TopRowVisible);
			if (!topLeftCell.EqualsPosition(CellPosition.InvalidValue))
				view.TopLeftCell = topLeftCell;

			// The second pane's top-left cell comes from LeftColumnRightPane and TopRowBottomPane;
			// when it equals CellPosition.InvalidValue, SplitTopLeftCell is left as it was.
			CellPosition pane2TopLeftCell = new CellPosition(Importer.LeftColumnRightPane, Importer.TopRowBottomPane);
			if (!pane2TopLeftCell.EqualsPosition(CellPosition.InvalidValue))
				view.SplitTopLeftCell = pane2TopLeftCell;

			// The active cell is resolved against the second pane's top-left cell, which is passed
			// even when it equals CellPosition.InvalidValue and was not applied to the view.
			CellPosition activeCell = Importer.ActivePaneSelection.GetActiveCell(pane2TopLeftCell);
			CellRangeBase range = Importer.ActivePaneSelection.RangeSelection;
			// With a range, a valid active cell keeps the range and sets that cell active;
			// otherwise the range alone is applied. With no range, a valid active cell becomes a
			// one-cell selection, and with neither the selection is left untouched.
			if (range != null)
			{
				if (activeCell.IsValid)
					Worksheet.Selection.SetSelectionCore(activeCell, range, true);
				else
					Worksheet.Selection.SetSelection(range);
			}
			else
			{
				if (activeCell.IsValid)
					Worksheet.Selection.SetSelectionCore(activeCell, new CellRange(Worksheet, activeCell, activeCell), true);
			}
			// Ends the update begun in ProcessElementOpen, after all print-setup writes from the
			// children.
			printSetup.EndUpdate();
			// The importer outlives this destination, so these fields are zeroed here; otherwise
			// the next worksheet would inherit this sheet's visible cells and split positions.
			Importer.TopRowVisible = 0;
			Importer.LeftColumnVisible = 0;
			Importer.LeftColumnRightPane = 0;
			Importer.TopRowBottomPane = 0;
			Importer.VerticalSplitPosition = 0;
			Importer.HorizontalSplitPosition = 0;
		}
	}
	#endregion
}
