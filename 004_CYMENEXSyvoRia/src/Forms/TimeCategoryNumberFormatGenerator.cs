/*
 * Builds the list of time formats offered in the number-format form, along with their preview
 * captions. Calculate looks up format strings for the current culture in a
 * NumberFormatByCultureFactory and falls back to built-in defaults when none are found. When the
 * locale is empty or matches the data context's culture, a culture-dependent format is put at the
 * front of the list. FillCaptions then marks the captions of those leading entries with '*'.
 * ValidFor accepts a format if it passes for the current locale or for any culture known to the
 * factory.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberFormatting;
using CYMENEX.SyvoRia.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace CYMENEX.SyvoRia.Forms {
	#region TimeCategoryNumberFormatGenerator
	public class TimeCategoryNumberFormatGenerator : FractionCategoryNumberFormatGenerator {
		readonly NumberFormatByCultureFactory factory;
		public TimeCategoryNumberFormatGenerator(ICategoryNumberFormatGeneratorParameters parameters) : base(parameters) {
			factory = new NumberFormatByCultureFactory();
		}
		public override FormatNumberCategory Category { get { return FormatNumberCategory.Time; } }
		public override string CategoryCaption { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.MenuCmd_FormatNumberTime); } }
		public override string CategoryDescription { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.FormatCellsForm_CategoryDescription_Time); } }
		public override bool TypeControlLocaleVisible { get { return true; } }
		protected virtual int AsteriskCaptionCount { get { return 1; } }
		/// <summary>
		/// An empty Name covers the invariant culture, so choosing no specific locale also adds the
		/// volatile entry.
		/// </summary>
		protected bool ShouldAddVolatileFormats { get { return string.IsNullOrEmpty(Parameters.Locale.Name) || Parameters.Locale.Name == DataContext.Culture.Name; } }
		protected override void FillCaptions(List<NumberFormatResult> captions) {
			foreach (NumberFormat format in Formats) {
				VariantValue value = GetDateTimeCaptionValue(format);
				captions.Add(format.Format(value, DataContext));
			}
			// AddVolatileFormats inserts at index 0, so the first AsteriskCaptionCount captions
			// belong to those inserted formats. When they were not added, no caption gets a '*'.
			int asteriskCount = ShouldAddVolatileFormats ? AsteriskCaptionCount : 0;
			for (int i = asteriskCount - 1; i >= 0; i--) {
				captions[i].Insert('*');
			}
		}
		/// <summary>
		/// Only the first section is examined. If any of its time elements is elapsed, a small
		/// sample value is returned; otherwise a larger fixed value is used for the preview.
		/// </summary>
		VariantValue GetDateTimeCaptionValue(NumberFormat format) {
			SimpleNumberFormat simple = format.InnerFormat[0];
			if (simple != null) {
				foreach (INumberFormatElement element in simple) {
					NumberFormatTimeBase time = element as NumberFormatTimeBase;
					if (time != null && time.Elapsed)
						return 1.56313657407407;
				}
			}
			return 40982.5631388889;
		}
		protected override void PreInitialize(NumberFormat format) {
			base.PreInitialize(format);
			// If the format's first section carries a display locale whose culture can be
			// resolved, that culture becomes the generator's locale.
			DateTimeNumberFormat dateTime = format.InnerFormat[0] as DateTimeNumberFormat;
			if (dateTime != null && dateTime.Locale != null)
				Initialize(dateTime.Locale);
		}
		protected virtual void Initialize(NumberFormatDisplayLocaleId locale) {
			CultureInfo culture = locale.Culture;
			if (culture != null)
				Parameters.Locale = culture;
		}
		public override bool ValidFor(NumberFormat format) {
			if (base.ValidFor(format))
				return true;
			return TryValidateAllCultures(format);
		}
		bool TryValidateAllCultures(NumberFormat format) {
			// Swaps the base class's cachedLocale for each factory culture in turn and re-runs the
			// base check. The finally block restores the original value even when the loop returns
			// true early.
			CultureInfo cached = cachedLocale;
			try {
				foreach (KeyValuePair<string, NumberFormatsByCulture> value in factory) {
					cachedLocale = CultureGlobalization.CreateCultureInfo(value.Key);
					if (base.ValidFor(format))
						return true;
				}
				return false;
			}
			finally {
				cachedLocale = cached;
			}
		}
		protected override List<NumberFormat> Calculate() {
			List<NumberFormat> result = null;
			NumberFormatsByCulture formatsByCulture = GetCultureFormats();
			if (formatsByCulture == null)
				result = DefaultFormats();
			else {
				// A culture entry whose list is null falls back to the defaults, the same as a
				// missing culture.
				List<string> formats = GetFormats(formatsByCulture);
				if (formats == null) result = DefaultFormats();
				else result = formats.ConvertAll(x => DataContext.ParseNumberFormat(x));
			}
			// Runs on both the default and the factory path, so the '*' marking in FillCaptions
			// lines up either way.
			AddVolatileFormats(result);
			return result;
		}
		protected virtual List<string> GetFormats(NumberFormatsByCulture formatsByCulture) { return formatsByCulture.TimeFormats; }
		protected virtual void AddVolatileFormats(List<NumberFormat> result) {
			if (ShouldAddVolatileFormats)
				result.Insert(0, DataContext.ParseNumberFormat("[$-F400]h:mm:ss AM/PM"));
		}
		protected NumberFormatsByCulture GetCultureFormats() {
			NumberFormatsByCulture formatsByCulture;
			if (factory.TryGetValue(GetCultureName(), out formatsByCulture))
				return formatsByCulture;
			return null;
		}
		protected string GetCultureName() {
			CultureInfo culture = Parameters.Locale;
			// The invariant culture stands in for "not chosen" and is resolved to the data
			// context's culture. A neutral culture is made specific, so the factory lookup uses a
			// specific culture's name.
			if (culture == CultureInfo.InvariantCulture)
				culture = DataContext.Culture;
			if (culture.IsNeutralCulture)
				culture = CultureInfoExtensions.CreateSpecificCulture(culture.Name);
			return culture.Name;
		}
		protected virtual List<NumberFormat> DefaultFormats() {
			DateTimeFormatInfo formatInfo = DataContext.Culture.DateTimeFormat;
			// Nine entries with a capacity of ten leaves room for the volatile format inserted
			// afterwards. The last three come from the culture's own patterns, with single quotes
			// turned into double quotes and "tt" turned into AM/PM.
			return new List<NumberFormat>(10) {
				DataContext.ParseNumberFormat("h:mm:ss"),
				DataContext.ParseNumberFormat("h:mm:ss AM/PM"),
				DataContext.ParseNumberFormat("h:mm"),
				DataContext.ParseNumberFormat("h:mm AM/PM"),
				DataContext.ParseNumberFormat("mm:ss.0"),
				DataContext.ParseNumberFormat("[h]:mm:ss"),
				DataContext.ParseNumberFormat(formatInfo.ShortTimePattern.Replace("'", "\"").Replace("tt", "AM/PM")),
				DataContext.ParseNumberFormat(formatInfo.LongTimePattern.Replace("'", "\"").Replace("tt", "AM/PM")),
				DataContext.ParseNumberFormat(formatInfo.FullDateTimePattern.Replace("'", "\"").Replace("tt", "AM/PM")),
			};
		}
	}
	#endregion
}
