/*
 * Destinations that read document-info values from RTF groups and pass them to setter callbacks or
 * to the document's custom properties. StringPropertyDestination collects text and calls its
 * callback when the group ends, and the date destination builds a DateTime from \yr, \mo, \dy, \hr
 * and \min. For custom properties, \propname clears and names the importer's shared
 * CustomProperty, \proptype sets its type code and \linkval its link.
 * CustomPropertyValueDestination then converts the \staticval text by that code and adds the
 * property. Because the record is shared, \propname must come before each property's type and
 * value.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region StringPropertyDestination
	public class StringPropertyDestination : UnicodeStringValueDestination {
		/// <summary>
		/// Receives the collected text; it is called when the group ends, and only for non-empty
		/// text.
		/// </summary>
		readonly Action<string> setProperty;
		public StringPropertyDestination(RtfImporter rtfImporter, Action<string> setProperty)
			: base(rtfImporter) {
			this.setProperty = setProperty;
		}
		#region CreateControlCharTable
		static ControlCharTranslatorTable CreateControlCharTable() {
			ControlCharTranslatorTable result = new ControlCharTranslatorTable();
			result.Add('\\', OnEscapedChar);
			result.Add('{', OnEscapedChar);
			result.Add('}', OnEscapedChar);
			return result;
		}
		#endregion
		static readonly ControlCharTranslatorTable controlCharHT = CreateControlCharTable();
		protected override ControlCharTranslatorTable ControlCharHT { get { return controlCharHT; } }
		/// <summary>
		/// The clone keeps the same callback, so text collected by it reaches the same property.
		/// </summary>
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new StringPropertyDestination(Importer, setProperty);
		}
		public override void AfterPopRtfState() {
			if (!String.IsNullOrEmpty(Value))
				setProperty(Value);
		}
	}
	#endregion
	#region DocumentPropertyDateTimeValueDestination
	public class DocumentPropertyDateTimeValueDestination : DestinationBase {
		readonly Action<DateTime> setProperty;
		DateTime date;
		public DocumentPropertyDateTimeValueDestination(RtfImporter importer, Action<DateTime> setProperty)
			: base(importer) {
			// Starts at DateTime.MinValue, so any part that is never given stays 1 for year, month
			// and day, or 0 for hour and minute.
			date = DateTime.MinValue;
			this.setProperty = setProperty;
		}
		static KeywordTranslatorTable keywordHT = CreateKeywordTable();
		#region CreateKeywordTable
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("yr", OnYear);
			result.Add("mo", OnMonth);
			result.Add("dy", OnDay);
			result.Add("hr", OnHour);
			result.Add("min", OnMinite);
			return result;
		}
		#endregion
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		#region CreateClone
		protected override DestinationBase CreateClone() {
			return new InfoDestination(Importer);
		}
		#endregion
		public DateTime Date { get { return date; } set { date = value; } }
		/// <summary>
		/// Every keyword rebuilds the whole date with seconds fixed at 0. An impossible combination
		/// makes the constructor throw; the exception is swallowed and the previous date stays.
		/// Example: \yr2020\mo2\dy30 gives 2020-01-01 after \yr and 2020-02-01 after \mo, then
		/// \dy30 fails and 2020-02-01 remains. Order matters as well: \dy31\mo2 gives 0001-01-31,
		/// and then the 31st of February fails.
		/// </summary>
		static void SetDate(RtfImporter importer, int year, int month, int day, int hour, int minute) {
			try {
				DocumentPropertyDateTimeValueDestination destination = importer.Destination as DocumentPropertyDateTimeValueDestination;
				if (destination != null)
					destination.Date = new DateTime(year, month, day, hour, minute, 0);
			} catch {
			}
		}
		/// <summary>
		/// Each handler replaces one part with the keyword parameter and takes the other four from
		/// the current Date; the parameter is used even when hasParameter is false.
		/// </summary>
		static void OnYear(RtfImporter importer, int parameterValue, bool hasParameter) {
			DocumentPropertyDateTimeValueDestination destination = importer.Destination as DocumentPropertyDateTimeValueDestination;
			if (destination != null)
				SetDate(importer, parameterValue, destination.Date.Month, destination.Date.Day, destination.Date.Hour, destination.Date.Minute);
		}
		static void OnMonth(RtfImporter importer, int parameterValue, bool hasParameter) {
			DocumentPropertyDateTimeValueDestination destination = importer.Destination as DocumentPropertyDateTimeValueDestination;
			if (destination != null)
				SetDate(importer, destination.Date.Year, parameterValue, destination.Date.Day, destination.Date.Hour, destination.Date.Minute);
		}
		static void OnDay(RtfImporter importer, int parameterValue, bool hasParameter) {
			DocumentPropertyDateTimeValueDestination destination = importer.Destination as DocumentPropertyDateTimeValueDestination;
			if (destination != null)
				SetDate(importer, destination.Date.Year, destination.Date.Month, parameterValue, destination.Date.Hour, destination.Date.Minute);
		}
		static void OnHour(RtfImporter importer, int parameterValue, bool hasParameter) {
			DocumentPropertyDateTimeValueDestination destination = importer.Destination as DocumentPropertyDateTimeValueDestination;
			if (destination != null)
				SetDate(importer, destination.Date.Year, destination.Date.Month, destination.Date.Day, parameterValue, destination.Date.Minute);
		}
		static void OnMinite(RtfImporter importer, int parameterValue, bool hasParameter) {
			DocumentPropertyDateTimeValueDestination destination = importer.Destination as DocumentPropertyDateTimeValueDestination;
			if (destination != null)
				SetDate(importer, destination.Date.Year, destination.Date.Month, destination.Date.Day, destination.Date.Hour, parameterValue);
		}
		/// <summary>
		/// Always calls the callback. With no date keywords at all, it passes DateTime.MinValue.
		/// </summary>
		public override void AfterPopRtfState() {
			setProperty(date);
		}
	}
	#endregion
	#region CustomPropertiesDestination
	public class CustomPropertiesDestination : DestinationBase {
		#region KeywordTable
		static KeywordTranslatorTable keywordHT = CreateKeywordTable();
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("propname", OnPropname);
			result.Add("proptype", OnProptType);
			result.Add("linkval", OnLinkval);
			result.Add("staticval", OnStaticval);
			return result;
		}
		#endregion
		public CustomPropertiesDestination(RtfImporter importer) 
			: base(importer) { 
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		#region CreateClone
		protected override DestinationBase CreateClone() {
			return new CustomPropertiesDestination(Importer);
		}
		#endregion
		/// <summary>
		/// Clearing here starts a new property record, so later type, link and value keywords apply
		/// to the property named most recently.
		/// </summary>
		static void OnPropname(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.CustomProperty.Clear();
			importer.Destination = new StringPropertyDestination(importer, (text) => importer.CustomProperty.Name = text);
		}
		static void OnStaticval(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new CustomPropertyValueDestination(importer);
		}
		static void OnProptType(RtfImporter importer, int parameterValue, bool hasParameter) {
			// The raw parameter is stored as given; CustomPropertyValueDestination later picks the
			// conversion by this code.
			importer.CustomProperty.Type = parameterValue;
		}
		static void OnLinkval(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new StringPropertyDestination(importer, (text) => importer.CustomProperty.Link = text);
		}
	}
	#endregion
	#region CustomPropertyValueDestination
	public class CustomPropertyValueDestination : UnicodeStringValueDestination {
		/// <summary>
		/// Stored when the date text can't be parsed, as 1601-01-01 00:00.
		/// </summary>
		readonly DateTime defaultFileTime = new DateTime(1601, 1, 1);
		public CustomPropertyValueDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new CustomPropertyValueDestination(Importer);
		}
		public override void AfterPopRtfState() {
			// Codes 3, 5, 11, 30 and 64 select integer, double, boolean, direct-cast and date
			// conversion. Any other code adds nothing.
			switch (Importer.CustomProperty.Type) {
				case 3:
					SetInteger(Value);
					break;
				case 5:
					SetDouble(Value);
					break;
				case 11:
					SetBoolean(Value);
					break;
				case 30:
					SetCustomProperty((CustomPropertyValue)Value);
					break;
				case 64:
					SetDateTime(Value);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Empty values are not added; otherwise the property is added under the current name, with
		/// the current link.
		/// </summary>
		void SetCustomProperty(CustomPropertyValue value) {
			if(!value.IsEmpty)
				Importer.DocumentModel.CustomProperties.AddInternal(new CustomProperty(value, Importer.CustomProperty.Link),
					Importer.CustomProperty.Name);
		}
		/// <summary>
		/// Parses as unsigned and then casts to int, so "4294967295" becomes -1, while "-5" fails
		/// to parse and gives 0.
		/// </summary>
		void SetInteger(string text) {
			uint integer;
			if (uint.TryParse(Value, out integer))
				SetCustomProperty((CustomPropertyValue)(int)integer);
			else
				SetCustomProperty((CustomPropertyValue)0);
		}
		/// <summary>
		/// Any number other than 0 is true, so "2" gives true and "0" gives false. Text such as
		/// "true" doesn't parse as a number and gives false.
		/// </summary>
		void SetBoolean(string text) {
			double boolValue;
			if (double.TryParse(text, out boolValue))
				SetCustomProperty((CustomPropertyValue)(boolValue != 0 ? true : false));
			else
				SetCustomProperty((CustomPropertyValue)false);
		}
		/// <summary>
		/// This TryParse overload uses the current culture, so the decimal separator follows the
		/// machine's settings; unparsable text stores 0.0.
		/// </summary>
		void SetDouble(string text) {
			double doubleValue;
			if(double.TryParse(text, out doubleValue))
				SetCustomProperty((CustomPropertyValue)doubleValue);
			else
				SetCustomProperty((CustomPropertyValue)0.0);
		}
		/// <summary>
		/// A parsed date is converted with ToLocalTime before it is stored; an unparsable one
		/// stores defaultFileTime.
		/// </summary>
		void SetDateTime(string text) {
			DateTime dateTime;
			if(DateTime.TryParse(text, out dateTime))
				SetCustomProperty((CustomPropertyValue)dateTime.ToLocalTime());
			else
				SetCustomProperty((CustomPropertyValue)defaultFileTime);
		}
	}
	#endregion
}
