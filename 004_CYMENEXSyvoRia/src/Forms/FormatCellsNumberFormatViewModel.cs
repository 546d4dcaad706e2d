/*
 * Drives a number-format dialog and the insert-cells and delete-cells dialogs.
 * FormatCellsNumberFormatViewModel keeps the dialog's choices in explicit interface properties and
 * passes itself to a category generator from CategoryNumberFormatGeneratorFactory. After a choice
 * changes, the setter asks that generator to rebuild the active NumberFormat and the caption
 * lists, then raises change notifications. The constructor fills the currency, locale, calendar
 * and custom-format tables before it creates the first generator. The two cell view models turn a
 * ShiftType of 0 to 3 into a set of flags, then pass themselves to a command that the control
 * supplies or that is created directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberFormatting;
using CYMENEX.Utils.Commands;

namespace CYMENEX.SyvoRia.Forms {
	#region FormatCellsNumberFormatViewModel
	/// <summary>
	/// Implements ICategoryNumberFormatGeneratorParameters so that the generator reads its settings
	/// from this same object. Each public property wraps an explicit interface property, adds an
	/// equality check, and refreshes the format and captions.
	/// </summary>
	public class FormatCellsNumberFormatViewModel : ViewModelBase, ICategoryNumberFormatGeneratorParameters {
		readonly WorkbookDataContext context;
		CategoryNumberFormatGenerator categoryGenerator;
		NumberFormat numberFormat;
		string customFormatCode;
		int selectedCustomIndex;
		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so every Add… helper below must be given
		/// entries that are distinct as keys.
		/// </summary>
		readonly Dictionary<INumberFormatCurrency, string> currencies = new Dictionary<INumberFormatCurrency, string>();
		readonly Dictionary<CultureInfo, string> locales = new Dictionary<CultureInfo, string>();
		readonly Dictionary<NumberFormatCalendar, string> calendarNames = new Dictionary<NumberFormatCalendar, string>();
		readonly List<NumberFormat> customFormats = new List<NumberFormat>();
		readonly List<NumberFormatResult> customCaptions = new List<NumberFormatResult>();
	  
		/// <summary>
		/// numberFormat is not checked for null; NumberSampleText returns an empty string while it
		/// is null.
		/// </summary>
		public FormatCellsNumberFormatViewModel(NumberFormat numberFormat, WorkbookDataContext context) {
			Guard.ArgumentNotNull(context, "context");
			this.numberFormat = numberFormat;
			this.context = context;
			List<CultureInfo> languages = new List<CultureInfo>(LanguageIdToCultureConverter.GetAllLanguages());
			// Removing the invariant culture here keeps PopulateLocales from adding it twice,
			// since it may add InvariantCulture itself as the document entry.
			languages.Remove(CultureInfo.InvariantCulture);
			// Both Populate methods sort this shared list in place before they use it, so each one
			// works on its own order.
			PopulateCurrencies(languages);
			PopulateLocales(languages);
			PopulateCalendarNames();
			CreateCustomFormats();
			// The generator must exist before UpdateFormatCaptions and the Calendars getter run,
			// because both read from it.
			categoryGenerator = CategoryNumberFormatGeneratorFactory.Get(this);
			UpdateFormatCaptions();
			OnPropertyChanged("Calendars");
		}
		#region Populate
		void PopulateCurrencies(List<CultureInfo> languages) {
			// Orders cultures by currency symbol, and by display name when the symbols are equal.
			// For example, two cultures that both use "$" end up next to each other in
			// alphabetical order of their names.
			languages.Sort(delegate(CultureInfo x, CultureInfo y) {
				   int result = x.NumberFormat.CurrencySymbol.CompareTo(y.NumberFormat.CurrencySymbol);
				   return result == 0 ? x.DisplayName.CompareTo(y.DisplayName) : result;
			   });
			// The list is built in a fixed order: the "none" entry first, then the document's
			// default symbol, then one entry per culture in sorted order, then the ISO codes in
			// alphabetical order.
			string defaultSymbol = CategoryNumberFormatGeneratorFactory.GetDefaultCurrencySymbol(DataContext);
			AddCurrency(NumberFormatCurrencyNone.Instance);
			AddCurrency(new NumberFormatCurrencyString(defaultSymbol));
			List<string> isoCurrencySymbols = new List<string>();
			for (int i = 0; i < languages.Count; i++) {
				CultureInfo culture = languages[i];
				AddCurrency(new NumberFormatCurrencyCulture(culture));
				// RegionInfo is built from the culture name. The Contains check keeps each ISO
				// code once, so many cultures that share a code produce a single entry for it.
				string currencySymbol = new RegionInfo(culture.Name).ISOCurrencySymbol;
				if (!isoCurrencySymbols.Contains(currencySymbol))
					isoCurrencySymbols.Add(currencySymbol);
			}
			isoCurrencySymbols.Sort();
			for (int i = 0; i < isoCurrencySymbols.Count; i++) {
				AddCurrency(new NumberFormatCurrency(isoCurrencySymbols[i]));
			}
		}
		void AddCurrency(INumberFormatCurrency currency) {
			currencies.Add(currency, currency.ToString());
		}
		void PopulateLocales(List<CultureInfo> languages) {
			// Re-sorts the same list by display name alone, replacing the currency-symbol order
			// left by PopulateCurrencies.
			languages.Sort(delegate(CultureInfo x, CultureInfo y) { return x.DisplayName.CompareTo(y.DisplayName); });
			CultureInfo documentCulture = context.Culture;
			// A culture that is not neutral is keyed as InvariantCulture, while the text still
			// shows the document culture's display name. For a specific culture such as en-US, the
			// key is InvariantCulture and the text is that culture's name.
			if (!documentCulture.IsNeutralCulture)
				documentCulture = CultureInfo.InvariantCulture;
			locales.Add(documentCulture, DataContext.Culture.DisplayName);
			for (int i = 0; i < languages.Count; i++) {
				CultureInfo item = languages[i];
				locales.Add(item, item.DisplayName);
			}
		}
		void PopulateCalendarNames() {
			// These eleven names are the only lookup source for the Calendars getter. A calendar
			// the generator reports that is missing here makes that getter throw.
			calendarNames.Add(NumberFormatCalendar.GregorianArabic, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_GregorianArabic));
			calendarNames.Add(NumberFormatCalendar.GregorianLocalized, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_GregorianLocalized));
			calendarNames.Add(NumberFormatCalendar.GregorianMiddleEastFrench, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_GregorianMiddleEastFrench));
			calendarNames.Add(NumberFormatCalendar.GregorianTransliteratedEnglish, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_GregorianTransliteratedEnglish));
			calendarNames.Add(NumberFormatCalendar.GregorianTransliteratedFrench, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_GregorianTransliteratedFrench));
			calendarNames.Add(NumberFormatCalendar.GregorianUSEnglish, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_GregorianUSEnglish));
			calendarNames.Add(NumberFormatCalendar.Hijri, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_Hijri));
			calendarNames.Add(NumberFormatCalendar.Japanese, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_Japanese));
			calendarNames.Add(NumberFormatCalendar.Korean, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_Korean));
			calendarNames.Add(NumberFormatCalendar.ThaiBuddhist, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_ThaiBuddhist));
			calendarNames.Add(NumberFormatCalendar.UmAlQura, SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_NumberFormatCalendar_UmAlQura));
		}
		/// <summary>
		/// Copies fixed index ranges of the workbook's number-format cache, in this order. The last
		/// range starts at 164 and runs to the end of the cache; it adds nothing when the cache has
		/// 164 entries or fewer.
		/// </summary>
		void CreateCustomFormats() {
			AddFormat(0, 4);
			AddFormat(37, 40);
			AddFormat(5, 11);
			AddFormat(48, 48);
			AddFormat(12, 22);
			AddFormat(45, 47);
			AddFormat(49, 49);
			AddFormat(41, 44);
			AddFormat(164, context.Workbook.Cache.NumberFormatCache.Count - 1);
			// Entry 0 was added with its own format string. Its caption is replaced with the
			// localized general designator, while customFormats[0] stays the same.
			customCaptions[0] = new NumberFormatResult(DataContext.NumberFormatLocalizer.Localization.GeneralDesignator);
		}
		/// <summary>
		/// endIndex is inclusive, so AddFormat(37, 40) adds four formats. Each step appends to both
		/// lists, which keeps customFormats[i] and customCaptions[i] in step.
		/// </summary>
		void AddFormat(int startIndex, int endIndex) {
			NumberFormatCollection formats = DataContext.Workbook.Cache.NumberFormatCache;
			for (int i = startIndex; i <= endIndex; i++) {
				NumberFormat format = formats[i];
				customFormats.Add(format);
				customCaptions.Add(new NumberFormatResult(format.GetFormatStringLocal(DataContext)));
			}
		}
		#endregion
		#region Properties
		public WorkbookDataContext DataContext { get { return context; } }
		public DocumentModel DocumentModel { get { return context.Workbook; } }
		public Dictionary<CultureInfo, string> Locales { get { return locales; } }
		public Dictionary<INumberFormatCurrency, string> Currencies { get { return currencies; } }
		/// <summary>
		/// Read from the current generator, so the list changes whenever NumberCategory puts in a
		/// new generator.
		/// </summary>
		public List<NumberFormatResult> FormatCaptions { get { return categoryGenerator.FormatCaptions; } }
		public List<NumberFormat> CustomFormats { get { return customFormats; } }
		public List<NumberFormatResult> CustomCaptions { get { return customCaptions; } }
		/// <summary>
		/// Casts this to the interface so the explicit implementations below can be reached from
		/// inside the class.
		/// </summary>
		ICategoryNumberFormatGeneratorParameters Parameters { get { return this; } }
		/// <summary>
		/// The setter never compares old and new values, so every assignment raises
		/// NumberSampleText.
		/// </summary>
		public NumberFormat NumberFormat {
			get { return numberFormat; }
			set {
				numberFormat = value;
				OnPropertyChanged("NumberSampleText");
			}
		}
		public Dictionary<FormatNumberCategory, string> NumberCategoryCaptions {
			get {
				// Builds a new dictionary on each read. It creates a generator for every category
				// except None only to read its caption.
				Dictionary<FormatNumberCategory, string> values = new Dictionary<FormatNumberCategory, string>();
				foreach (FormatNumberCategory categoryKey in Enum.GetValues(typeof(FormatNumberCategory))) {
					if (categoryKey == FormatNumberCategory.None) continue;
					values.Add(categoryKey, CategoryNumberFormatGeneratorFactory.Get(categoryKey, this).CategoryCaption);
				}
				return values;
			}
		}
		public Dictionary<NumberFormatCalendar, string> Calendars {
			get {
				// Built again on each read, and empty when the generator reports no calendars
				// (null).
				Dictionary<NumberFormatCalendar, string> result = new Dictionary<NumberFormatCalendar, string>();
				List<NumberFormatCalendar> source = categoryGenerator.Calendars;
				if (source != null)
					source.ForEach(delegate(NumberFormatCalendar x) { result.Add(x, calendarNames[x]); });
				return result;
			}
		}
		public int SelectedCategoryIndex {
			// Treats the enum's integer value as the list index, so category positions in the view
			// must match the FormatNumberCategory values.
			get { return (int)categoryGenerator.Category; }
			set { NumberCategory = (FormatNumberCategory)value; OnPropertyChanged("SelectedCategoryIndex"); }
		}
		public FormatNumberCategory NumberCategory {
			get { return categoryGenerator.Category; }
			set {
				// Takes a snapshot of every visibility flag before the generator is replaced.
				// After the switch, only the flags whose value changed are announced.
				if (NumberCategory == value) return;
				bool oldNumberDescriptionVisible = NumberDescriptionVisible;
				bool oldNumberDecimalControlVisible = NumberDecimalControlVisible;
				bool oldNumberTypeControlVisible = NumberTypeControlVisible;
				bool oldNumberTypeControlLocaleVisible = NumberTypeControlLocaleVisible;
				bool oldNumberCustomControlVisible = NumberCustomControlVisible;
				bool oldNegativeNumbersVisible = NegativeNumbersVisible;
				bool oldUseThousandSeparatorVisible = UseThousandSeparatorVisible;
				bool oldSymbolListVisible = SymbolListVisible;
				bool oldCalendarVisible = CalendarVisible;
				bool oldInputDatesVisible = InputDatesVisible;
				categoryGenerator = CategoryNumberFormatGeneratorFactory.Get(value, Parameters);
				UpdateNumberFormat();
				UpdateFormatCaptions();
				// The custom index and format code are saved before the NumberCategory
				// notification. They are then written back through the interface setters, which
				// restores them if a handler changed them and raises their notifications again.
				int selectedIndex = Parameters.SelectedCustomIndex;
				string formatCode = Parameters.CustomFormatCode;
				OnPropertyChanged("NumberCategory");
				Parameters.SelectedCustomIndex = selectedIndex;
				Parameters.CustomFormatCode = formatCode;
				OnPropertyChanged("NumberDescription");
				OnPropertyChanged("CategoryDescription");
				OnPropertyChanged("Calendars");
				if (oldNumberDescriptionVisible != NumberDescriptionVisible)
					OnPropertyChanged("NumberDescriptionVisible");
				if (oldNumberDecimalControlVisible != NumberDecimalControlVisible)
					OnPropertyChanged("NumberDecimalControlVisible");
				if (oldNumberTypeControlVisible != NumberTypeControlVisible)
					OnPropertyChanged("NumberTypeControlVisible");
				if (oldNumberTypeControlLocaleVisible != NumberTypeControlLocaleVisible)
					OnPropertyChanged("NumberTypeControlLocaleVisible");
				if (oldNumberCustomControlVisible != NumberCustomControlVisible)
					OnPropertyChanged("NumberCustomControlVisible");
				if (oldUseThousandSeparatorVisible != UseThousandSeparatorVisible)
					OnPropertyChanged("UseThousandSeparatorVisible");
				if (oldSymbolListVisible != SymbolListVisible)
					OnPropertyChanged("SymbolListVisible");
				if (oldNegativeNumbersVisible != NegativeNumbersVisible)
					OnPropertyChanged("NegativeNumbersVisible");
				if (oldCalendarVisible != CalendarVisible)
					OnPropertyChanged("CalendarVisible");
				if (oldInputDatesVisible != InputDatesVisible)
					OnPropertyChanged("InputDatesVisible");
			}
		}
		#region ICategoryNumberFormatGeneratorParameters implementation
		#region Locale
		/// <summary>
		/// The explicit auto-properties hold the state that the generator reads. The public
		/// wrappers only add change checks and refreshes.
		/// </summary>
		CultureInfo ICategoryNumberFormatGeneratorParameters.Locale { get; set; }
		public CultureInfo Locale {
			get { return Parameters.Locale; }
			set {
				if (Locale == value) return;
				Parameters.Locale = value;
				OnPropertyChanged("Locale");
				UpdateNumberFormat();
				UpdateFormatCaptions();
				OnPropertyChanged("Calendars");
				// Changing the locale resets the calendar through the public setter. That setter
				// refreshes the format and captions again only when the calendar was not already
				// GregorianLocalized.
				Calendar = NumberFormatCalendar.GregorianLocalized;
				OnPropertyChanged("CalendarVisible");
				// Stores the choice in a static field of CategoryNumberFormatGenerator, which is
				// shared by all instances.
				CategoryNumberFormatGenerator.cachedLocale = value;
			}
		}
		#endregion
		#region Calendar
		NumberFormatCalendar ICategoryNumberFormatGeneratorParameters.Calendar { get; set; }
		public NumberFormatCalendar Calendar {
			get { return Parameters.Calendar; }
			set {
				if (Calendar == value) return;
				Parameters.Calendar = value;
				OnPropertyChanged("Calendar");
				UpdateNumberFormat();
				UpdateFormatCaptions();
				// When the new calendar's generator hides the input-dates option, InputDates is
				// forced to false. That setter calls UpdateNumberFormat again if the value was
				// true.
				if (!InputDatesVisible) InputDates = false;
				OnPropertyChanged("InputDatesVisible");
				// Also stored in a static field shared across generators, like the locale.
				CategoryNumberFormatGenerator.cachedCalendar = value;
			}
		}
		#endregion
		#region InputDates
		bool ICategoryNumberFormatGeneratorParameters.InputDates { get; set; }
		public bool InputDates {
			get { return Parameters.InputDates; }
			set {
				if (InputDates == value) return;
				Parameters.InputDates = value;
				OnPropertyChanged("InputDates");
				UpdateNumberFormat();
			}
		}
		#endregion
		#region Currency
		INumberFormatCurrency ICategoryNumberFormatGeneratorParameters.Currency { get; set; }
		public INumberFormatCurrency Currency {
			get { return Parameters.Currency; }
			set {
				if (Currency == value) return;
				Parameters.Currency = value;
				UpdateNumberFormat();
				// Raises CurrencySymbol instead of Currency, after the format has been rebuilt and
				// before the captions are.
				OnPropertyChanged("CurrencySymbol");
				UpdateFormatCaptions();
			}
		}
		#endregion
		#region UseThousandSeparator
		bool ICategoryNumberFormatGeneratorParameters.UseThousandSeparator { get; set; }
		public bool UseThousandSeparator {
			get { return Parameters.UseThousandSeparator; }
			set {
				if (UseThousandSeparator == value) return;
				Parameters.UseThousandSeparator = value;
				UpdateNumberFormat();
				OnPropertyChanged("UseThousandSeparator");
				UpdateFormatCaptions();
			}
		}
		#endregion
		#region DecimalPlaces
		int ICategoryNumberFormatGeneratorParameters.DecimalPlaces { get; set; }
		public int DecimalPlaces {
			get { return Parameters.DecimalPlaces; }
			set {
				if (DecimalPlaces == value) return;
				Parameters.DecimalPlaces = value;
				UpdateNumberFormat();
				OnPropertyChanged("DecimalPlaces");
				UpdateFormatCaptions();
			}
		}
		#endregion
		#region SelectedCustomIndex
		/// <summary>
		/// Unlike the auto-properties, this one is backed by a field and raises SelectedCustomIndex
		/// itself. Every internal write therefore notifies the view.
		/// </summary>
		int ICategoryNumberFormatGeneratorParameters.SelectedCustomIndex {
			get { return selectedCustomIndex; }
			set {
				selectedCustomIndex = value;
				OnPropertyChanged("SelectedCustomIndex");
			}
		}
		public int SelectedCustomIndex {
			get { return Parameters.SelectedCustomIndex; }
			set {
				if (SelectedCustomIndex == value) return;
				// The code comes from the current category's FormatCaptions. An index out of
				// range, such as -1 or a value at or above Count, clears the code to an empty
				// string.
				if (value >= 0 && FormatCaptions != null && value < FormatCaptions.Count)
					Parameters.CustomFormatCode = FormatCaptions[value].Text;
				else
					Parameters.CustomFormatCode = String.Empty;
				// The code is written before the index, so a handler reacting to the index
				// notification sees the matching code.
				Parameters.SelectedCustomIndex = value;
				UpdateNumberFormat();
			}
		}
		#endregion
		#region SelectedNumberIndex
		int ICategoryNumberFormatGeneratorParameters.SelectedNumberIndex { get; set; }
		public int SelectedNumberIndex {
			get { return Parameters.SelectedNumberIndex; }
			set {
				if (SelectedNumberIndex == value) return;
				Parameters.SelectedNumberIndex = value;
				UpdateNumberFormat();
				OnPropertyChanged("SelectedNumberIndex");
			}
		}
		#endregion
		#region SelectedTypeIndex
		int ICategoryNumberFormatGeneratorParameters.SelectedTypeIndex { get; set; }
		public int SelectedTypeIndex {
			get { return Parameters.SelectedTypeIndex; }
			set {
				if (SelectedTypeIndex == value) return;
				Parameters.SelectedTypeIndex = value;
				UpdateNumberFormat();
				OnPropertyChanged("SelectedTypeIndex");
			}
		}
		#endregion
		#region CustomFormatCode
		string ICategoryNumberFormatGeneratorParameters.CustomFormatCode {
			get { return customFormatCode; }
			set {
				customFormatCode = value;
				OnPropertyChanged("CustomFormatCode");
			}
		}
		/// <summary>
		/// The code is stored first, then the index is set to -1 through the interface setter.
		/// Using the interface setter avoids the public setter, which would replace the typed code
		/// with a caption or an empty string.
		/// </summary>
		public string CustomFormatCode {
			get { return Parameters.CustomFormatCode; }
			set {
				if (CustomFormatCode == value) return;
				Parameters.CustomFormatCode = value;
				Parameters.SelectedCustomIndex = -1;
				UpdateNumberFormat();
			}
		}
		#endregion
		#endregion
		#region Visibility
		public bool NumberDescriptionVisible { get { return categoryGenerator.NumberDescriptionVisible; } }
		public bool NumberDecimalControlVisible { get { return categoryGenerator.DecimalControlVisible; } }
		public bool NumberTypeControlVisible { get { return categoryGenerator.TypeControlVisible; } }
		public bool NumberTypeControlLocaleVisible { get { return categoryGenerator.TypeControlLocaleVisible; } }
		public bool NumberCustomControlVisible { get { return categoryGenerator.CustomControlVisible; } }
		public bool UseThousandSeparatorVisible { get { return categoryGenerator.UseThousandSeparatorVisible; } }
		public bool SymbolListVisible { get { return categoryGenerator.SymbolListVisible; } }
		public bool NegativeNumbersVisible { get { return categoryGenerator.NegativeNumbersVisible; } }
		public bool CalendarVisible { get { return categoryGenerator.CalendarVisible; } }
		public bool InputDatesVisible { get { return categoryGenerator.InputDatesVisible; } }
		#endregion
		public string NumberDescription { get { return categoryGenerator.NumberDescription; } }
		public string CategoryDescription { get { return categoryGenerator.CategoryDescription; } }
		/// <summary>
		/// Formats the active cell of the active sheet with the current NumberFormat and returns
		/// only the resulting text.
		/// </summary>
		public string NumberSampleText {
			get {
				if (NumberFormat == null) return String.Empty;
				Worksheet sheet = DocumentModel.ActiveSheet;
				CellPosition pos = sheet.Selection.ActiveCell;
				ICell cell = sheet.GetCellForFormatting(pos.Column, pos.Row);
				return cell.GetFormatResultCore(NumberFormat, NumberFormatParameters.Empty).Text;
			}
		}
		#endregion
		/// <summary>
		/// The generator rebuilds its formats first. If the type list is visible and the index is
		/// past its end, the index is reset. For example, with 3 formats and index 5, the index
		/// becomes 0; that setter calls this method again, and the inner call sees a valid index.
		/// </summary>
		void UpdateNumberFormat() {
			categoryGenerator.Update();
			if (categoryGenerator.TypeControlVisible && categoryGenerator.Formats.Count <= SelectedTypeIndex)
				SelectedTypeIndex = 0;
			// Goes through the public NumberFormat setter, so the sample text is re-announced on
			// every update.
			NumberFormat = categoryGenerator.ActiveFormat;
		}
		/// <summary>
		/// Saves the selected indices before FormatCaptions is announced and assigns them back
		/// after. The public setters return early when nothing changed, so only indices a handler
		/// reset are applied again and re-announced.
		/// </summary>
		void UpdateFormatCaptions() {
			categoryGenerator.UpdateCaptions();
			int numberIndex = SelectedNumberIndex;
			int typeIndex = SelectedTypeIndex;
			OnPropertyChanged("FormatCaptions");
			SelectedNumberIndex = numberIndex;
			SelectedTypeIndex = typeIndex;
		}
	}
	#endregion
	#region InsertDeleteCellsViewModel
	/// <summary>
	/// Shared base for the two cell dialogs. It holds the control and the entire-row and
	/// entire-column flags, which the subclasses' ShiftType setters assign.
	/// </summary>
	public abstract class InsertDeleteCellsViewModel : ViewModelBase {
		readonly ISpreadsheetControl control;
		bool entireRow;
		bool entireColumn;
		#region Properties
		public abstract bool IsInsertOperation { get; }
		public abstract string Caption { get; }
		public abstract string TypeOperationText { get; }
		public abstract string ShiftCellsHorizontallyText { get; }
		public abstract string ShiftCellsVerticallyText { get; }
		public abstract int ShiftType { get; set; }
		#endregion
		public abstract void ApplyChanges();
		/// <summary>
		/// The control must not be null; Guard.ArgumentNotNull rejects it before it is stored.
		/// </summary>
		protected InsertDeleteCellsViewModel(ISpreadsheetControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
		}
		public ISpreadsheetControl Control { get { return control; } }
		/// <summary>
		/// Neither flag setter raises a change notification; the view learns of changes only
		/// through ShiftType.
		/// </summary>
		public bool EntireRow {
			get { return entireRow; }
			set {
				if (EntireRow == value) return;
				entireRow = value;
			}
		}
		public bool EntireColumn {
			get { return entireColumn; }
			set {
				if (EntireColumn == value) return;
				entireColumn = value;
			}
		}
	}
	#endregion
	#region InsertCellsViewModel
	public class InsertCellsViewModel : InsertDeleteCellsViewModel {
		bool shiftCellsRight;
		bool shiftCellsDown;
		int shiftTypeVal = 0;
		public InsertCellsViewModel(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override bool IsInsertOperation { get { return true; } }
		public override string Caption { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.InsertDeleteCellsForm_InsertCaption); } }
		public override string TypeOperationText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.InsertDeleteCellsForm_InsertTypeOperation); } }
		public override string ShiftCellsHorizontallyText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.InsertDeleteCellsForm_Right); } }
		public override string ShiftCellsVerticallyText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.InsertDeleteCellsForm_Down); } }
		public bool ShiftCellsRight {
			get { return shiftCellsRight; }
			set {
				if (ShiftCellsRight == value) return;
				shiftCellsRight = value;
			}
		}
		public bool ShiftCellsDown {
			get { return shiftCellsDown; }
			set {
				if (ShiftCellsDown == value) return;
				shiftCellsDown = value;
			}
		}
		/// <summary>
		/// ShiftType 0 sets shift right, 1 sets shift down, 2 sets entire row and 3 sets entire
		/// column; each case clears the other three flags. Any other value is stored and announced,
		/// but the flags stay as they were.
		/// </summary>
		public override int ShiftType {
			get { return shiftTypeVal; }
			set {
				if (ShiftType == value) return;
				shiftTypeVal = value;
				switch (shiftTypeVal) {
					case 0:
						ShiftCellsRight = true;
						ShiftCellsDown = false;
						EntireRow = false;
						EntireColumn = false;
						break;
					case 1:
						ShiftCellsRight = false;
						ShiftCellsDown = true;
						EntireRow = false;
						EntireColumn = false;
						break;
					case 2:
						ShiftCellsRight = false;
						ShiftCellsDown = false;
						EntireRow = true;
						EntireColumn = false;
						break;
					case 3:
						ShiftCellsRight = false;
						ShiftCellsDown = false;
						EntireRow = false;
						EntireColumn = true;
						break;
					default:
						break;
				}
				OnPropertyChanged("ShiftType");
			}
		}
		#endregion
		public override void ApplyChanges() {
			CreateCommand().ApplyChanges(this);
		}
		/// <summary>
		/// Asks the control for the command by its id and falls back to a new InsertCellsCommand
		/// when the result is null or of another type. The cast to ICommandAwareControl throws
		/// InvalidCastException if the control does not implement it.
		/// </summary>
		InsertCellsCommand CreateCommand() {
			InsertCellsCommand command = ((ICommandAwareControl<SpreadsheetCommandId>)Control).CreateCommand(SpreadsheetCommandId.InsertCells) as InsertCellsCommand;
			if (command == null)
				command = new InsertCellsCommand(Control);
			return command;
		}
	}
	#endregion
	#region DeleteCellsViewModel
	/// <summary>
	/// Mirrors InsertCellsViewModel with shifts to the left and up, and uses the remove-cells
	/// command.
	/// </summary>
	public class DeleteCellsViewModel : InsertDeleteCellsViewModel {
		bool shiftCellsLeft;
		bool shiftCellsUp;
		int shiftTypeVal = 0;
		public DeleteCellsViewModel(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		public override bool IsInsertOperation { get { return false; } }
		public override string Caption { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.InsertDeleteCellsForm_DeleteCaption); } }
		public override string TypeOperationText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.InsertDeleteCellsForm_DeleteTypeOperation); } }
		public override string ShiftCellsHorizontallyText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.InsertDeleteCellsForm_Left); } }
		public override string ShiftCellsVerticallyText { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.InsertDeleteCellsForm_Up); } }
		public bool ShiftCellsLeft {
			get { return shiftCellsLeft; }
			set {
				if (ShiftCellsLeft == value) return;
				shiftCellsLeft = value;
			}
		}
		public bool ShiftCellsUp {
			get { return shiftCellsUp; }
			set {
				if (ShiftCellsUp == value) return;
				shiftCellsUp = value;
			}
		}
		/// <summary>
		/// ShiftType 0 sets shift left, 1 sets shift up, 2 sets entire row and 3 sets entire
		/// column. Other values leave the flags unchanged, but they are still stored and announced.
		/// </summary>
		public override int ShiftType {
			get { return shiftTypeVal; }
			set {
				if (ShiftType == value) return;
				shiftTypeVal = value;
				switch (shiftTypeVal) {
					case 0:
						ShiftCellsLeft = true;
						ShiftCellsUp = false;
						EntireRow = false;
						EntireColumn = false;
						break;
					case 1:
						ShiftCellsLeft = false;
						ShiftCellsUp = true;
						EntireRow = false;
						EntireColumn = false;
						break;
					case 2:
						ShiftCellsLeft = false;
						ShiftCellsUp = false;
						EntireRow = true;
						EntireColumn = false;
						break;
					case 3:
						ShiftCellsLeft = false;
						ShiftCellsUp = false;
						EntireRow = false;
						EntireColumn = true;
						break;
					default:
						break;
				}
				OnPropertyChanged("ShiftType");
			}
		}
		#endregion
		public override void ApplyChanges() {
			CreateCommand().ApplyChanges(this);
		}
		/// <summary>
		/// Same lookup as the insert dialog, using the RemoveCells id, with a new
		/// RemoveCellsCommand when the control returns nothing usable.
		/// </summary>
		RemoveCellsCommand CreateCommand() {
			RemoveCellsCommand command = ((ICommandAwareControl<SpreadsheetCommandId>)Control).CreateCommand(SpreadsheetCommandId.RemoveCells) as RemoveCellsCommand;
			if (command == null)
				command = new RemoveCellsCommand(Control);
			return command;
		}
	}
	#endregion
}
