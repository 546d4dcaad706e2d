/*
 * Builds a chart-designer label of the form caption plus the data member in parentheses,
 * shortening the member name from its middle with an ellipsis until the measured text fits a given
 * pixel width. If the member is empty, a localized "none" text stands in for it.
 */
using System;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.Drawing.Internal;
using System.Drawing;

namespace CYMENEX.XtraCharts.Designer {
    public class DataMemberInfo {
        private const int MinDataMemberTextLength = 4;

        readonly string propertyName;
        readonly string caption;
        readonly string selectedDataMember;
        readonly ScaleType[] allowedScaleTypes;

        public string PropertyName { get { return propertyName; } }

        public string Caption { get { return caption; } }

        public string SelectedDataMember { get { return selectedDataMember; } }

        public ScaleType[] AllowedScaleTypes { get { return allowedScaleTypes; } }

        public DataMemberInfo(string propertyName, string caption, string selectedDataMember, ScaleType[] allowedScaleTypes) {
            this.propertyName = propertyName;
            this.caption = caption;
            this.selectedDataMember = selectedDataMember;
            this.allowedScaleTypes = allowedScaleTypes;
        }

        string GetDataMemberTextContainer(string text) {
            return "(" + text + ")";
        }

        /// <summary>
        /// When the full label is too wide, it searches for how many middle characters of the
        /// member to drop. For example, "ProductName" (11 characters) first loses 5 from index 3
        /// and becomes "Pro…ame".
        /// </summary>
        public string CalculateBoundedText(int maxWidth, Font font) {
            string emptyDataMemberText = ChartDesignerLocalizer.GetString(ChartDesignerStringId.ChartDataControl_SelectedDataMemberNone);
            string dataMemberText = String.IsNullOrEmpty(selectedDataMember) ? emptyDataMemberText : selectedDataMember;
            string actualText = caption + " " + GetDataMemberTextContainer(dataMemberText);

            SizeF textSize = TextMeasurer.Default.MeasureString(actualText, SystemDrawingConverter.CreateDXFont(font));
            if (textSize.Width <= maxWidth)
                return actualText;

            // The tail is the last shortened member and the head is the last member that was still
            // too wide. Each new attempt removes characters from the head.
            string dataMemberTextTail = dataMemberText;
            string dataMemberTextHead = dataMemberTextTail;

            int textRemoveCharsCount = 1;
            do {
                // Too wide: accept the cut and remove half of the new head next. It fits: step
                // back to the head and remove half as many characters.
                if (textSize.Width > maxWidth) {
                    dataMemberTextHead = dataMemberTextTail;
                    textRemoveCharsCount = dataMemberTextHead.Length / 2;
                }
                else
                    textRemoveCharsCount /= 2;

                // Centres the removed span so the ellipsis sits in the middle of the member text.
                int removeStartCharIndex = (dataMemberTextHead.Length - textRemoveCharsCount) / 2;
                dataMemberTextTail = dataMemberTextHead.Remove(removeStartCharIndex, textRemoveCharsCount);
                actualText = caption + " " + GetDataMemberTextContainer(dataMemberTextTail.Insert(removeStartCharIndex, "…"));
                textSize = TextMeasurer.Default.MeasureString(actualText, SystemDrawingConverter.CreateDXFont(font));

                // Stops once the text fits and no smaller cut remains to try.
                if (!(textSize.Width > maxWidth) && textRemoveCharsCount == 1)
                    break;
            } while (dataMemberTextTail.Length > MinDataMemberTextLength);
            // Drops the member entirely and shows only the caption if four or fewer of its
            // characters would remain.
            return dataMemberTextTail.Length <= MinDataMemberTextLength ? caption : actualText;
        }
    }
}
