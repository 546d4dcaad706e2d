/*
 * Serializes the extended chart model (style entries, color styles, legend, plot area, title,
 * axes, series, data and external data) and the workbook's shared format caches into a binary
 * stream through the shared writer field. Most object writers start with WritePersistentId and
 * then write scalar fields and nested objects in a fixed order. Collections write their count and
 * then each item, so the order of calls here sets the byte layout. ExportDocumentCache writes a
 * part header and then each cache in a fixed sequence. Many caches leave out their leading entries
 * by writing Count minus the skipped number and then looping from that index.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;

using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Internal;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Chart;

using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Internal;
using XlsProtectionInfo = CYMENEX.SyvoRia.Model.WorksheetProtectionInfo;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Compression;
using CYMENEX.Office.Import.Rtf;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.History;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model.History;
using System.Security.Cryptography;
using CYMENEX.Office.Model.History;
using CYMENEX.SyvoRia.DigitalSignature;
using CYMENEX.SyvoRia.Layout.Engine;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	#region ModelExporter
	public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor,
		IDataReferenceVisitor, IDrawingEffectVisitor, IColorTransformVisitor, IDrawingFillVisitor,
		IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor,
		IPathInstructionWalker, IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {

		#region ExportChartStyleEntry
		/// <summary>
		/// Field order here is the stream layout. The four colors and the four color style
		/// references both follow fill, line, effect, font order, so swapping any pair would shift
		/// every field after it.
		/// </summary>
		void WriteChartStyleEntry(ChartExStyleEntry styleEntry) {
			WritePersistentId(styleEntry);
			writer.Write(styleEntry.Index);

			WriteDrawingColor(styleEntry.FillColor);
			WriteDrawingColor(styleEntry.LineColor);
			WriteDrawingColor(styleEntry.EffectColor);
			WriteDrawingColor(styleEntry.FontColor);

			WriteShapeProperties(styleEntry.ShapeProperties);
			WriteTextBodyProperties(styleEntry.TextBodyProperties);
			WriteTextCharacterProperties(styleEntry.TextCharacterProperties);

			WriteColorStyleReference(styleEntry.FillColorStyleRef);
			WriteColorStyleReference(styleEntry.LineColorStyleRef);
			WriteColorStyleReference(styleEntry.EffectColorStyleRef);
			WriteColorStyleReference(styleEntry.FontColorStyleRef);

			writer.Write(styleEntry.LineWidthScale);
			writer.Write(styleEntry.AllowNoFillOverride);
			writer.Write(styleEntry.AllowNoLineOverride);
		}

		/// <summary>
		/// Index is nullable, so it goes through WriteNullableInt instead of a plain writer.Write.
		/// The transform list comes last, after the IgnoreStyleTransforms flag.
		/// </summary>
		void WriteColorStyleReference(ChartExColorStyleReference colorStyleRef) {
			WritePersistentId(colorStyleRef);
			writer.Write(colorStyleRef.Auto);
			WriteNullableInt(colorStyleRef.Index);
			writer.Write(colorStyleRef.IgnoreStyleTransforms);
			WriteColorTransforms(colorStyleRef.Transforms);
		}
		#endregion

		#region ExportChartColorStyle
		/// <summary>
		/// IterationMethod is narrowed to one byte, so the format only holds enum values that fit
		/// in a byte. The colors list and the variations list each get their own persistent id
		/// ahead of their count, separate from the style's id.
		/// </summary>
		void WriteChartColorStyle(ChartExColorStyle colorStyle) {
			WritePersistentId(colorStyle);
			writer.Write((byte)colorStyle.IterationMethod);
			writer.Write(colorStyle.Id);

			WritePersistentId(colorStyle.Colors);
			int colorCount = colorStyle.Colors.Count;
			writer.Write(colorCount);
			int i;
			for(i = 0; i < colorCount; i++)
				WriteDrawingColor(colorStyle.Colors[i]);

			WritePersistentId(colorStyle.Variations);
			int variationsCount = colorStyle.Variations.Count;
			writer.Write(variationsCount);
			// Each variation is itself a set of color transforms, written by WriteColorTransforms
			// after the variation count.
			for(i = 0; i < variationsCount; i++)
				WriteColorTransforms(colorStyle.Variations[i]);
		}
		#endregion

		#region Chart Legend, PlotArea, Title EX
		/// <summary>
		/// Position and Alignment are each narrowed to a single byte. Shape properties come before
		/// text properties, the same order used by the title, axis title and units writers.
		/// </summary>
		void WriteLegendEx(LegendEx legend) {
			WritePersistentId(legend);
			writer.Write(legend.Visible);
			writer.Write(legend.Overlay);
			writer.Write((byte)legend.Position);
			writer.Write((byte)legend.Alignment);
			WriteShapeProperties(legend.ShapeProperties);
			WriteTextProperties(legend.TextProperties);
		}

		/// <summary>
		/// Unlike its neighbours, this writes no persistent id. It writes only the two shape
		/// property sets: ShapeProperties first, then PlotSurfaceProperties.
		/// </summary>
		void WritePlotAreaEx(PlotAreaEx plotArea) {
			WriteShapeProperties(plotArea.ShapeProperties);
			WriteShapeProperties(plotArea.PlotSurfaceProperties);
		}

		/// <summary>
		/// The chart text sits between the enum bytes and the shape and text properties. Keeping
		/// that order matters because a reader has no field markers to resync on.
		/// </summary>
		void WriteTitleEx(TitleEx title) {
			WritePersistentId(title);
			writer.Write(title.Overlay);
			writer.Write((byte)title.Position);
			writer.Write((byte)title.Alignment);
			WriteChartText(title.Text);
			WriteShapeProperties(title.ShapeProperties);
			WriteTextProperties(title.TextProperties);
		}
		#endregion

		#region Chart Axes EX
		/// <summary>
		/// An empty collection still writes its persistent id and a zero count, and nothing after
		/// that.
		/// </summary>
		void WriteAxisExCollection(AxisExCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				AxisEx axis = collection[i];
				WriteAxisEx(axis);
			}
		}

		/// <summary>
		/// AxisType and both tick mark enums are written as four-byte ints, unlike the byte-sized
		/// legend and title enums. Both gridline shape property sets come before their two show
		/// flags.
		/// </summary>
		void WriteAxisEx(AxisEx axis) {
			WritePersistentId(axis);
			writer.Write(axis.Id);
			writer.Write((int)axis.AxisType);
			writer.Write(axis.Hidden);
			WriteShapeProperties(axis.ShapeProperties);
			WriteTextProperties(axis.TextProperties);
			WriteShapeProperties(axis.MajorGridlines);
			WriteShapeProperties(axis.MinorGridlines);
			writer.Write(axis.ShowMajorGridlines);
			writer.Write(axis.ShowMinorGridlines);
			writer.Write((int)axis.MajorTickMarks);
			writer.Write((int)axis.MinorTickMarks);
			writer.Write(axis.ShowTickLabels);
			WriteNumberFormatOptions(axis.NumberFormat);
			// Title, units and scaling are nested objects, and each writes its own persistent id
			// before its fields.
			WriteAxisTitleEx(axis.Title);
			WriteAxisUnitsEx(axis.Units);
			WriteScalingEx(axis.Scaling);
		}

		void WriteAxisTitleEx(AxisTitleEx title) {
			WritePersistentId(title);
			WriteChartText(title.Text);
			WriteShapeProperties(title.ShapeProperties);
			WriteTextProperties(title.TextProperties);
		}

		void WriteAxisUnitsEx(AxisUnitsEx units) {
			WritePersistentId(units);
			writer.Write((int)units.UnitType);
			WriteChartText(units.Text);
			WriteShapeProperties(units.ShapeProperties);
			WriteTextProperties(units.TextProperties);
		}

		/// <summary>
		/// Index, GapWidth, MajorUnit and MinorUnit are written with whatever writer.Write overload
		/// matches their declared types, so changing a property's type changes the byte width in
		/// the stream.
		/// </summary>
		void WriteScalingEx(ScalingOptionsEx scaling) {
			WritePersistentId(scaling);
			writer.Write(scaling.Index);
			writer.Write(scaling.GapWidth);
			writer.Write(scaling.MajorUnit);
			writer.Write(scaling.MinorUnit);
		}
		#endregion

		#region Chart Series EX
		void WriteSeriesExCollection(SeriesExCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				SeriesEx series = collection[i];
				WriteSeriesEx(series);
			}
		}

		/// <summary>
		/// UniqueIdx goes out as a string while the other index fields are numeric. The nested
		/// writers then follow in a fixed order: axis indexes, data labels, data points, layout
		/// properties and shape properties, then the two value-color strings.
		/// </summary>
		void WriteSeriesEx(SeriesEx series) {
			WritePersistentId(series);
			writer.Write((int)series.Layout);
			writer.Write(series.Hidden);
			writer.Write(series.DataId);
			writer.Write(series.OwnerIdx);
			WriteUnicodeString(series.UniqueIdx);
			writer.Write(series.FormatIdx);
			WriteChartExIdxCollection(series.AxisIdx);
			WriteDataLabelsEx(series.DataLabels);
			WriteDataPointsEx(series.DataPoints);
			WriteLayoutProperties(series.LayoutProperties);
			WriteShapeProperties(series.ShapeProperties);
			WriteUnicodeString(series.ValueColorPositionsContent);
			WriteUnicodeString(series.ValueColorsContent);
		}

		/// <summary>
		/// Shared by axis indexes, hidden labels and subtotals. It writes the id, the count and
		/// then each element through the writer overload for the element type.
		/// </summary>
		void WriteChartExIdxCollection(ChartExIdxUndoableCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(collection[i]);
		}

		/// <summary>
		/// The Apply flag comes before the base label fields that DataLabelsEx shares with each
		/// single DataLabelEx. The hidden-label index list is written last.
		/// </summary>
		void WriteDataLabelsEx(DataLabelsEx dataLabels) {
			WritePersistentId(dataLabels);
			writer.Write(dataLabels.Apply);
			WriteDataLabelExBase(dataLabels);
			WriteDataLabelExCollection(dataLabels.Labels);
			WriteChartExIdxCollection(dataLabels.HiddenLabels);
		}

		/// <summary>
		/// No persistent id is written here. Both callers write their own id first, then their own
		/// leading field, and then call this for the common layout.
		/// </summary>
		void WriteDataLabelExBase(DataLabelExBase dataLabel) {
			writer.Write((int)dataLabel.LabelPosition);
			writer.Write((int)dataLabel.LabelVisibility);
			WriteUnicodeString(dataLabel.Separator);
			WriteNumberFormatOptions(dataLabel.NumberFormat);
			WriteShapeProperties(dataLabel.ShapeProperties);
			WriteTextProperties(dataLabel.TextProperties);
		}

		void WriteDataLabelExCollection(DataLabelExCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				DataLabelEx item = collection[i];
				WriteDataLabelEx(item);
			}
		}

		/// <summary>
		/// The label's Idx sits between its persistent id and the shared base fields.
		/// </summary>
		void WriteDataLabelEx(DataLabelEx item) {
			WritePersistentId(item);
			writer.Write(item.Idx);
			WriteDataLabelExBase(item);
		}

		void WriteDataPointsEx(DataPointExCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				DataPointEx item = collection[i];
				WriteDataPointEx(item);
			}
		}

		void WriteDataPointEx(DataPointEx item) {
			WritePersistentId(item);
			writer.Write(item.Idx);
			WriteShapeProperties(item.ShapeProperties);
		}

		/// <summary>
		/// Four enum fields go out as ints, then the geo string, the binning block and the subtotal
		/// index list.
		/// </summary>
		void WriteLayoutProperties(SeriesExLayoutProperties properties) {
			WritePersistentId(properties);
			writer.Write((int)properties.ElementVisibility);
			writer.Write((int)properties.ParentLabelLayout);
			writer.Write((int)properties.RegionLabelLayout);
			writer.Write((int)properties.QuartileMethod);
			WriteUnicodeString(properties.GeoContent);
			WriteHistogramBinning(properties.Binning);
			WriteChartExIdxCollection(properties.Subtotals);
		}

		/// <summary>
		/// Each overflow and underflow type is followed directly by its value. Binning type, size
		/// and count come first, with the interval closure in between.
		/// </summary>
		void WriteHistogramBinning(HistogramBinning binning) {
			WritePersistentId(binning);
			writer.Write((int)binning.BinningType);
			writer.Write(binning.BinSize);
			writer.Write(binning.BinCount);
			writer.Write((int)binning.IntervalClosed);
			writer.Write((int)binning.OverflowType);
			writer.Write(binning.Overflow);
			writer.Write((int)binning.UnderflowType);
			writer.Write(binning.Underflow);
		}
		#endregion

		#region Chart Data EX
		void WriteDataExCollection(ChartDataExCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ChartDataEx item = collection[i];
				WriteDataEx(item);
			}
		}

		/// <summary>
		/// Each data block holds its Id and then its dimension list, which carries the formula
		/// references and the cached values.
		/// </summary>
		void WriteDataEx(ChartDataEx item) {
			WritePersistentId(item);
			writer.Write(item.Id);
			WriteDataExDimensionCollection(item.Dimensions);
		}

		void WriteDataExDimensionCollection(ChartExDataDimensionCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ChartExDataDimensionBase item = collection[i];
				WriteDataExDimension(item);
			}
		}

		/// <summary>
		/// The IsNumeric flag decides the cast: true treats the item as ChartExNumericDimension,
		/// false as ChartExStringDimension. Either way DimensionType is written as an int, and the
		/// flag written before it tells a reader which enum the int belongs to.
		/// </summary>
		void WriteDataExDimension(ChartExDataDimensionBase item) {
			WritePersistentId(item);
			writer.Write(item.IsNumeric);
			if (item.IsNumeric) {
				ChartExNumericDimension numericDimension = (ChartExNumericDimension)item;
				writer.Write((int)numericDimension.DimensionType);
			}
			else {
				ChartExStringDimension stringDimension = (ChartExStringDimension)item;
				writer.Write((int)stringDimension.DimensionType);
			}
			WriteChartExDataReference(item.DataReference);
			WriteChartExDataReference(item.NameReference);
			WriteChartExDataLevelCollection(item.DataLevels);
		}

		/// <summary>
		/// A null reference costs a single false flag with nothing after it. A present reference
		/// writes true, the formula text and the direction as an int. For example, two null
		/// references in a row take exactly two bools in the stream.
		/// </summary>
		void WriteChartExDataReference(ChartExDataReference dataReference) {
			bool hasReference = dataReference != null;
			writer.Write(hasReference);
			if (hasReference) {
				WriteUnicodeString(dataReference.FormulaBody);
				writer.Write((int)dataReference.FormulaDirection);
			}
		}

		void WriteChartExDataLevelCollection(ChartExDataLevelCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ChartExDataLevel item = collection[i];
				WriteDataExLevel(item);
			}
		}

		/// <summary>
		/// PointCount is written before the name, the format code and the value list. It is stored
		/// as its own field and is not derived from the value count.
		/// </summary>
		void WriteDataExLevel(ChartExDataLevel item) {
			WritePersistentId(item);
			writer.Write(item.PointCount);
			WriteUnicodeString(item.Name);
			WriteUnicodeString(item.FormatCode);
			WriteDataExValueCollection(item.Values);
		}

		void WriteDataExValueCollection(ChartExDataValueCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ChartExDataValue item = collection[i];
				WriteDataExValue(item);
			}
		}

		/// <summary>
		/// Values carry no persistent id. After Idx and the IsNumeric flag, only one branch writes:
		/// the numeric value, or the inline text through WriteUnicodeString, so record length
		/// varies with the flag.
		/// </summary>
		void WriteDataExValue(ChartExDataValue item) {
			writer.Write(item.Idx);
			writer.Write(item.IsNumeric);
			if (item.IsNumeric)
				writer.Write(item.Value.NumericValue);
			else
				WriteUnicodeString(item.Value.InlineTextValue);
		}
		#endregion

		#region Chart External Data EX
		/// <summary>
		/// Only the external data id string and the AutoUpdate flag are kept.
		/// </summary>
		void WriteExternalDataEx(ChartExternalDataEx externalData) {
			WritePersistentId(externalData);
			WriteUnicodeString(externalData.Id);
			writer.Write(externalData.AutoUpdate);
		}
		#endregion

		#region SDM Document Cache

		/// <summary>
		/// The order of the cache writes below is the layout of this part. Inserting, removing or
		/// moving a call changes where every later cache starts in the stream.
		/// </summary>
		void ExportDocumentCache() {
			WritePartHeader("DocumentCache", 1);

			WriteColorModelInfoCache();
			WriteRunFontInfoCache();
			WriteCellAlignmentInfoCache();
			WriteBorderInfoCache();
			WriteFillInfoCache();
			// These generic calls handle caches whose items need no custom field list. The
			// hand-written writers around them handle caches with skipped entries or
			// type-dependent records.
			WriteUniqueItemsCache<GradientFillInfo>(model.Cache.GradientFillInfoCache);
			WriteUniqueItemsCache<GradientStopInfo>(model.Cache.GradientStopInfoCache);
			WriteNumberFormatCache();
			WriteCellFormatCache();
			WriteDifferentialFormatCache();
			WriteUniqueItemsCache<MarginsInfo>(model.Cache.MarginInfoCache);
			WriteUniqueItemsCache<PrintSetupInfo>(model.Cache.PrintSetupInfoCache);
			WriteUniqueItemsCache<GroupAndOutlinePropertiesInfo>(model.Cache.GroupAndOutlinePropertiesInfoCache);
			WriteUniqueItemsCache<AutoFilterColumnInfo>(model.Cache.AutoFilterColumnInfoCache);
			WriteUniqueItemsCache<SortStateInfo>(model.Cache.SortStateInfoCache);
			WriteSortConditionInfoCache();
			WriteUniqueItemsCache<DateGroupingInfo>(model.Cache.DateGroupingInfoCache);
			WriteTableInfoCache();
			WriteUniqueItemsCache<WorkbookWindowInfo>(model.Cache.WindowInfoCache);
			WriteWorksheetProtectionInfoCache();
			WriteDataValidationInfoCache();
			WriteUniqueItemsCache<CalculationOptionsInfo>(model.Cache.CalculationOptionsInfoCache);
			WriteTableStyleElementFormatCache();
			WriteConditionalFormattingValueInfoCache();
			WriteConditionalFormattingInfoCache();
			WriteUniqueItemsCache<HeaderFooterInfo>(model.Cache.HeaderFooterInfoCache);
			WriteUniqueItemsCache<HFPictureInfo>(model.Cache.HFPictureInfoCache);
			WriteUniqueItemsCache<IgnoredErrorInfo>(model.Cache.IgnoredErrorInfoCache);
			WriteUniqueItemsCache<SparklineGroupInfo>(model.Cache.SparklineGroupInfoCache);

			// Pivot table and pivot field caches come next, followed by the slicer and timeline
			// differential formats.
			WriteUniqueItemsCache<PivotTableInfo>(model.Cache.PivotTableCache);
			WriteUniqueItemsCache<PivotFieldInfo>(model.Cache.PivotFieldCache);
			WriteSlicersDifferentialFormats();
			WriteTimelinesDifferentialFormats();

			// The drawing and chart caches come last, in a fixed order from drawing objects
			// through trendlines.
			WriteDrawingObjectInfoCache();
			WritePictureInfoCache();
			WriteModelShapeInfoCache();
			WriteVmlShapeInfoCache();
			WriteUniqueItemsCache<ChartInfo>(model.Cache.ChartInfoCache);
			WriteUniqueItemsCache<View3DInfo>(model.Cache.View3DInfoCache);
			WriteUniqueItemsCache<PictureOptionsInfo>(model.Cache.PictureOptionsInfoCache);
			WriteUniqueItemsCache<DataTableInfo>(model.Cache.DataTableInfoCache);
			WriteUniqueItemsCache<AxisInfo>(model.Cache.AxisInfoCache);
			WriteUniqueItemsCache<ScalingInfo>(model.Cache.ScalingInfoCache);
			WriteUniqueItemsCache<DisplayUnitInfo>(model.Cache.DisplayUnitInfoCache);
			WriteUniqueItemsCache<ChartViewInfo>(model.Cache.ChartViewInfoCache);
			WriteUniqueItemsCache<DataLabelInfo>(model.Cache.DataLabelInfoCache);
			WriteUniqueItemsCache<ErrorBarsInfo>(model.Cache.ErrorBarsInfoCache);
			WriteUniqueItemsCache<TrendlineInfo>(model.Cache.TrendlineInfoCache);
		}
		#endregion

		#region Color Model Info Cache
		/// <summary>
		/// Entry 0 is skipped. The count written is Count - 1, and the loop starts at 1. For
		/// example, a cache with 4 entries writes 3 and then entries 1, 2 and 3.
		/// </summary>
		void WriteColorModelInfoCache() {
			ColorModelInfoCache cache = model.Cache.ColorModelInfoCache;
			int count = cache.Count;
			writer.Write(count - 1); 
			for (int i = 1; i < count; i++) {
				ColorModelInfo info = cache[i];
				ColorType colorType = info.ColorType;
				writer.Write((byte)colorType);
				// Record length depends on the color type. Automatic writes only the type byte,
				// Indexed adds ColorIndex, Rgb adds the color through WriteColor, and Theme adds
				// the theme as an int plus the tint. Any other type fails the debug assert and
				// still writes only the type byte.
				switch (colorType) {
					case ColorType.Automatic:
						break;
					case ColorType.Indexed:
						writer.Write(info.ColorIndex);
						break;
					case ColorType.Rgb:
						WriteColor(info.Rgb);
						break;
					case ColorType.Theme:
						writer.Write(info.Theme.ToInt());
						writer.Write(info.Tint);
						break;
					default:
						Debug.Assert(false);
						break;
				}
			}
		}
		#endregion

		#region Run Font Info Cache
		/// <summary>
		/// Like the color cache, this skips entry 0, writing Count - 1 and then entries from index
		/// 1.
		/// </summary>
		void WriteRunFontInfoCache() {
			RunFontInfoCache cache = model.Cache.FontInfoCache;
			int count = cache.Count;
			writer.Write(count - 1); 
			for (int i = 1; i < count; i++) {
				RunFontInfo info = cache[i];
				WriteUnicodeString(info.Name);
				writer.Write(info.Bold);
				writer.Write(info.Charset);
				writer.Write(info.ColorIndex);
				writer.Write(info.Condense);
				writer.Write(info.Extend);
				writer.Write(info.FontFamily);
				writer.Write(info.Italic);
				writer.Write(info.Outline);
				// SchemeStyle, Script and Underline are narrowed to bytes, while the other fields
				// use their own writer overloads.
				writer.Write((byte)info.SchemeStyle);
				writer.Write((byte)info.Script);
				writer.Write(info.Shadow);
				writer.Write(info.Size);
				writer.Write(info.StrikeThrough);
				writer.Write(info.TextRotation);
				writer.Write((byte)info.Underline);
			}
		}
		#endregion

		#region Alignment Info Cache
		/// <summary>
		/// This skips entry 0 in the same way as the font cache. The two alignment enums and
		/// ReadingOrder are written as single bytes.
		/// </summary>
		void WriteCellAlignmentInfoCache() {
			CellAlignmentInfoCache cache = model.Cache.CellAlignmentInfoCache;
			int count = cache.Count;
			writer.Write(count - 1);
			for (int i = 1; i < count; i++) {
				CellAlignmentInfo info = cache[i];
				writer.Write((byte)info.HorizontalAlignment);
				writer.Write((byte)info.VerticalAlignment);
				writer.Write(info.Indent);
				writer.Write(info.JustifyLastLine);
				writer.Write((byte)info.ReadingOrder);
				writer.Write(info.RelativeIndent);
				writer.Write(info.ShrinkToFit);
				writer.Write(info.TextRotation);
				writer.Write(info.WrapText);
			}
		}
		#endregion

		#region Border Info Cache
		/// <summary>
		/// This skips entry 0. Seven line-style bytes come first, then the diagonal, outline and
		/// packed-option fields, then seven color indexes. The color indexes follow the same
		/// bottom, diagonal, horizontal, left, right, top, vertical order as the line styles.
		/// </summary>
		void WriteBorderInfoCache() {
			BorderInfoCache cache = model.Cache.BorderInfoCache;
			int count = cache.Count;
			writer.Write(count - 1);
			for (int i = 1; i < count; i++) {
				BorderInfo info = cache[i];
				writer.Write((byte)info.BottomLineStyle);
				writer.Write((byte)info.DiagonalLineStyle);
				writer.Write((byte)info.HorizontalLineStyle);
				writer.Write((byte)info.LeftLineStyle);
				writer.Write((byte)info.RightLineStyle);
				writer.Write((byte)info.TopLineStyle);
				writer.Write((byte)info.VerticalLineStyle);
				writer.Write(info.DiagonalDown);
				writer.Write(info.DiagonalUp);
				writer.Write(info.Outline);
				writer.Write(info.PackedOptions);
				writer.Write(info.BottomColorIndex);
				writer.Write(info.DiagonalColorIndex);
				writer.Write(info.HorizontalColorIndex);
				writer.Write(info.LeftColorIndex);
				writer.Write(info.RightColorIndex);
				writer.Write(info.TopColorIndex);
				writer.Write(info.VerticalColorIndex);
			}
		}
		#endregion

		#region Fill Info Cache
		/// <summary>
		/// The first two entries are skipped. For example, 5 entries write a count of 3 followed by
		/// entries 2, 3 and 4.
		/// </summary>
		void WriteFillInfoCache() {
			FillInfoCache cache = model.Cache.FillInfoCache;
			int count = cache.Count;
			writer.Write(count - 2);
			for (int i = 2; i < count; i++) {
				FillInfo info = cache[i];
				writer.Write(info.BackColorIndex);
				writer.Write(info.ForeColorIndex);
				writer.Write((byte)info.PatternType);
			}
		}
		#endregion

		#region Number Format Cache
		/// <summary>
		/// The first DefaultItemCount entries are left out. Each remaining format is stored as its
		/// format string, produced with the model's DataContext.
		/// </summary>
		void WriteNumberFormatCache() {
			NumberFormatCollection cache = model.Cache.NumberFormatCache;
			int count = cache.Count;
			writer.Write(count - cache.DefaultItemCount);
			for (int i = cache.DefaultItemCount; i < count; i++) {
				NumberFormat info = cache[i];
				WriteUnicodeString(info.GetFormatString(model.DataContext));
			}
		}
		#endregion

		#region CellFormat Cache
		/// <summary>
		/// Unlike the other caches, every entry is written, including index 0, and the count is the
		/// full Count.
		/// </summary>
		void WriteCellFormatCache() {
			CellFormatCache cache = model.Cache.CellFormatCache;
			int count = cache.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				CellFormatBase info = cache[i];
				// Entries that are not CellFormat have no style index, so -1 is written in its
				// place to keep every record the same shape.
				CellFormat format = info as CellFormat;
				if (format != null)
					writer.Write(format.StyleIndex);
				else
					writer.Write((int)-1);
				writer.Write(info.AlignmentIndex);
				writer.Write(info.BorderIndex);
				writer.Write(info.FlagsIndex);
				writer.Write(info.FontIndex);
				writer.Write(info.NumberFormatIndex);
				writer.Write(info.FillIndex);
				writer.Write(info.GradientFillInfoIndex);
				// Gradient stop indexes are appended only for gradient fills. Other fill types end
				// the record after GradientFillInfoIndex, so record length varies with the fill
				// type.
				ModelFillType fillType = info.Fill.FillType;
				if (fillType == ModelFillType.Gradient) {
					IGradientStopCollection gradientStopCollection = info.Fill.GradientFill.GradientStops;
					writer.Write(gradientStopCollection.Count);
					for (int j = 0; j < gradientStopCollection.Count; j++)
						writer.Write(gradientStopCollection.GetInfoIndex(j));
				}
			}
		}
		#endregion

		#region Differential Format Cache
		/// <summary>
		/// This skips entry 0, writing Count - 1 and then entries from index 1.
		/// </summary>
		void WriteDifferentialFormatCache() {
			DifferentialFormatCache cache = model.Cache.DifferentialFormatCache;
			int count = cache.Count;
			writer.Write(count - 1); 
			for (int i = 1; i < count; i++) {
				DifferentialFormat info = cache[i];
				WriteDifferentialFormat(info);
			}
		}

		void WriteDifferentialFormat(DifferentialFormat dxf) {
			writer.Write(dxf.AlignmentIndex);
			writer.Write(dxf.BorderIndex);
			writer.Write(dxf.FirstFlags.PackedValues);
			writer.Write(dxf.SecondFlags.PackedValues);
			writer.Write(dxf.FontIndex);
			writer.Write(dxf.NumberFormatIndex);
			writer.Write(dxf.NumberFormatId);
			// The fill type is written as a byte, which tells a reader which branch follows.
			// Pattern writes only FillIndex. Any other type writes GradientFillInfoIndex, the stop
			// count and each stop's info index.
			ModelFillType fillType = dxf.Fill.FillType;
			writer.Write((byte)fillType);
			if (fillType == ModelFillType.Pattern)
				writer.Write(dxf.FillIndex);
			else {
				writer.Write(dxf.GradientFillInfoIndex);
				IGradientStopCollection gradientStopCollection = dxf.Fill.GradientFill.GradientStops;
				writer.Write(gradientStopCollection.Count);
				for (int j = 0; j < gradientStopCollection.Count; j++)
					writer.Write(gradientStopCollection.GetInfoIndex(j));
			}
		}
		#endregion
		#region SortConditionInfo Cache
		/// <summary>
		/// This skips entry 0. IconSet and SortBy are written as shorts, and CustomList goes first
		/// as a string.
		/// </summary>
		void WriteSortConditionInfoCache() {
			SortConditionInfoCache cache = model.Cache.SortConditionInfoCache;
			int count = cache.Count;
			writer.Write(count - 1); 
			for (int i = 1; i < count; i++) {
				SortConditionInfo info = cache[i];
				WriteUnicodeString(info.CustomList);
				writer.Write(info.Descending);
				writer.Write(info.IconId);
				writer.Write((short)info.IconSet);
				writer.Write((short)info.SortBy);
				writer.Write(info.DifferentialFormatIndex);
			}
		}
		#endregion

		#region TableInfo Cache
		/// <summary>
		/// This skips entry 0. Each table entry writes its packed values and connection id, then
		/// its style name and comment strings.
		/// </summary>
		void WriteTableInfoCache() {
			TableInfoCache cache = model.Cache.TableInfoCache;
			int count = cache.Count;
			writer.Write(count - 1); 
			for (int i = 1; i < count; i++) {
				TableInfo info = cache[i];
				writer.Write(info.PackedValues);
				writer.Write(info.ConnectionId);
				WriteUnicodeString(info.StyleName);
				WriteUnicodeString(info.Comment);
			}
		}
		#endregion

		#region WorksheetProtectionInfo Cache
		/// <summary>
		/// The first two entries are skipped, so Count - 2 is written. Each remaining entry writes
		/// itself through its own Write method.
		/// </summary>
		void WriteWorksheetProtectionInfoCache() {
			WorksheetProtectionInfoCache cache = model.Cache.WorksheetProtectionInfoCache;
			int count = cache.Count;
			writer.Write(count - 2); 
			for (int i = 2; i < count; i++)
				cache[i].Write(writer);
		}
		#endregion

		#region DataValidationInfo Cache
		/// <summary>
		/// This skips entry 0. Each entry first writes its own fields through its Write method, and
		/// then the four message strings are appended in title, error, prompt title, prompt order.
		/// </summary>
		void WriteDataValidationInfoCache() {
			DataValidationInfoCache cache = model.Cache.DataValidationInfoCache;
			int count = cache.Count;
			writer.Write(count - 1); 
			for (int i = 1; i < count; i++) {
				DataValidationInfo info = cache[i];
				info.Write(writer);
				WriteUnicodeString(info.ErrorTitle);
				WriteUnicodeString(info.Error);
				WriteUnicodeString(info.PromptTitle);
				WriteUnicodeString(info.Prompt);
			}
		}
		#endregion

		#region TableStyleElementFormat Cache
		/// <summary>
		/// This skips entry 0. Each element format stores only two indexes: its differential format
		/// and its stripe size info.
		/// </summary>
		void WriteTableStyleElementFormatCache() {
			TableStyleElementFormatCache cache = model.Cache.TableStyleElementFormatCache;
			int count = cache.Count;
			writer.Write(count - 1); 
			for (int i = 1; i < count; i++) {
				TableStyleElementFormat info = cache[i];
				writer.Write(info.DifferentialFormatIndex);
				writer.Write(info.StripeSizeInfoIndex);
			}
		}
		#endregion

		#region ConditionalFormattingValueInfo Cache
		/// <summary>
		/// This skips entry 0 and lets each value entry write itself.
		/// </summary>
		void WriteConditionalFormattingValueInfoCache() {
			ConditionalFormattingValueInfoCache cache = model.Cache.ConditionalFormattingValueCache;
			int count = cache.Count;
			writer.Write(count - 1); 
			for (int i = 1; i < count; i++)
				cache[i].Write(writer);
		}
		#endregion
	}
	#endregion
}
