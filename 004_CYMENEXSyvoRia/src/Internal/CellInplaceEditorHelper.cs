/*
 * Computes the text an in-place editor starts with for a cell. Text passed in is returned as is,
 * except that a lone digit gains "%" under a percent format. With no text, a hidden cell on a
 * locked sheet yields empty text and a formula cell yields its formula body. Numeric values are
 * shown as date/time text or as scaled percentages where the format calls for it. Every other
 * case, and any failed date/time rendering, goes through CalculateDefaultText.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberFormatting;
using System;
namespace CYMENEX.SyvoRia.Internal
{
	#region CellInplaceEditorHelper
	public static class CellInplaceEditorHelper
	{
		public static string CalculateEditorText(string text, ICell cell)
		{
			NumberFormat format = cell.ActualFormat;
			NumberFormatDesignator designators = GetDesignators(format, cell.Context);
			bool isPercent = (designators & NumberFormatDesignator.PercentCharacter) > 0;
			if (text != null)
			{
				// A single typed digit in a percent-formatted cell becomes, for example, "5%";
				// longer or non-digit text is returned unchanged.
				if ((text.Length == 1) && Char.IsDigit(text[0]) && isPercent)
					text += "%";
				return text;
			}
			// Hiding applies only while the sheet is locked; an unlocked sheet shows hidden cells'
			// content normally.
			if (cell.Worksheet.Properties.Protection.SheetLocked && ((IActualFormat)cell).ActualProtection.Hidden)
				return String.Empty;
			else
				if (cell.HasFormula)
					return cell.FormulaBody;
				else
				{
					VariantValue value = cell.Value;
					// Only numeric values get date/time or percent text; for example 0.25 under a
					// percent format becomes "25%" in the context culture, while non-numeric
					// values fall through to the default text.
					if (value.IsNumeric)
					{
						if (format.IsDateTime)
							return CalculateDateTimeText(format, designators, value, cell);
						else
							if (isPercent)
								return (value.NumericValue * 100).ToString(cell.Context.Culture) + "%";
					}
					return CalculateDefaultText(value, cell);
				}
		}
		static NumberFormatDesignator GetDesignators(NumberFormat format, WorkbookDataContext context)
		{
			// The localizer is pointed at the context culture first, so the designators reflect
			// the culture in effect for this workbook.
			context.NumberFormatLocalizer.SetCulture(context.Culture, context);
			return format.GetDesignators(context);
		}
		static string CalculateDateTimeText(NumberFormat format, NumberFormatDesignator designators, VariantValue value, ICell cell)
		{
			try
			{
				// Serials that the date system reports as errors skip date rendering and get the
				// default text instead.
				if (WorkbookDataContext.IsErrorDateTimeSerial(value.NumericValue, cell.Context.DateSystem))
					return CalculateDefaultText(value, cell);
				string dateText = String.Empty;
				double dateTime = value.NumericValue;
				// The date part is written when the serial is at least 1 or the format has day,
				// month or year symbols, using the cached format at index 14.
				if ((dateTime >= 1) || ((designators & (NumberFormatDesignator.DaySymbol | NumberFormatDesignator.MonthSymbol | NumberFormatDesignator.YearSymbol)) > 0))
				{
					dateText = cell.Context.Workbook.Cache.NumberFormatCache[14].Format(dateTime, cell.Context).Text;
				}
				// The time part is added when the serial has a fraction or the format has time
				// symbols. For example, 1.5 yields the date and the time separated by two spaces,
				// while 0.25 under a time-only format yields just the time.
				if ((dateTime != Math.Truncate(dateTime)) || ((designators & (NumberFormatDesignator.SecondSymbol | NumberFormatDesignator.MinuteSymbol | NumberFormatDesignator.HourSymbol)) > 0))
				{
					if (dateText.Length != 0)
						dateText += "  ";
					// The cached time format is 19 when the culture's long time pattern contains
					// "tt" and 21 otherwise.
					int formatIndex = cell.Context.Culture.DateTimeFormat.LongTimePattern.Contains("tt") ? 19 : 21;
					dateText += cell.Context.Workbook.Cache.NumberFormatCache[formatIndex].Format(dateTime, cell.Context).Text;
				}
				return dateText;
			}
			catch
			{
				// Any exception while formatting falls back to the default text rather than
				// propagating to the editor.
				return CalculateDefaultText(value, cell);
			}
		}
		/// <summary>
		/// Formats with the workbook's default number format; a quote-prefixed cell with a
		/// non-empty value gets a leading apostrophe, so "abc" becomes "'abc".
		/// </summary>
		static string CalculateDefaultText(VariantValue value, ICell cell)
		{
			NumberFormat defaultFormat = cell.Worksheet.Workbook.Cache.NumberFormatCache.DefaultItem;
			string result = defaultFormat.Format(value, cell.Context, NumberFormatParameters.Empty, true, true).Text;
			if (cell.FormatInfo.QuotePrefix && !value.IsEmpty)
				return result.Insert(0, "'");
			return result;
		}
	}
	#endregion
}
