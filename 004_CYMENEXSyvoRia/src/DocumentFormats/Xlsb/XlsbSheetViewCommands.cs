/*
 * Reads, applies and writes the sheet-view records of an XLSB worksheet. A views container holds
 * one or more view records. Each view is itself a container whose children are a pane record,
 * selection records, a pivot-selection block and its end record. Every command parses a fixed
 * binary layout in ReadCore and checks the parsed values against bounds. Execute then copies the
 * values onto the current worksheet's ActiveView inside BeginUpdate and EndUpdate. WriteCore
 * re-emits the same layout. The pane command sets ActivePaneType, and the selection command
 * compares against it, so the order in which those two execute decides which selection is applied.
 */
using System.Drawing;
using System.IO;
using CYMENEX.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    /// <summary>
    /// Outer container: 0x0089 opens a single view and 0x0086 ends the list of views.
    /// </summary>
    public class XlsbBeginWorksheetViewsCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x0089, typeof(XlsbBeginWorksheetViewCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x0086, typeof(XlsbEndCommand)));
            return commandFactory;
        }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }

    /// <summary>
    /// One sheet view. Its own fields fill a 30-byte body, and its factory accepts the pane
    /// (0x0097), selection (0x0098) and pivot-selection (0x0133) children until the 0x008A end
    /// record.
    /// </summary>
    public class XlsbBeginWorksheetViewCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x0097, typeof(XlsbPaneCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x0098, typeof(XlsbSelectionCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x0133, typeof(XlsbBeginSxSelectCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x008A, typeof(XlsbEndCommand)));
            return commandFactory;
        }

        public bool ShowBlocked { get; set; }
        public bool ShowFormulas { get; set; }
        public bool ShowGridlines { get; set; }
        public bool ShowHeadings { get; set; }
        public bool ShowZeroValues { get; set; }
        public bool RightToLeft { get; set; }
        public bool IsSelected { get; set; }
        public bool ShowRuler { get; set; }
        public bool ShowOutlinedSymbols { get; set; }
        public bool GridlinesHaveDefaultColor { get; set; }
        public bool HideMarginsHeadersFooters { get; set; }
        public SheetViewType ViewType { get; set; }
        public int ViewTopRow { get; set; }
        public int ViewLeftColumn { get; set; }
        public int GridlinesColorIndex { get; set; }
        public int SheetViewScale { get; set; }
        public int NormalViewScale { get; set; }
        public int PageBreakPreviewScale { get; set; }
        public int PageLayoutPreviewScale { get; set; }
        public int AssociatedWorkbookViewIndex { get; set; }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }

        /// <summary>
        /// Body layout: 2 bytes of flags, then 4 bytes each for view type, top row and left column,
        /// 1 byte of color index, 3 reserved bytes, four 2-byte zoom scales and a 4-byte view
        /// index. That totals 30 bytes, the value GetSize returns.
        /// </summary>
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            ushort flags = reader.ReadUInt16();
            ShowBlocked = (flags & 0x0001) != 0;
            ShowFormulas = (flags & 0x0002) != 0;
            ShowGridlines = (flags & 0x0004) != 0;
            ShowHeadings = (flags & 0x0008) != 0;
            ShowZeroValues = (flags & 0x0010) != 0;
            RightToLeft = (flags & 0x0020) != 0;
            IsSelected = (flags & 0x0040) != 0;
            ShowRuler = (flags & 0x0080) != 0;
            ShowOutlinedSymbols = (flags & 0x0100) != 0;
            GridlinesHaveDefaultColor = (flags & 0x0200) != 0;
            HideMarginsHeadersFooters = (flags & 0x0400) != 0;

            // The view type is read as unsigned and bounded to 0..2 before the enum cast.
            int viewType = (int)reader.ReadUInt32();
            CheckParameterBounds(viewType, 0, 2, "worksheet's view parameters", "view type");
            ViewType = (SheetViewType)viewType;

            ViewTopRow = reader.ReadInt32(); //range 0..1048575
            CheckParameterBounds(ViewTopRow, 0, 1048575, "worksheet's view parameters", "top row of the view");

            ViewLeftColumn = reader.ReadInt32(); //range 0..16383
            CheckParameterBounds(ViewLeftColumn, 0, 16383, "worksheet's view parameters", "left columnt of the view");

            // The palette index is used only when the 0x0200 flag says the gridlines do not have
            // the default color.
            GridlinesColorIndex = reader.ReadByte();
            reader.ReadByte(); //reserved1

            reader.ReadInt16(); //reserved2

            // The current zoom is passed through ValueInRange with bounds 10 and 400. Unlike the
            // three scales below, a stored 0 gets no replacement here.
            SheetViewScale = ValueInRange(reader.ReadUInt16(), 10, 400); //range 10..400

            // A stored 0 becomes 100. Any other value is passed through ValueInRange with bounds
            // 10 and 400. The same rule applies to the page-break and page-layout scales.
            NormalViewScale = reader.ReadUInt16();
            if (NormalViewScale == 0)
                NormalViewScale = 100;
            else
                NormalViewScale = ValueInRange(NormalViewScale, 10, 400);

            PageBreakPreviewScale = reader.ReadUInt16();
            if (PageBreakPreviewScale == 0)
                PageBreakPreviewScale = 100;
            else
                PageBreakPreviewScale = ValueInRange(PageBreakPreviewScale, 10, 400);

            PageLayoutPreviewScale = reader.ReadUInt16();
            if (PageLayoutPreviewScale == 0)
                PageLayoutPreviewScale = 100;
            else
                PageLayoutPreviewScale = ValueInRange(PageLayoutPreviewScale, 10, 400);

            AssociatedWorkbookViewIndex = (int)reader.ReadUInt32(); //range 0..(number of book views)
            // The upper bound is the number of workbook views already in the document model, so
            // the workbook views must be loaded before this record is read.
            CheckParameterBounds(AssociatedWorkbookViewIndex, 0, contentBuilder.DocumentModel.Properties.WorkbookWindowPropertiesList.Count,
                "worksheet's view parameters", "index of associated workbook's view");
        }

        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            ModelWorksheetView activeView = contentBuilder.CurrentWorksheet.ActiveView;
            activeView.BeginUpdate();
            try
            {
				activeView.ViewType = ViewType;
				activeView.WindowProtection = ShowBlocked;
				activeView.ShowFormulas = ShowFormulas;
				activeView.ShowGridlines = ShowGridlines;
				activeView.ShowRowColumnHeaders = ShowHeadings;
				activeView.ShowZeroValues = ShowZeroValues;
				activeView.RightToLeft = RightToLeft;
				activeView.TabSelected = IsSelected;
				activeView.ShowRuler = ShowRuler;
				activeView.ShowOutlineSymbols = ShowOutlinedSymbols;
				// The record stores a hide flag, while the model stores a show flag, so the value
				// is inverted.
				activeView.ShowWhiteSpace = !(HideMarginsHeadersFooters);

				// A custom gridline color is taken only when the index is valid in the stylesheet
				// palette. Otherwise GridlinesColor keeps its previous value.
				if (!GridlinesHaveDefaultColor)
				{
					if(contentBuilder.DocumentModel.StyleSheet.Palette.IsValidColorIndex(GridlinesColorIndex))
					{
						Color currentPaletteColor = contentBuilder.DocumentModel.StyleSheet.Palette[GridlinesColorIndex];
						// A palette entry with alpha 0 is made fully opaque while keeping its RGB.
						// For example, ARGB (0, 255, 0, 0) becomes (255, 255, 0, 0).
						if (currentPaletteColor.A == 0)
							currentPaletteColor = CYMENEX.Utils.DXColor.FromArgb(255, (int)currentPaletteColor.R, (int)currentPaletteColor.G, (int)currentPaletteColor.B);
						activeView.GridlinesColor = currentPaletteColor;
					}
				}

				// CellPosition takes the column first, then the row. The top-left cell is changed
				// only when the position differs from CellPosition.InvalidValue.
				CellPosition topLeftCell = new CellPosition(ViewLeftColumn, ViewTopRow);
				if (!topLeftCell.EqualsPosition(CellPosition.InvalidValue))
					activeView.TopLeftCell = topLeftCell;
				activeView.ZoomScale = SheetViewScale;
				activeView.ZoomScaleNormal = NormalViewScale;
				activeView.ZoomScaleSheetLayoutView = PageBreakPreviewScale;
				activeView.ZoomScalePageLayoutView = PageLayoutPreviewScale;
				activeView.WorkbookViewId = AssociatedWorkbookViewIndex;
			}
            finally
            {
                activeView.EndUpdate();
            }

            return XlsbCommandReturnCode.None;
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            ushort flags = 0;
            if (ShowBlocked)
                flags |= 0x0001;
            if (ShowFormulas)
                flags |= 0x0002;
            if (ShowGridlines)
                flags |= 0x0004;
            if (ShowHeadings)
                flags |= 0x0008;
            if (ShowZeroValues)
                flags |= 0x0010;
            if (RightToLeft)
                flags |= 0x0020;
            if (IsSelected)
                flags |= 0x0040;
            if (ShowRuler)
                flags |= 0x0080;
            if (ShowOutlinedSymbols)
                flags |= 0x0100;
            if (GridlinesHaveDefaultColor)
                flags |= 0x200;
            if (HideMarginsHeadersFooters)
                flags |= 0x0400;

            writer.Write(flags);
            writer.Write((uint)ViewType);
            writer.Write(ViewTopRow);
            writer.Write(ViewLeftColumn);
            writer.Write((byte)GridlinesColorIndex);
            writer.Write((byte)0); //reserved1
            writer.Write((short)0); //reserved2
            writer.Write((ushort)SheetViewScale);
            writer.Write((ushort)NormalViewScale);
            writer.Write((ushort)PageBreakPreviewScale);
            writer.Write((ushort)PageLayoutPreviewScale);
            writer.Write((uint)AssociatedWorkbookViewIndex);
        }

        protected override int GetSize()
        {
            return 30;
        }
    }

    /// <summary>
    /// Pane split and freeze settings for the enclosing view. It uses a fixed 29-byte body: two
    /// doubles, three 32-bit values and one flag byte.
    /// </summary>
    public class XlsbPaneCommand : XlsbCommandBase
    {
        public XlsbPaneCommand()
        {
        }

        public double HorizontalSplit { get; set; }
        public double VerticalSplit { get; set; }
        public int TopRowOfLowerRightPane { get; set; }
        public int LeftColumnOfLowerRightPane { get; set; }
        public ViewPaneType ActivePane { get; set; }
        public ViewSplitState SplitState { get; set; }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }

        /// <summary>
        /// The meaning of the two doubles depends on the freeze flags read at the end. For a plain
        /// split they hold positions that Execute converts from twips. For frozen panes they hold
        /// the number of frozen rows and columns.
        /// </summary>
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            HorizontalSplit = reader.ReadDouble();
            VerticalSplit = reader.ReadDouble();

            TopRowOfLowerRightPane = reader.ReadInt32();
            CheckParameterBounds(TopRowOfLowerRightPane, 0, 1048575,
                "row of the upper left visible cell in the lower right pane");
            LeftColumnOfLowerRightPane = reader.ReadInt32();
            CheckParameterBounds(LeftColumnOfLowerRightPane, 0, 16383,
                "column of the upper left visible cell in the lower right pane");

            int activePane = (int)reader.ReadUInt32();
            CheckParameterBounds(activePane, 0, 3, "the active pane");
            // The 0..3 check runs before the byte cast, so the value passed to CodeToPaneType fits
            // in a byte.
            ActivePane = ViewPaneTypeHelper.CodeToPaneType((byte)activePane);

            byte flags = reader.ReadByte();
            bool isFrozen = (flags & 0x01) != 0;
            bool isFrozenNoSplit = (flags & 0x02) != 0;

            // Neither bit set gives Split. Bit 0x02 gives Frozen whether or not 0x01 is set, and
            // 0x01 alone gives FrozenSplit. WriteCore writes 0x03 for Frozen and 0x01 for
            // FrozenSplit, so reading its output yields the same state.
            if (!isFrozen && !isFrozenNoSplit)
                SplitState = ViewSplitState.Split;
            else
            {
                if (isFrozenNoSplit)
                {
                    SplitState = ViewSplitState.Frozen;
                }
                else
                    SplitState = ViewSplitState.FrozenSplit;

                // Only frozen states bound the split values as row and column counts. The int
                // casts drop any fraction before the check.
                CheckParameterBounds((int)HorizontalSplit , 0, 1048575, "number of rows in the frozen panes");
                CheckParameterBounds((int)VerticalSplit, 0, 16383, "number of columns in the frozen panes");
            }
        }

        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            DocumentModel documentModel = contentBuilder.DocumentModel;
            ModelWorksheetView activeView = contentBuilder.CurrentWorksheet.ActiveView;
            activeView.BeginUpdate();
            try
            {
                activeView.ActivePaneType = ActivePane;
                activeView.SplitState = SplitState;
                activeView.SplitTopLeftCell = new CellPosition(LeftColumnOfLowerRightPane, TopRowOfLowerRightPane);

                // A split stores twips, which are converted to model units. Frozen states store
                // counts, which are used as they are. For example, Frozen with HorizontalSplit 3.0
                // sets HorizontalSplitPosition to 3.
                if (activeView.SplitState == ViewSplitState.Split)
                {
                    activeView.HorizontalSplitPosition = documentModel.UnitConverter.TwipsToModelUnits((int)HorizontalSplit);
                    activeView.VerticalSplitPosition = documentModel.UnitConverter.TwipsToModelUnits((int)VerticalSplit);
                }
                else
                {
                    activeView.HorizontalSplitPosition = (int)HorizontalSplit;
                    activeView.VerticalSplitPosition = (int)VerticalSplit;
                }
            }
            finally
            {
                activeView.EndUpdate();
            }

            return XlsbCommandReturnCode.None;
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            byte flags = 0;
            switch (SplitState)
            {
                case ViewSplitState.Split:
                    break;
                case ViewSplitState.Frozen:
                    flags |= 0x01 | 0x02;
                    break;
                case ViewSplitState.FrozenSplit:
                    flags |= 0x01;
                    break;
            }

            // The pane code is computed through ViewPaneTypeHelper, which is also the helper
            // ReadCore uses for decoding.
            int activePane = ViewPaneTypeHelper.PaneTypeToCode(ActivePane);

            writer.Write(HorizontalSplit);
            writer.Write(VerticalSplit);
            writer.Write(TopRowOfLowerRightPane);
            writer.Write(LeftColumnOfLowerRightPane);
            writer.Write((uint)activePane);
            writer.Write(flags);
        }

        protected override int GetSize()
        {
            return 29;
        }
    }

    /// <summary>
    /// Selection for one pane of the view: the pane, the active cell, the index of the range that
    /// holds the active cell, and the list of selected ranges. The fixed part is 16 bytes, followed
    /// by the range list.
    /// </summary>
    public class XlsbSelectionCommand : XlsbCommandBase
    {
        public XlsbSelectionCommand()
        {
        }

        public ViewPaneType ActivePane { get; set; }

        public int ActiveCellRow  { get; set; }

        public int ActiveCellColumn  { get; set; }

        public int ActiveRangeIndex  { get; set; }

        public UncheckedSqRfx Ranges { get; set; }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }

        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            int activePane = (int)reader.ReadUInt32();
            CheckParameterBounds(activePane, 0, 3, "the active pane");
            // Maps codes 0..3 to panes: 0 is BottomRight, 1 TopRight, 2 BottomLeft and 3 TopLeft.
            // The default branch also yields TopLeft.
            switch (activePane)
            {
                case 0: ActivePane = ViewPaneType.BottomRight; break;
                case 1: ActivePane = ViewPaneType.TopRight; break;
                case 2: ActivePane = ViewPaneType.BottomLeft; break;
                case 3: ActivePane = ViewPaneType.TopLeft; break;
                default: ActivePane = ViewPaneType.TopLeft; break;
            }

            ActiveCellRow = reader.ReadInt32();
            CheckParameterBounds(ActiveCellRow, 0, 1048575, "row of the active cell");
            ActiveCellColumn = reader.ReadInt32();
            CheckParameterBounds(ActiveCellColumn, 0, 16383, "column of the active cell");

            // The range index can be bounded only after the range list is read, because its upper
            // bound is RangeCount.
            ActiveRangeIndex = (int)reader.ReadUInt32();

            Ranges = UncheckedSqRfx.FromStream(reader);
            CheckParameterBounds(Ranges.RangeCount, 0, 32767, "ranges within the selection", "ranges count");
            CheckParameterBounds(ActiveRangeIndex, 0, Ranges.RangeCount, "range containing active cell of selection", "range index");

        }

        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            ModelWorksheetView activeView = contentBuilder.CurrentWorksheet.ActiveView;
            // A selection is applied only when its pane equals the view's ActivePaneType, which
            // XlsbPaneCommand.Execute sets. Selections recorded for the other panes are skipped.
            if (ActivePane == activeView.ActivePaneType)
            {
                // With an empty range list, the selection itself is left unchanged, but the active
                // range index is still set.
                if (Ranges.RangeCount > 0)
                {
                    CellRangeBase selectedRange = Ranges.ToCellRangeBase(contentBuilder.CurrentWorksheet);
                    CellPosition topLeftCell = new CellPosition(ActiveCellColumn, ActiveCellRow);
                    contentBuilder.CurrentWorksheet.Selection.SetSelectionCore(topLeftCell, selectedRange, true);
                }
                contentBuilder.CurrentWorksheet.Selection.SetActiveRangeIndex(ActiveRangeIndex);
            }

            return XlsbCommandReturnCode.None;
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            // Inverse of the mapping in ReadCore. A pane with no matching case keeps -1, and the
            // uint cast writes that as 0xFFFFFFFF.
            int activePane = -1;
            switch (ActivePane)
            {
                case ViewPaneType.TopLeft: activePane = 3; break;
                case ViewPaneType.BottomLeft: activePane = 2; break;
                case ViewPaneType.BottomRight: activePane = 0; break;
                case ViewPaneType.TopRight: activePane = 1; break;
            }
            writer.Write((uint)activePane);
            writer.Write(ActiveCellRow);
            writer.Write(ActiveCellColumn);
            writer.Write(ActiveRangeIndex);
            Ranges.Write(writer);
        }

        protected override int GetSize()
        {
            // 16 bytes for pane, row, column and range index, plus the size the range list
            // reports.
            return 16 + Ranges.GetSize();
        }
    }
}
