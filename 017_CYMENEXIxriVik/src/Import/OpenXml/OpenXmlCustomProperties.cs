/*
 * Imports custom document properties in two levels. CustomPropertiesDestination owns two maps, id
 * to name kept sorted by id and name to property, and gives both to a new
 * CustomPropertyDestination for every property child. That destination reads the name, pid,
 * linkTarget and fmtid attributes on open, receives its value from a typed value destination
 * through the AssignValue callback, and on close checks the id and name before adding an entry to
 * each map. When the outer element closes, the collected properties reach the document model in
 * ascending id order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.IxriVik.Import.Html;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Internal;
using CYMENEX.IxriVik.API.Internal.BackCompat;
using CYMENEX.IxriVik.API.Layout;
#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region CustomPropertiesDestination
	public class CustomPropertiesDestination : LeafElementDestination {
		#region Fields
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        /// <summary>
        /// Keyed by pid; the SortedDictionary makes the loop in ProcessElementClose run in
        /// ascending pid order, so pids read as 5, 2, 3 are added as 2, 3, 5.
        /// </summary>
        readonly SortedDictionary<int, string> customPropertiesToIdMap; 
        /// <summary>
        /// Keyed by property name; looked up for each name taken from the id map when the outer
        /// element closes.
        /// </summary>
        readonly Dictionary<string, CustomProperty> customPropertiesToNamesMap; 
		#endregion
		#region ElementHandlers
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("property", new ElementHandler(OnProperty));
			return result;
		}
		#endregion
		public CustomPropertiesDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			this.customPropertiesToIdMap = new SortedDictionary<int, string>();
			this.customPropertiesToNamesMap = new Dictionary<string, CustomProperty>();
		}
		static CustomPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			// Casts the importer's current destination; OnProperty relies on it being this
			// instance when a property child opens.
			return (CustomPropertiesDestination)importer.PeekDestination();
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static Destination OnProperty(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Each property gets a fresh destination that shares this instance's two maps, so what
			// it records survives after it closes.
			return new CustomPropertyDestination(importer, GetThis(importer).customPropertiesToIdMap, GetThis(importer).customPropertiesToNamesMap);
		}
		public override void ProcessElementClose(XmlReader reader) {
			// Every name in the id map has an entry in the name map, because
			// CustomPropertyDestination adds to both together.
			foreach(string customPropertyName in this.customPropertiesToIdMap.Values)
				Importer.DocumentModel.CustomProperties.AddInternal(this.customPropertiesToNamesMap[customPropertyName], customPropertyName);
			base.ProcessElementClose(reader);
		}
	}
	#endregion
	#region CustomPropertyDestination
	public class CustomPropertyDestination : LeafElementDestination {
		#region Fields
		const int minIdValue = 2;
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		string name;
		int id;
		string linkTarget;
		string fmtid;
		/// <summary>
		/// Filled through AssignValue by whichever typed value child is read last.
		/// </summary>
		CustomPropertyValue value;
		readonly SortedDictionary<int, string> customPropertiesToIdMap;
		readonly Dictionary<string, CustomProperty> customPropertiesToNamesMap; 
		#endregion
		#region ElementHandlers
		/// <summary>
		/// Each supported value element name maps to a destination that parses the element text
		/// into the matching CLR type.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("lpwstr", new ElementHandler(OnUnicodeStringProperty));
			result.Add("filetime", new ElementHandler(OnDateTimeProperty));
			result.Add("i4", new ElementHandler(OnIntegerProperty));
			result.Add("bool", new ElementHandler(OnBooleanProperty));
			result.Add("r8", new ElementHandler(OnDoubleProperty));
			result.Add("decimal", new ElementHandler(OnDecimalProperty));
			return result;
		}
		#endregion
		public CustomPropertyDestination(WordProcessingMLBaseImporter importer, SortedDictionary<int, string> customPropertiesToIdMap, Dictionary<string, CustomProperty> customPropertiesToNamesMap)
			: base(importer) {
			this.customPropertiesToIdMap = customPropertiesToIdMap;
			this.customPropertiesToNamesMap = customPropertiesToNamesMap;
		}
		void AssignValue(CustomPropertyValue value) {
			this.value = value;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.name = Importer.ReadAttribute(reader,  "name");
			// Convert.ToUInt32 throws for non-numeric or negative text, which is reported as a
			// format error; if that call returns, id keeps 0 for a new destination and later fails
			// CheckIdValue. A value above int.MaxValue wraps on the cast, so 3000000000 becomes
			// -1294967296 and is rejected the same way.
			try {
				this.id = (int)Convert.ToUInt32(Importer.ReadAttribute(reader, "pid"));
			}
			catch (Exception exception) {
				Importer.DocumentModel.RaiseInvalidFormatException(exception);
			}
			this.linkTarget = Importer.ReadAttribute(reader,  "linkTarget");
			this.fmtid = Importer.ReadAttribute(reader,  "fmtid");
		}
		public override void ProcessElementClose(XmlReader reader) {
			// A duplicate or too small id, or a name already used by an earlier property, is
			// reported as a format error and this property is not added.
			if (!CheckIdValue() || this.customPropertiesToIdMap.ContainsValue(this.name)) {
				Importer.DocumentModel.RaiseInvalidFormatException(new FormatException());
				return;
			}
			// Only properties with the expected format id, a non-empty name and a non-empty value
			// are kept; others are skipped without an error. Both maps receive the entry together,
			// and the id map later drives insertion order.
			if (this.fmtid == CustomProperties.validFormatId && !string.IsNullOrEmpty(this.name) && !this.value.IsEmpty) {
				this.customPropertiesToNamesMap.Add(this.name, new CustomProperty(this.value, this.linkTarget));
				this.customPropertiesToIdMap.Add(this.id, this.name);
			}
		}
		bool CheckIdValue() {
			// With minIdValue 2, ids 0 and 1 fail and 2 passes unless an earlier property already
			// used it.
			return !this.customPropertiesToIdMap.ContainsKey(this.id) && this.id >= minIdValue;
		}
		static CustomPropertyDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (CustomPropertyDestination)importer.PeekDestination();
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		/// <summary>
		/// Each handler wires the new value destination to AssignValue of the property destination
		/// on top of the stack, so the parsed value lands in that property.
		/// </summary>
		static Destination OnUnicodeStringProperty(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new UnicodeStringPropertyValueDestination(importer, GetThis(importer).AssignValue);
		}
		static Destination OnDateTimeProperty(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DateTimePropertyValueDestination(importer, GetThis(importer).AssignValue);
		}
		static Destination OnIntegerProperty(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new IntegerPropertyValueDestination(importer, GetThis(importer).AssignValue);
		}
		static Destination OnBooleanProperty(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new BooleanPropertyValueDestination(importer, GetThis(importer).AssignValue);
		}
		static Destination OnDoubleProperty(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DoublePropertyValueDestination(importer, GetThis(importer).AssignValue);
		}
		static Destination OnDecimalProperty(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DecimalPropertyValueDestination(importer, GetThis(importer).AssignValue);
		}
		#endregion
	}
	#endregion
	#region CustomPropertyValueDestination
	public abstract class CustomPropertyValueDestination : LeafElementDestination {
		#region Fields
		/// <summary>
		/// Receives the parsed value; called from ProcessText, and for Unicode strings once more
		/// from the constructor.
		/// </summary>
		readonly Action<CustomPropertyValue> action;
		#endregion
		public CustomPropertyValueDestination(WordProcessingMLBaseImporter importer, Action<CustomPropertyValue> action)
			: base(importer) {
			Guard.ArgumentNotNull(action, "action");
			this.action = action;
		}
		#region Properties
		public Action<CustomPropertyValue> Action { get { return action; } }
		#endregion
	}
	#endregion
	#region UnicodeStringPropertyValueDestination
	public class UnicodeStringPropertyValueDestination : CustomPropertyValueDestination {
		#region Fields
		#endregion
		public UnicodeStringPropertyValueDestination(WordProcessingMLBaseImporter importer, Action<CustomPropertyValue> action)
			: base(importer, action) {
			// Assigns a null string up front, so the property's value is replaced even when the
			// element carries no text node.
			Action((string)null);
		}
		public override bool ProcessText(XmlReader reader) {
			// The text is passed untrimmed and becomes a CustomPropertyValue through an implicit
			// conversion from string.
			Action(reader.Value);
			return true;
		}
	}
	#endregion
	#region IntegerPropertyValueDestination
	public class IntegerPropertyValueDestination : CustomPropertyValueDestination {
		#region Fields
		#endregion
		public IntegerPropertyValueDestination(WordProcessingMLBaseImporter importer, Action<CustomPropertyValue> action)
			: base(importer, action) {
		}
		public override bool ProcessText(XmlReader reader) {
			string valueStr = reader.Value;
			// Empty text, or text that neither integer parse accepts, leaves the value unassigned.
			if (!string.IsNullOrEmpty(valueStr)) {
				uint value;
				int signedValue;
				// Parsed as unsigned and then cast, so values above int.MaxValue wrap: 4294967295
				// becomes -1. Negative text such as -5 is parsed as a signed value instead.
				if (uint.TryParse(valueStr, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value))
					Action((int)value);
				else if (int.TryParse(valueStr, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out signedValue))
					Action(signedValue);
			}
			return true;
		}
	}
	#endregion
	#region DoublePropertyValueDestination
	public class DoublePropertyValueDestination : CustomPropertyValueDestination {
		#region Fields
		#endregion
		public DoublePropertyValueDestination(WordProcessingMLBaseImporter importer, Action<CustomPropertyValue> action)
			: base(importer, action) {
		}
		public override bool ProcessText(XmlReader reader) {
			string valueStr = reader.Value;
			if (!string.IsNullOrEmpty(valueStr)) {
				double value;
				// NumberStyles.Float with the invariant culture accepts a dot separator and
				// exponents, so 1.5e3 gives 1500, while 1,5 fails and nothing is assigned.
				if (double.TryParse(valueStr, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
					Action(value);
			}
			return true;
		}
	}
	#endregion
	#region DecimalPropertyValueDestination
	public class DecimalPropertyValueDestination : CustomPropertyValueDestination {
		#region Fields
		#endregion
		public DecimalPropertyValueDestination(WordProcessingMLBaseImporter importer, Action<CustomPropertyValue> action)
			: base(importer, action) {
		}
		public override bool ProcessText(XmlReader reader) {
			string valueStr = reader.Value;
			if (!string.IsNullOrEmpty(valueStr)) {
				decimal value;
				// Text outside the decimal range, such as 1e30, fails to parse and assigns
				// nothing.
				if (decimal.TryParse(valueStr, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
					Action(value);
			}
			return true;
		}
	}
	#endregion
	#region BooleanPropertyValueDestination
	public class BooleanPropertyValueDestination : CustomPropertyValueDestination {
		#region Fields
		#endregion
		public BooleanPropertyValueDestination(WordProcessingMLBaseImporter importer, Action<CustomPropertyValue> action)
			: base(importer, action) {
		}
		public override bool ProcessText(XmlReader reader) {
			string valueStr = reader.Value;
			// Only the exact lowercase strings true and false are recognized; 1, 0, TRUE or padded
			// text assign nothing.
			if (valueStr == "true")
				Action(true);
			else if (valueStr == "false")
				Action(false);
			return true;
		}
	}
	#endregion 
	#region DateTimePropertyValueDestination
	public class DateTimePropertyValueDestination : CustomPropertyValueDestination {
		#region Fields
		#endregion
		public DateTimePropertyValueDestination(WordProcessingMLBaseImporter importer, Action<CustomPropertyValue> action)
			: base(importer, action) {
		}
		public override bool ProcessText(XmlReader reader) {
			string valueStr = reader.Value;
			if (!string.IsNullOrEmpty(valueStr)) {
				DateTime value;
				// With DateTimeStyles.None, text carrying a UTC marker or an offset is converted
				// to local time.
				if (DateTime.TryParse(valueStr, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value))
					Action(value);
			}
			return true;
		}
	}
	#endregion
}
