/*
 * Holds a chart's per-point data labels, resolves whether a label group shows anything, where it
 * sits and how its text is turned, and pairs two number formats. The collection passes range,
 * sheet and history events on to each label it holds. The helper methods let series-level settings
 * win over view-level ones whenever the series group has Apply set. Visibility needs a shown field
 * and, for non-default text, a visible text fill or outline.
 */
namespace CYMENEX.SyvoRia.Model {
    #region DataLabelCollection
    /// <summary>
    /// Each label keeps the item index it was created with, and copies and lookups rely on it.
    /// </summary>
    public class DataLabelCollection : ChartUndoableCollectionSupportsCopyFrom<DataLabel> {
        public DataLabelCollection(IChart parent)
            : base(parent) {
        }
        /// <summary>
        /// Linear scan returning the first label whose ItemIndex matches, or null when none does,
        /// so duplicates after the first are never found.
        /// </summary>
        public DataLabel FindByItemIndex(int itemIndex) {
            foreach (DataLabel item in this)
                if (item.ItemIndex == itemIndex)
                    return item;
            return null;
        }
        protected override DataLabel CreateNewItem(DataLabel source) {
            // The copy is built under this collection's Parent, not the source's, keeping the
            // source's ItemIndex before the remaining properties are copied over.
            DataLabel result = new DataLabel(Parent, source.ItemIndex);
            result.CopyFrom(source);
            return result;
        }
        /// <summary>
        /// These three methods only forward the event to every label in turn; the labels do the
        /// actual reference updates.
        /// </summary>
        public void OnRangeInserting(InsertRangeNotificationContext context) {
            foreach (DataLabel item in this)
                item.OnRangeInserting(context);
        }
        public void OnRangeRemoving(RemoveRangeNotificationContext context) {
            foreach (DataLabel item in this)
                item.OnRangeRemoving(context);
        }
        public void OnSheetRemoving(SheetRemovedFormulaWalker visitor) {
            foreach (DataLabel item in this)
                item.OnSheetRemoving(visitor);
        }
        public override DataLabel DeserializeItem(CYMENEX.Office.History.IHistoryReader reader) {
            // History stores labels by an integer id; a missing object or one of another type
            // yields null because of the as-cast.
            return reader.GetObject(reader.ReadInt32()) as DataLabel;
        }
    }
    #endregion
    #region DataLabelsHelper
    public static class DataLabelsHelper {
        public static bool IsDataLabelsVisible(DataLabels viewDataLabels, DataLabels seriesDataLabels) {
            if (seriesDataLabels.Apply)
                return IsDataLabelsVisible(seriesDataLabels);
            return IsDataLabelsVisible(viewDataLabels);
        }
        public static bool IsDataLabelsVisible(DataLabels dataLabels) {
            // One visible individual label makes the whole group count as visible, even if the
            // group-level flags are all off.
            foreach (DataLabel item in dataLabels.Labels) {
                if (IsDataLabelsVisibleCore(item))
                    return true;
                // Rich text with any characters counts as visible even when no Show flag is set.
                if (item.Text.TextType == ChartTextType.Rich && !string.IsNullOrEmpty(item.Text.PlainText))
                    return true;
            }
            return IsDataLabelsVisibleCore(dataLabels);
        }
        static bool IsDataLabelsVisibleCore(DataLabelBase dataLabel) {
            // A deleted label is hidden whatever its flags; otherwise at least one of the five
            // Show flags must be set.
            bool result = !dataLabel.Delete && (dataLabel.ShowCategoryName || dataLabel.ShowSeriesName || dataLabel.ShowValue || dataLabel.ShowPercent || dataLabel.ShowBubbleSize);
            // Default text properties skip the fill check, so only customised text can be hidden
            // by a missing fill.
            if (result && !dataLabel.TextProperties.IsDefault)
                DataLabelsTextPropertiesVisible(ref result, dataLabel.TextProperties);
            return result;
        }
        public static DataLabelPosition GetDataLabelsPosition(DataLabels viewDataLabels, DataLabels seriesDataLabels, DataLabelPosition defaultPosition) {
            if (seriesDataLabels.Apply)
                return GetDataLabelsPosition(seriesDataLabels, defaultPosition);
            return GetDataLabelsPosition(viewDataLabels, defaultPosition);
        }
        public static DataLabelPosition GetDataLabelsPosition(DataLabels dataLabels, DataLabelPosition defaultPosition) {
            // Default is resolved to the caller's fallback, so Default is returned only when the
            // fallback is itself Default.
            DataLabelPosition result = dataLabels.LabelPosition;
            if (result == DataLabelPosition.Default)
                result = defaultPosition;
            return result;
        }
        public static DataLabelTextDirection GetDataLabelTextDirection(DataLabels viewDataLabels, DataLabels seriesDataLabels) {
            if (seriesDataLabels.Apply)
                return GetDataLabelTextDirection(seriesDataLabels);
            return GetDataLabelTextDirection(viewDataLabels);
        }
        static DataLabelTextDirection GetDataLabelTextDirection(DataLabels dataLabels) {
            return GetDataLabelTextDirectionCore(dataLabels.TextProperties);
        }
        public static bool IsDataLabelsVisible(DataLabelsEx dataLabels) {
            // Unlike the plain DataLabels overload, Apply off means hidden here, with no
            // view-level fallback.
            if (!dataLabels.Apply)
                return false;
            foreach (DataLabelEx item in dataLabels.Labels)
                if (IsDataLabelsVisibleCore(item))
                    return true;
            return IsDataLabelsVisibleCore(dataLabels);
        }
        static bool IsDataLabelsVisibleCore(DataLabelExBase dataLabel) {
            // Any visibility other than None counts as shown before the fill check.
            bool result = dataLabel.LabelVisibility != DataLabelVisibility.None;
            if (result && !dataLabel.TextProperties.IsDefault)
                DataLabelsTextPropertiesVisible(ref result, dataLabel.TextProperties);
            return result;
        }
        public static DataLabelPosition GetDataLabelsPosition(DataLabelsEx seriesDataLabels) {
            if (seriesDataLabels.Apply)
                return seriesDataLabels.LabelPosition;
            return DataLabelPosition.Default;
        }
        public static DataLabelTextDirection GetDataLabelTextDirection(DataLabelsEx seriesDataLabels) {
            if (seriesDataLabels.Apply)
                return GetDataLabelTextDirectionCore(seriesDataLabels);
            // Without Apply the direction is always reported as Horizontal.
            return DataLabelTextDirection.Horizontal;
        }
        static DataLabelTextDirection GetDataLabelTextDirectionCore(DataLabelsEx dataLabels) {
            return GetDataLabelTextDirectionCore(dataLabels.TextProperties);
        }
        static void DataLabelsTextPropertiesVisible(ref bool result, TextProperties textProperties) {
            CYMENEX.Office.Drawing.DrawingTextParagraphCollection paragraphs = textProperties.Paragraphs;
            // With no paragraphs the result is left as it was, so the label stays visible.
            if (paragraphs.Count > 0) {
                CYMENEX.Office.Drawing.DrawingTextCharacterProperties defaultCharacterProperties = paragraphs[0].ParagraphProperties.DefaultCharacterProperties;
                // Only the first paragraph matters: its first run's properties if it has runs,
                // else the paragraph's default character properties.
                CYMENEX.Office.Drawing.DrawingTextCharacterProperties currentCharacterProperties = paragraphs[0].Runs.Count > 0 ? paragraphs[0].Runs[0].RunProperties : defaultCharacterProperties;
                // Text stays visible if its fill is anything but NoFill, or its outline fill is
                // neither NoFill nor None.
                result = result && ((currentCharacterProperties.Fill.FillType != CYMENEX.Office.Drawing.DrawingFillType.NoFill) || (currentCharacterProperties.Outline.Fill.FillType != CYMENEX.Office.Drawing.DrawingFillType.NoFill && currentCharacterProperties.Outline.Fill.FillType != CYMENEX.Office.Drawing.DrawingFillType.None));
            }
        }
        static DataLabelTextDirection GetDataLabelTextDirectionCore(TextProperties textProperties) {
            // The converted rotation is truncated to whole degrees by the int cast.
            int angle = (int)CYMENEX.Office.Drawing.DrawingValueConverter.FromPositiveFixedAngle(textProperties.BodyProperties.Rotation);
            CYMENEX.Office.DrawingML.DrawingTextVerticalTextType textDirection = textProperties.BodyProperties.VerticalText;
            if (textDirection == CYMENEX.Office.DrawingML.DrawingTextVerticalTextType.WordArtVert)
                return DataLabelTextDirection.Stacked;
            bool angleIsPositive = angle >= 0;
            // C# remainder keeps the sign, so 450 gives 90 and -270 stays -270.
            int angleRemainder = angle % 360;
            int absValue = System.Math.Abs(angleRemainder);
            if (absValue == 0)
                return DataLabelTextDirection.Horizontal;
            // 90, 450 or -270 all land here as Rotated90, since -270 is the same turn as +90.
            if ((angleIsPositive && angleRemainder == 90) || (!angleIsPositive && absValue == 270))
                return DataLabelTextDirection.Rotated90;
            // 270 or -90 land here as Rotated270.
            if ((angleIsPositive && angleRemainder == 270) || (!angleIsPositive && absValue == 90))
                return DataLabelTextDirection.Rotated270;
            // Any other angle, such as 45, falls back to Horizontal.
            return DataLabelTextDirection.Horizontal;
        }
    }
    #endregion
    #region DataLabelNumberFormat
    /// <summary>
    /// Both formats are set once in the constructor and cannot be changed afterwards.
    /// </summary>
    public class DataLabelNumberFormat {
        public DataLabelNumberFormat(NumberFormatOptions format, NumberFormatOptions parentFormat) {
            Format = format;
            ParentFormat = parentFormat;
        }
        public NumberFormatOptions Format { get; private set; }
        public NumberFormatOptions ParentFormat { get; private set; }
    }
    #endregion
}
