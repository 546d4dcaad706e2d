/*
 * Holds a chart text reference read from OpenXML as an optional formula body plus cached string
 * points, and converts it to and from the model's chart text objects. With a formula it yields a
 * text reference carrying the joined cache. Without one it yields rich text or a plain text value.
 * Cell and error values become points through their text form.
 */
using System.Text;
using CYMENEX.Office.Compatibility;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class OpenXmlStringReference : OpenXmlChartDataReference<StringPoint> {
		public ChartViewSeriesDirection? FormulaDirection { get; set; }
		public static OpenXmlStringReference FromChartTextRef(ChartTextRef textRef) {
			OpenXmlStringReference result = new OpenXmlStringReference();
			result.FormulaBody = textRef.FormulaBody;
			string plainText = textRef.PlainText;
			if(!string.IsNullOrEmpty(plainText))
				result.Points.Add(new StringPoint(0, plainText));
			return result;
		}
		public IChartText ToChartTextRef(IChartBase parent, bool fallbackToRichText) {
			string cache = GetCachedValueText();
			// With no formula the text is literal. If the cache is also empty, rich text gets one
			// empty paragraph with default character properties applied instead of plain text.
			if(string.IsNullOrEmpty(FormulaBody)) {
				if(fallbackToRichText) {
					ChartRichText richText = new ChartRichText(parent);
					if(string.IsNullOrEmpty(cache)) {
						DrawingTextParagraph paragraph = new DrawingTextParagraph(parent.DocumentModel);
						paragraph.ApplyParagraphProperties = true;
						paragraph.ParagraphProperties.ApplyDefaultCharacterProperties = true;
						richText.Paragraphs.Add(paragraph);
					}
					else
						richText.PlainText = cache;
					return richText;
				}
				else
					return new ChartTextValue(parent) { PlainText = cache };
			}
			else {
				ChartTextRef textRef = new ChartTextRef(parent);
				textRef.FormulaData.SetFormulaBodyTemporarily(FormulaBody);
				if(FormulaDirection != null)
					textRef.FormulaDirection = FormulaDirection.Value;
				if(!string.IsNullOrEmpty(cache))
					textRef.CachedValue = cache;
				return textRef;
			}
		}
		string GetCachedValueText() {
			// Joins point values in list order with single spaces, e.g. "Q1" and "Sales" give "Q1
			// Sales"; no points gives an empty string.
			string text = string.Empty;
			if(Points.Count > 0) {
				StringBuilder sb = new StringBuilder();
				foreach(StringPoint point in Points) {
					sb.Append(point.Value);
					sb.Append(" ");
				}
				if(sb.Length > 0) {
					// Drops the space appended after the last value.
					sb.Remove(sb.Length - 1, 1);
					text = sb.ToString();
				}
			}
			return text;
		}
		protected override StringPoint CreatePoint(VariantValue value, int index, WorkbookDataContext context) {
			// The point holds the variant's text, resolved through the workbook's shared string
			// table.
			string format = value.ToText(context).GetTextValue(context.Workbook.SharedStringTable);
			return new StringPoint(index, format);
		}
		protected override StringPoint CreatePoint(CellBase cell, int index, WorkbookDataContext context) {
			return CreatePoint(cell.Value, index, context);
		}
		/// <summary>
		/// Error values become points through their text, like any other value.
		/// </summary>
		protected override StringPoint CreatePointFromErrorValue(VariantValue value, int index, WorkbookDataContext context) {
			return CreatePoint(value, index, context);
		}
	}
}
