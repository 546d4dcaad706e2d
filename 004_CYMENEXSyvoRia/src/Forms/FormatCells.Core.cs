/*
 * Declares the Format Cells tab choice, the number categories and the reference-editing view model
 * contract. It also declares the parameters a number format generator reads and writes, and the
 * currency contract that adds currency elements to a format.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Formulas;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberFormatting;
using CYMENEX.SyvoRia.Office.Utils;
using CYMENEX.SyvoRia.Utils;
using System.Drawing;

namespace CYMENEX.SyvoRia.Forms {
    #region FormatCellsFormInitialTabPage
    public enum FormatCellsFormInitialTabPage {
        Number,
        Alignment,
        Font,
        Border,
        Fill,
        Protection
    }
	#endregion

	#region FormatNumberCategory
	/// <summary>
	/// None is -1, so General follows at 0 and the rest count up to Custom at 10.
	/// </summary>
	public enum FormatNumberCategory {
		None = -1,
		General,
		Number,
		Currency,
		Accounting,
		Date,
		Time,
		Percentage,
		Fraction,
		Scientific,
		Text,
		Custom
	}
	#endregion

	#region IReferenceEditViewModel
	/// <summary>
	/// Extending INotifyPropertyChanged means every implementation exposes PropertyChanged
	/// alongside its Control.
	/// </summary>
	public interface IReferenceEditViewModel : INotifyPropertyChanged {
		ISpreadsheetControl Control { get; }
	}
	#endregion

	#region ICategoryNumberFormatGeneratorParameters
	public interface ICategoryNumberFormatGeneratorParameters {
		NumberFormat NumberFormat { get; }
		WorkbookDataContext DataContext { get; }
		/// <summary>
		/// The keys are INumberFormatCurrency objects, so lookups rely on that type's Equals and
		/// GetHashCode.
		/// </summary>
		Dictionary<INumberFormatCurrency, string> Currencies { get; }
		List<NumberFormat> CustomFormats { get; }
		List<NumberFormatResult> CustomCaptions { get; }
		bool UseThousandSeparator { get; set; }
		CultureInfo Locale { get; set; }
		NumberFormatCalendar Calendar { get; set; }
		bool InputDates { get; set; }
		int DecimalPlaces { get; set; }
		INumberFormatCurrency Currency { get; set; }
		int SelectedNumberIndex { get; set; }
		int SelectedCustomIndex { get; set; }
		int SelectedTypeIndex { get; set; }
		string CustomFormatCode { get; set; }
	}
	#endregion

	#region INumberFormatCurrency
	public interface INumberFormatCurrency {
		CultureInfo GetCulture(CultureInfo defaultCulture);
		/// <summary>
		/// Add receives the element list, a pattern, a currency index and a fallback culture, and
		/// returns the resulting display locale.
		/// </summary>
		NumberFormatDisplayLocale Add(List<INumberFormatElement> elements, string pattern, int currencyIndex, CultureInfo defaultCulture);
	}
	#endregion
}
