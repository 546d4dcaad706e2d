/*
 * Describes the currency-symbol choices a number-format form offers and lets each one add its own
 * elements to a format being built. Every currency option implements INumberFormatCurrency:
 * GetCulture says which culture's rules apply, and Add appends elements to the caller's element
 * list and returns the display-locale element it added, or null if it added none. Equals and
 * GetHashCode let options be compared; ToString supplies the text shown for each choice.
 * NumberFormatsByCulture holds per-culture format strings: date formats keyed by calendar, plus
 * one list of time formats.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberFormatting;
using CYMENEX.SyvoRia.Localization;
namespace CYMENEX.SyvoRia.Forms {
	#region NumberFormatCurrencyNone
	public class NumberFormatCurrencyNone : INumberFormatCurrency {
		/// <summary>
		/// Shared instance; the constructor is protected, so apart from this field only subclasses
		/// create instances.
		/// </summary>
		public static NumberFormatCurrencyNone Instance = new NumberFormatCurrencyNone();
		protected NumberFormatCurrencyNone() {
		}
		#region INumberFormatCurrency Members
		public CultureInfo GetCulture(CultureInfo defaultCulture) {
			return defaultCulture;
		}
		/// <summary>
		/// When the pattern's '$' comes after its 'n', each character of the default culture's
		/// currency symbol is added as an underline element; nothing is added otherwise, including
		/// when '$' is absent, because IndexOf then returns -1. Always returns null.
		/// </summary>
		public virtual NumberFormatDisplayLocale Add(List<INumberFormatElement> elements, string pattern, int currencyIndex, CultureInfo defaultCulture) {
			if (pattern.IndexOf('$') > pattern.IndexOf('n')) {
				string currency = defaultCulture.NumberFormat.CurrencySymbol;
				for (int i = 0; i < currency.Length; i++) {
					char ch = currency[i];
					elements.Add(new NumberFormatUnderline(ch));
				}
			}
			return null;
		}
		#endregion
		public override int GetHashCode() {
			return 0;
		}
		/// <summary>
		/// Reference equality, so only the same object compares equal to a plain instance.
		/// </summary>
		public override bool Equals(object obj) {
			return this == obj;
		}
		public override string ToString() {
			return SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_CurrencySymbol_None);
		}
	}
	#endregion
	#region NumberFormatCurrencyString
	public class NumberFormatCurrencyString : NumberFormatCurrencyNone {
		readonly string currency;
		public NumberFormatCurrencyString(string currency) {
			this.currency = currency;
		}
		protected string Currency { get { return currency; } }
		/// <summary>
		/// Adds the stored text as one quoted-text element, or nothing if it is empty, and returns
		/// null because no display-locale element is created.
		/// </summary>
		public override NumberFormatDisplayLocale Add(List<INumberFormatElement> elements, string pattern, int currencyIndex, CultureInfo defaultCulture) {
			if(currency.Length > 0)
				elements.Add(new NumberFormatQuotedText(currency));
			return null;
		}
		public override int GetHashCode() {
			return 1;
		}
		public override bool Equals(object obj) {
			// Equal only when the runtime types match exactly and the strings match, so this type
			// and its subclass never compare equal.
			return obj != null && GetType() == obj.GetType() && currency == ((NumberFormatCurrencyString)obj).currency;
		}
		public override string ToString() {
			return currency;
		}
	}
	#endregion
	#region NumberFormatCurrency
	public class NumberFormatCurrency : NumberFormatCurrencyString {
		public NumberFormatCurrency(string currency) : base(currency) {
		}
		public override NumberFormatDisplayLocale Add(List<INumberFormatElement> elements, string pattern, int currencyIndex, CultureInfo defaultCulture) {
			int numberIndex = pattern.IndexOf('n');
			int minIndex = Math.Min(currencyIndex, numberIndex);
			// The length works out to max-min-1, so this takes the text strictly between the two
			// markers. For "$n" (currencyIndex 0, numberIndex 1) it is the empty string, and for
			// "n $" (0 and 2) it is the single space.
			string patternString = pattern.Substring(minIndex + 1, currencyIndex + numberIndex - minIndex * 2 - 1);
			// A space is only inserted when the pattern has no space of its own between the number
			// and the symbol, so spacing is never doubled.
			bool useSpacesAround = !patternString.Contains(" ");
			if (useSpacesAround && minIndex == numberIndex)
				elements.Add(new NumberFormatBackslashedText(' '));
			NumberFormatDisplayLocale displayLocale = new NumberFormatDisplayLocale(Currency);
			elements.Add(displayLocale);
			// Example: with "$n" the currency comes first, so the space goes after the locale
			// element; with "n$" it goes before it.
			if (useSpacesAround && minIndex == currencyIndex)
				elements.Add(new NumberFormatBackslashedText(' '));
			return displayLocale;
		}
		public override int GetHashCode() {
			return 2;
		}
	}
	#endregion
	#region NumberFormatCurrencyCulture
	public class NumberFormatCurrencyCulture : INumberFormatCurrency {
		readonly CultureInfo culture;
		public NumberFormatCurrencyCulture(CultureInfo culture) {
			this.culture = culture;
		}
		#region INumberFormatCurrency Members
		public CultureInfo GetCulture(CultureInfo defaultCulture) {
			return culture;
		}
		public NumberFormatDisplayLocale Add(List<INumberFormatElement> elements, string pattern, int currencyIndex, CultureInfo defaultCulture) {
			// Unlike the other options, this element also carries a hex code for the culture,
			// alongside that culture's own currency symbol.
			NumberFormatDisplayLocaleId displayLocale = new NumberFormatDisplayLocaleId(culture.NumberFormat.CurrencySymbol, NumberFormatDisplayLocaleId.GetHexCode(culture));
			elements.Add(displayLocale);
			return displayLocale;
		}
		#endregion
		public override int GetHashCode() {
			return 3;
		}
		public override bool Equals(object obj) {
			// Two culture options are equal when their types match and their cultures have the
			// same Name.
			return obj != null && GetType() == obj.GetType() && culture.Name == ((NumberFormatCurrencyCulture)obj).culture.Name;
		}
		public override string ToString() {
			return culture.NumberFormat.CurrencySymbol + " " + culture.DisplayName;
		}
	}
	#endregion
	#region NumberFormatsList
	public class NumberFormatsList : List<string> {
	}
	#endregion
	#region NumberFormatsByCulture
	public class NumberFormatsByCulture {
		/// <summary>
		/// Read-only reference; callers fill it through the property.
		/// </summary>
		readonly Dictionary<NumberFormatCalendar, NumberFormatsList> dateFormatsByCalendar = new Dictionary<NumberFormatCalendar, NumberFormatsList>();
		NumberFormatsList timeFormats = new NumberFormatsList();
		public Dictionary<NumberFormatCalendar, NumberFormatsList> DateFormatsByCalendar { get { return dateFormatsByCalendar; } }
		public NumberFormatsList TimeFormats { get { return timeFormats; } set { timeFormats = value; } }
	}
	#endregion
}
