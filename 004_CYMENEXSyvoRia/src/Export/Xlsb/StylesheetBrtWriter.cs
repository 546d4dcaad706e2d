/*
 * Writes the workbook stylesheet as a sequence of binary XLSB records, nested through paired
 * BeginCommand and EndCommand calls. WriteContentCore opens one stylesheet block and writes its
 * sections in a fixed order: number formats, fonts, fills, borders, style XFs, cell XFs, styles,
 * differential formats, table styles, palette, and then the slicer and timeline extensions. Each
 * section iterates an index table prepared by the exporter's ExportStyleSheet, resolves each key
 * against the document model's caches, and copies the fields onto a record. Every Begin must be
 * matched by an End in the same method, or the records that follow land at the wrong nesting
 * depth.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb.Internal;
using CYMENEX.SyvoRia.DocumentFormats.OpenXml.Export.Xlsx.Internal;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using System.Drawing;
using CYMENEX.SyvoRia.Export.OpenXml;

namespace CYMENEX.SyvoRia.Export.Xlsb {
	/// <summary>
	/// Writes the stylesheet part's records through the shared begin, end and write helpers of
	/// BrtWriterBase.
	/// </summary>
	public class StylesheetBrtWriter : BrtWriterBase {
		public StylesheetBrtWriter(BinaryWriter streamWriter, XlsbExporter exporter)
			: base(streamWriter, exporter) {
		}
		protected override XlsbBeginCommand GetInitialCommand() {
			return new XlsbStylesInitialCommand();
		}
		protected override void WriteContentCore() {
			// Every section below is written inside this one stylesheet block; the final
			// EndCommand closes it.
			BeginCommand(new XlsbBeginStyleSheetCommand());
			WriteNumberFormats();
			WriteFonts();
			WriteFills();
			WriteBorders();
			WriteCellStylesXFs();
			WriteCellXFs();
			WriteStyles();
			WriteDifferentialFormats();
			WriteTableStyles();
			WriteColorPalette();
			WriteFrt();
			EndCommand();
		}
		/// <summary>
		/// Extension records go out only for features the document uses: slicer data when slicer
		/// caches exist, timeline data when timeline caches exist. In each case the differential
		/// formats are written before the styles.
		/// </summary>
		void WriteFrt() {
			if (DocumentModel.SlicerCaches.Count > 0) {
				WriteSlicerDifferentialFormats();
				WriteSlicerStyles();
			}
			if (DocumentModel.TimelineCaches.Count > 0) {
				WriteTimelineDifferentialFormats();
				WriteTimelineStyles();
			}
		}
		#region writenumberformat
		void WriteNumberFormats() {
			List<int> formatIndexes = Exporter.ExportStyleSheet.GetCustomNumberFormats();
			// Unlike the other sections, this block is left out entirely when there are no custom
			// number formats. Fonts, fills and borders still write a begin/end pair with a count
			// of zero.
			if (formatIndexes.Count == 0)
				return;
			XlsbBeginNumberFormatCommand beginCommand = new XlsbBeginNumberFormatCommand();
			beginCommand.NumberFormatsCount = formatIndexes.Count;
			BeginCommand(beginCommand);
			// A single record object is refilled and written for each format, so every field must
			// be assigned on each pass.
			XlsbNumberFormatCommand command = new XlsbNumberFormatCommand();
			foreach (int formatIndex in formatIndexes) {
				NumberFormat format = DocumentModel.Cache.NumberFormatCache[formatIndex];
				// The cache index itself is written as the format id, narrowed to short.
				command.FormatId = (short)formatIndex;
				command.FormatCode = format.GetFormatString(DocumentModel.DataContext);
				WriteCommand(command);
			}
			EndCommand();
		}
		#endregion
		#region writefonts
		void WriteFonts() {
			XlsbStylesheetFontsBeginCommand beginCommand = new XlsbStylesheetFontsBeginCommand();
			beginCommand.FontsCount = Exporter.ExportStyleSheet.FontInfoTable.Count;
			BeginCommand(beginCommand);
			XlsbStylesheetFontCommand command = new XlsbStylesheetFontCommand();
			// Fonts are written in the key order of FontInfoTable, and BeginCommand has already
			// announced the table's count.
			foreach (int fontInfoIndex in Exporter.ExportStyleSheet.FontInfoTable.Keys) {
				RunFontInfo info = DocumentModel.Cache.FontInfoCache[fontInfoIndex];
				command.FontSize = (short)info.Size;
				command.Italic = info.Italic;
				command.StrikeThrough = info.StrikeThrough;
				command.Outline = info.Outline;
				command.Shadow = info.Shadow;
				command.Condense = info.Condense;
				command.Extend = info.Extend;
				// Boldness uses the usual font weights: 700 for bold and 400 for regular. No other
				// weight can be written.
				command.Boldness = (short)(info.Bold ? 700 : 400);
				command.Script = info.Script;
				command.Underline = info.Underline;
				command.FontFamily = (byte)info.FontFamily;
				command.Charset = (byte)info.Charset;
				command.ColorInfo = info.GetColorModelInfo(DocumentModel);
				// The colour counts as automatic only when the resolved colour compares equal to
				// the cache's default item.
				command.IsAutomaticFontColor = command.ColorInfo == DocumentModel.Cache.ColorModelInfoCache.DefaultItem;
				command.FontScheme = info.SchemeStyle;
				command.Name = new XLWideString(info.Name);
				WriteCommand(command);
			}
			EndCommand();
		}
		#endregion
		#region writefills
		void WriteFills() {
			XlsbBeginFillsCommand beginCommand = new XlsbBeginFillsCommand();
			beginCommand.CountOfFills = Exporter.ExportStyleSheet.FillInfoHelper.FillInfoTable.Count;
			BeginCommand(beginCommand);
			FillInfoCache fillInfoCache = DocumentModel.Cache.FillInfoCache;
			GradientFillInfoCache gradientFillInfoCache = DocumentModel.Cache.GradientFillInfoCache;
			ColorModelInfoCache modelInfoCache = DocumentModel.Cache.ColorModelInfoCache;
			XlsbFillCommand command = new XlsbFillCommand();
			// Pattern fills use this shared automatic colour wherever a colour index is 0, instead
			// of reading cache entry 0.
			ColorModelInfo automaticColor = new ColorModelInfo();
			automaticColor.Auto = true;
			foreach (ExportFillInfoHelper.ExportFillInfo exportInfo in Exporter.ExportStyleSheet.FillInfoHelper.FillInfoTable.Keys) {
				// A fresh stop list is created on every pass, so stops from an earlier gradient
				// fill never carry over to the next fill written with the reused command.
				command.GradientStops = new List<GradientStop>();
				if (exportInfo.IsPatternFill) {
					FillInfo info = fillInfoCache[exportInfo.FillIndex];
					command.FillPatternType = (int)info.PatternType;
					// Example: ForeColorIndex 0 writes the automatic colour, while ForeColorIndex
					// 5 writes modelInfoCache[5].
					command.ForegroundColor = info.ForeColorIndex == 0 ? automaticColor : modelInfoCache[info.ForeColorIndex];
					command.BackgroundColor = info.BackColorIndex == 0 ? automaticColor : modelInfoCache[info.BackColorIndex];
					// The gradient geometry and stop count are zeroed so that values from an
					// earlier gradient fill are not written again on this pattern fill.
					command.LinearGradientAngle = 0;
					command.LeftEdgeRectangularGradient = 0;
					command.RightEdgeRectangularGradient = 0;
					command.TopEdgeRectangularGradient = 0;
					command.BottomEdgeRectangularGradient = 0;
					command.GradientStopCount = 0;
				}
				else {
					GradientStopInfoCache gradientStopInfoCache = DocumentModel.Cache.GradientStopInfoCache;
					GradientFillInfo info = gradientFillInfoCache[exportInfo.FillIndex];
					// Gradient fills are written with the fixed pattern type 40 and automatic
					// foreground and background colours. The gradient itself is carried by the
					// type, angle, edge and stop fields.
					command.FillPatternType = 40; 
					command.BackgroundColor = ColorModelInfo.CreateAutomatic();
					command.ForegroundColor = ColorModelInfo.CreateAutomatic();
					command.GradientType = (int)info.Type;
					command.LinearGradientAngle = info.Degree;
					command.LeftEdgeRectangularGradient = info.Left;
					command.RightEdgeRectangularGradient = info.Right;
					command.TopEdgeRectangularGradient = info.Top;
					command.BottomEdgeRectangularGradient = info.Bottom;
					command.GradientStopCount = exportInfo.Stops.Count;
					// Each stop position is mapped to a cache index, and that cache entry's
					// resolved colour and position become one GradientStop. Example: with three
					// stops, positions 0 to 2 are looked up in turn.
					for (int i = 0; i < command.GradientStopCount; i++) {
						int index = exportInfo.Stops.GetInfoIndex(i);
						GradientStopInfo gradientStop = gradientStopInfoCache[index];
						GradientStop gradientStopData = GradientStop.FromColorAndPosition(gradientStop.GetColorModelInfo(DocumentModel), gradientStop.Position);
						command.GradientStops.Add(gradientStopData);
					}
				}
				WriteCommand(command);
			}
			EndCommand();
		}
		#endregion
		#region writeborders
		void WriteBorders() {
			Dictionary<int, int> borderIndexTable = Exporter.ExportStyleSheet.BorderInfoTable;
			XlsbBeginBordersCommand beginCommand = new XlsbBeginBordersCommand();
			beginCommand.BordersCount = borderIndexTable.Count;
			BeginCommand(beginCommand);
			foreach (int borderIndex in borderIndexTable.Keys)
				WriteBorder(DocumentModel.Cache.BorderInfoCache[borderIndex]);
			EndCommand();
		}
		void WriteBorder(BorderInfo borderInfo) {
			XlsbBorderCommand borderInfoCommand = new XlsbBorderCommand();
			borderInfoCommand.DiagonalTLtoBR = borderInfo.DiagonalDown;
			borderInfoCommand.DiagonalBLtoUR = borderInfo.DiagonalUp;
			UniqueItemsCache<ColorModelInfo> modelInfoCache = DocumentModel.Cache.ColorModelInfoCache;
			// Unlike fills, border colour indexes are read straight from the colour cache, with no
			// special case for index 0.
			borderInfoCommand.TopBorderDefinition = new BorderDefinition(borderInfo.TopLineStyle, modelInfoCache[borderInfo.TopColorIndex]);
			borderInfoCommand.BottomBorderDefinition = new BorderDefinition(borderInfo.BottomLineStyle, modelInfoCache[borderInfo.BottomColorIndex]);
			borderInfoCommand.LeftBorderDefinition = new BorderDefinition(borderInfo.LeftLineStyle, modelInfoCache[borderInfo.LeftColorIndex]);
			borderInfoCommand.RightBorderDefinition = new BorderDefinition(borderInfo.RightLineStyle, modelInfoCache[borderInfo.RightColorIndex]);
			borderInfoCommand.DiagonalBorderDefinition = new BorderDefinition(borderInfo.DiagonalLineStyle, modelInfoCache[borderInfo.DiagonalColorIndex]);
			WriteCommand(borderInfoCommand);
		}
		#endregion
		#region writecellxfs
		/// <summary>
		/// Style XFs are written before cell XFs. This keeps the two lists in the order
		/// WriteContentCore requires.
		/// </summary>
		void WriteCellStylesXFs() {
			Dictionary<int, int> cellStyleFormatIndexTable = Exporter.ExportStyleSheet.CellStyleIndexTable;
			XlsbBeginCellStyleXFsCommand beginCommand = new XlsbBeginCellStyleXFsCommand();
			beginCommand.Count = cellStyleFormatIndexTable.Count;
			BeginCommand(beginCommand);
			CellStyleCollection styles = DocumentModel.StyleSheet.CellStyles;
			foreach (int formatIndex in cellStyleFormatIndexTable.Keys) {
				// Keys of CellStyleIndexTable are positions in the document's CellStyles
				// collection, and the style's FormatInfo supplies the XF fields.
				CellFormatBase cellStyle = styles[formatIndex].FormatInfo;
				WriteXF(cellStyle);
			}
			EndCommand();
		}
		void WriteCellXFs() {
			XlsbBeginCellXFsCommand beginCommand = new XlsbBeginCellXFsCommand();
			beginCommand.Count = Exporter.ExportStyleSheet.CellFormatTable.Count;
			BeginCommand(beginCommand);
			foreach (int cellFormatIndex in Exporter.ExportStyleSheet.CellFormatTable.Keys) {
				CellFormat cellFormat = DocumentModel.Cache.CellFormatCache[cellFormatIndex];
				WriteXF(cellFormat);
			}
			EndCommand();
		}
		void WriteXF(CellFormatBase format) {
			XlsbXFCommand command = new XlsbXFCommand();
			ExportStyleSheet exportStyleSheet = Exporter.ExportStyleSheet;
			bool isStyleFormat = format is CellStyleFormat;
			// Style formats always write the fixed value 65535. A cell format instead writes the
			// export index of its parent style, found through CellStyleIndexTable. The indexer
			// throws KeyNotFoundException if that style was not registered there.
			command.StyleIndex = isStyleFormat ? 65535 : exportStyleSheet.CellStyleIndexTable[(format as CellFormat).StyleIndex];
			// The font, number format and border are resolved through CellFormatExportHelper, and
			// each result is then mapped to the index assigned by ExportStyleSheet. The border
			// lookup throws if its index is absent from BorderInfoTable.
			command.NumberFormatIndex = exportStyleSheet.GetNumberFormatId(CellFormatExportHelper.GetActualNumberFormatIndex(format));
			command.FontIndex = exportStyleSheet.GetFontIndex(CellFormatExportHelper.GetActualFontIndex(format));
			command.FillIndex = exportStyleSheet.FillInfoHelper.GetFillId(format);
			command.BorderIndex = exportStyleSheet.BorderInfoTable[CellFormatExportHelper.GetActualBorderIndex(format)];
			CellAlignmentInfo alignment = CellFormatExportHelper.GetActualAlignment(format);
			// Rotation is stored in model units, converted to degrees, and then truncated to a
			// byte.
			command.TextRotation = (byte)DocumentModel.UnitConverter.ModelUnitsToDegree(alignment.TextRotation);
			// Indentation is capped at 250. Example: indent 255 writes 250, and indent 3 writes 3.
			command.IndentationLevel = Math.Min(alignment.Indent, (byte)250);
			command.HorizontalAlignment = alignment.HorizontalAlignment;
			command.VerticalAlignment = alignment.VerticalAlignment;
			command.WrapText = alignment.WrapText;
			command.JustifyDistributed = alignment.JustifyLastLine;
			command.ShrinkToFit = alignment.ShrinkToFit;
			command.ReadingOrder = alignment.ReadingOrder;
			CellFormatBaseFlags formatFlags = CellFormatExportHelper.GetActualFormatFlags(format);
			command.IsLocked = formatFlags.Locked;
			command.IsHidden = formatFlags.Hidden;
			command.PivotButton = format.PivotButton;
			command.QuotePrefix = format.QuotePrefix;
			// For style formats every Apply flag is written inverted, while cell formats write it
			// unchanged. Example: a style with ApplyAlignment true writes false, and a cell format
			// with ApplyAlignment true writes true.
			command.ApplyAlignment = isStyleFormat ? !format.ApplyAlignment : format.ApplyAlignment;
			command.ApplyBorder = isStyleFormat ? !format.ApplyBorder : format.ApplyBorder;
			command.ApplyFill = isStyleFormat ? !format.ApplyFill : format.ApplyFill;
			command.ApplyFont = isStyleFormat ? !format.ApplyFont : format.ApplyFont;
			command.ApplyProtection = isStyleFormat ? !format.ApplyProtection : format.ApplyProtection;
			command.ApplyNumberFormat = isStyleFormat ? !format.ApplyNumberFormat : format.ApplyNumberFormat;
			WriteCommand(command);
		}
		void WriteDifferentialFormats() {
			Dictionary<int, int> dxfIndexTable = Exporter.ExportStyleSheet.DifferentialFormatTable;
			XlsbBeginDifferentialFormattingCommand beginCommand = new XlsbBeginDifferentialFormattingCommand();
			beginCommand.Count = dxfIndexTable.Count;
			BeginCommand(beginCommand);
			foreach (int dxfCacheIndex in dxfIndexTable.Keys)
				WriteDifferentialFormat(DocumentModel.Cache.DifferentialFormatCache[dxfCacheIndex], new XlsbDifferentialFormattingCommand());
			EndCommand();
		}
		/// <summary>
		/// Shared by the workbook, slicer and timeline differential format sections. Each caller
		/// passes its own record type, and they all receive the same converted data.
		/// </summary>
		void WriteDifferentialFormat(DifferentialFormat format, XlsbDifferentialFormattingCommand command) {
			XlsbDifferentialFormatInfo data = XlsbDifferentialFormatInfo.FromFormat(format);
			// Text rotation is converted from model units to degrees before the data is assigned
			// to the record.
			data.AlignmentTextRotation = Exporter.Workbook.UnitConverter.ModelUnitsToDegree(data.AlignmentTextRotation);
			command.AssignDifferentialFormat(data);
			WriteCommand(command);
		}
		void WriteStyles() {
			Dictionary<int, int> cellStyleIndexTable = Exporter.ExportStyleSheet.CellStyleIndexTable;
			XlsbBeginStylesCommand beginCommand = new XlsbBeginStylesCommand();
			beginCommand.StylesCount = cellStyleIndexTable.Count;
			BeginCommand(beginCommand);
			foreach (int i in cellStyleIndexTable.Keys) {
				CellStyleBase style = DocumentModel.StyleSheet.CellStyles[i];
				// The value stored under each key is the index written here. It is the same number
				// WriteXF writes as StyleIndex, which ties cell XFs to these style records.
				WriteStyle(style, cellStyleIndexTable[i]);
			}
			EndCommand();
		}
		void WriteStyle(CellStyleBase style, int formatIndex) {
			XlsbStyleCommand command = new XlsbStyleCommand();
			command.CellStyleIndex = formatIndex;
			command.CellsStyleIsHidden = style.IsHidden;
			command.StyleName = new XLNullableWideString(style.Name);
			BuiltInCellStyle builtInStyle = style as BuiltInCellStyle;
			if (builtInStyle != null) {
				command.BuiltinCellStyleIndex = (byte)builtInStyle.BuiltInId;
				command.CellHasBuiltinStyle = builtInStyle.IsBuiltIn;
				command.CellHasCustomBuiltinStyle = builtInStyle.CustomBuiltIn;
				// A level of int.MinValue writes 0, and any other level is written minus one.
				// Example: OutlineLevel 3 writes StyleLevel 2.
				command.StyleLevel = (builtInStyle.OutlineLevel == int.MinValue) ? (byte)0 : (byte)(builtInStyle.OutlineLevel - 1);
			}
			// This second check runs on its own rather than as an else branch. When it matches, it
			// sets the built-in id, level and custom flag without touching the built-in flag.
			OutlineCellStyle outlineStyle = style as OutlineCellStyle;
			if (outlineStyle != null) {
				command.BuiltinCellStyleIndex = (byte)outlineStyle.BuiltInId;
				command.StyleLevel = (outlineStyle.OutlineLevel == int.MinValue) ? (byte)0 : (byte)(outlineStyle.OutlineLevel - 1);
				command.CellHasCustomBuiltinStyle = outlineStyle.CustomBuiltIn;
			}
			WriteCommand(command);
		}
		#endregion
		#region table styles
		void WriteTableStyles() {
			XlsbTableStylesBeginCommand beginCommand = new XlsbTableStylesBeginCommand();
			TableStyleCollection tableStyles = DocumentModel.StyleSheet.TableStyles;
			// Only the custom table styles returned by ExportStyleSheet are written, and their
			// count is placed on the begin record.
			IList<ImportExportTableStyleInfo> customTableStyles = Exporter.ExportStyleSheet.GetCustomTableStyleInfoes(tableStyles);
			int count = customTableStyles.Count;
			beginCommand.TableStylesCount = count;
			string tableStyleName = tableStyles.CachedDefaultTableStyleName;
			// A default table style name, or pivot style name, is written only when
			// CheckDefaultStyleName returns false for it. Otherwise the field stays unset.
			if (!TableStyleName.CheckDefaultStyleName(tableStyleName))
				beginCommand.DefaultTableStyleName = tableStyleName;
			string pivotTableStyleName = tableStyles.CachedDefaultPivotStyleName;
			if (!TableStyleName.CheckDefaultStyleName(pivotTableStyleName))
				beginCommand.DefaultPivotTableStyleName = pivotTableStyleName;
			BeginCommand(beginCommand);
			for (int i = 0; i < count; i++)
				WriteTableStyleInfo(customTableStyles[i]);
			EndCommand();
		}
		void WriteTableStyleInfo(ImportExportTableStyleInfo info) {
			XlsbTableStyleCommand command = new XlsbTableStyleCommand();
			command.TableStyleName = info.Name;
			command.IsTable = info.IsTable;
			command.IsPivot = info.IsPivot;
			Dictionary<int, ImportExportTableStyleElementInfo> elementTable = info.RegisteredTableStyleElementTable;
			command.TableStyleElementsCount = elementTable.Count;
			// The table style record is itself a begin record: its element records are nested
			// inside it and closed by the EndCommand below.
			BeginCommand(command);
			foreach (int elementIndex in elementTable.Keys)
				WriteTableStyleElementInfo(elementIndex, elementTable[elementIndex]);
			EndCommand();
		}
		void WriteTableStyleElementInfo(int elementIndex, ImportExportTableStyleElementInfo info) {
			XlsbTableStyleElementCommand command = new XlsbTableStyleElementCommand();
			command.TypeIndex = elementIndex;
			// StripeSize and DxfId are nullable. Reading Value throws InvalidOperationException
			// when either is empty, so every registered element needs both values.
			int stripeSize = info.StripeSize.Value;
			command.StripeSize = stripeSize;
			command.DxfId = info.DxfId.Value;
			WriteCommand(command);
		}
		#endregion
		#region color palette
		void WriteColorPalette() {
			bool indexedColorsWasWriten = DocumentModel.StyleSheet.Palette.IsCustomIndexedColorTable;
			bool colorsMRUWasWriten = DocumentModel.StyleSheet.CustomColors.Count > 0;
			// The palette block is written only when a custom indexed colour table or custom MRU
			// colours exist. Each of the two sub-blocks appears only when its own condition holds.
			if (indexedColorsWasWriten || colorsMRUWasWriten) {
				BeginCommand(new XlsbBeginColorPaletteCommand());
				if (indexedColorsWasWriten)
					WriteIndexedColors();
				if (colorsMRUWasWriten)
					WriteCustomColors();
				EndCommand();
			}
		}
		void WriteIndexedColors() {
			BeginCommand(new XlsbBeginIndexedColorsCommand());
			Palette palette = DocumentModel.StyleSheet.Palette;
			// All 64 palette entries are written, whether or not each one differs from the
			// default.
			for (int i = 0; i < 64; i++)
				WriteIndexedColor(palette[i]);
			EndCommand();
		}
		void WriteIndexedColor(Color color) {
			XlsbIndexedColorCommand command = new XlsbIndexedColorCommand();
			// Only the red, green and blue components are written; alpha is dropped.
			command.Red = color.R;
			command.Green = color.G;
			command.Blue = color.B;
			WriteCommand(command);
		}
		void WriteCustomColors() {
			BeginCommand(new XlsbBeginMRUColorsCommand());
			foreach (Color color in DocumentModel.StyleSheet.CustomColors)
				WriteCustomColor(color);
			EndCommand();
		}
		void WriteCustomColor(Color color) {
			XlsbMRUColorCommand command = new XlsbMRUColorCommand();
			command.Color = color;
			WriteCommand(command);
		}
		#endregion
		#region Slicer Style
		void WriteSlicerStyles() {
			SlicerStyleCollection styles = DocumentModel.StyleSheet.SlicerStyles;
			// Three nested begins: the extension wrapper, the stylesheet extension, and the slicer
			// styles list with its default name. They are closed by the three EndCommand calls in
			// reverse order.
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
			BeginCommand(new XlsbBeginStyleSheetCommandExt14());
			BeginCommand(new XlsbBeginSlicerStylesCommand() { DefaultSlicerStyleName = styles.DefaultSlicerStyleName });
			// One begin record is reused for all slicer styles, and its name is overwritten before
			// each BeginCommand.
			XlsbBeginSlicerStyleCommand command = new XlsbBeginSlicerStyleCommand();
			foreach (SlicerStyle style in styles)
				WriteSlicerStyle(style, command);
			EndCommand();
			EndCommand();
			EndCommand();
		}
		void WriteSlicerStyle(SlicerStyle style, XlsbBeginSlicerStyleCommand command) {
			BuiltInSlicerStyleNames builtInSlicerStyleName;
			// Styles whose name parses as a BuiltInSlicerStyleNames value are skipped without
			// writing anything, so only custom slicer styles are emitted.
			if (Enum.TryParse<BuiltInSlicerStyleNames>(style.Name, out builtInSlicerStyleName)) 
				return;
			command.SlicerStyleName = style.Name;
			BeginCommand(command);
			// The elements block is always opened here, even when the style has no elements. The
			// timeline writer behaves differently.
			BeginCommand(new XlsbBeginSlicerStyleElementsCommand());
			style.Elements.ForEach(element => WriteCommand(new XlsbBeginSlicerStyleElementCommand() { 
				DifferentialFormatIndex = element.DifferentialFormatIndex, 
				Type = element.Type 
			}));
			EndCommand();
			EndCommand();
		}
		void WriteSlicerDifferentialFormats() {
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
			List<DifferentialFormat> formats = DocumentModel.Cache.SlicerDifferentialFormats;
			// These formats come from a separate list in the cache, not from the
			// DifferentialFormatTable used for workbook-level differential formats.
			BeginCommand(new XlsbBeginSlicerDifferentialFormats14s() { FormatsCount = formats.Count });
			foreach (DifferentialFormat format in formats)
				WriteDifferentialFormat(format, new XlsbSlicerDifferentialFormatCommand());
			EndCommand();
			EndCommand();
		}
		#endregion
		#region Timeline Style
		void WriteTimelineStyles() {
			TimelineStyleCollection styles = DocumentModel.StyleSheet.TimelineStyles;
			// The structure mirrors the slicer styles, but uses the Ext15 stylesheet extension and
			// the timeline styles list.
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
			BeginCommand(new XlsbBeginStyleSheetCommandExt15());
			BeginCommand(new XlsbBeginTimelineStylesCommand() { DefaultTimelineStyleName = styles.DefaultTimelineStyleName });
			XlsbBeginTimelineStyleCommand command = new XlsbBeginTimelineStyleCommand();
			foreach (TimelineStyle style in styles)
				WriteTimelineStyle(style, command);
			EndCommand();
			EndCommand();
			EndCommand();
		}
		void WriteTimelineStyle(TimelineStyle style, XlsbBeginTimelineStyleCommand command) {
			BuiltInTimelineStyleNames builtInTimelineStyleName;
			// Styles named after a BuiltInTimelineStyleNames value are skipped, leaving only
			// custom timeline styles.
			if (Enum.TryParse<BuiltInTimelineStyleNames>(style.Name, out builtInTimelineStyleName)) 
				return;
			command.TimelineStyleName = style.Name;
			BeginCommand(command);
			// The elements block is opened only when the style has elements, so an empty custom
			// style writes just its begin and end records.
			if (style.Elements.Count > 0) {
				BeginCommand(new XlsbBeginTimelineStyleElementsCommand());
				style.Elements.ForEach(element => WriteCommand(new XlsbTimelineStyleElementCommand() {
					DifferentialFormatIndex = element.DifferentialFormatIndex,
					Type = element.Type
				}));
				EndCommand();
			}
			EndCommand();
		}
		void WriteTimelineDifferentialFormats() {
			BeginCommand(new XlsbFRTBeginCommand() { ProductVersion = XlsbExporter.ProductVersion });
			List<DifferentialFormat> formats = DocumentModel.Cache.TimelineDifferentialFormats;
			// The count on the begin record comes from the same list that the loop walks, so the
			// count always matches the records written.
			BeginCommand(new XlsbBeginTimelineDifferentialFormats15s() { FormatsCount = formats.Count });
			foreach (DifferentialFormat format in formats)
				WriteDifferentialFormat(format, new XlsbTimelineDifferentialFormatCommand());
			EndCommand();
			EndCommand();
		}
		#endregion
	}
}
