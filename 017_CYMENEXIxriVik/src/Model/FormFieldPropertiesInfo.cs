/*
 * Describes a form field's properties as a value object kept in a cache of unique items, whose
 * default entry is enabled and otherwise left at type defaults. Clone builds an empty instance and
 * fills it through CopyFrom. Equals and GetHashCode use the same ten properties, so equal
 * instances hash alike. The text-input settings are a separate reference type that copies share
 * rather than duplicate.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Model {
	#region FormFieldTextInput
	/// <summary>
	/// Defines no equality of its own, so FormFieldPropertiesInfo compares TextInput by reference.
	/// </summary>
	public class FormFieldTextInput {
		public int? MaxLength { get; set; }
	}
	#endregion
	#region FormFieldPropertiesInfo
	public class FormFieldPropertiesInfo :  ICloneable<FormFieldPropertiesInfo>, ISupportsCopyFrom<FormFieldPropertiesInfo>, ISupportsSizeOf {
		string name;
		bool enabled;
		bool calculateOnExit;
		FormFieldTextType helpTextType;
		FormFieldTextType statusTextType;
		string helpText;
		string statusText;
		string entryMacro;
		string exitMacro;
		FormFieldTextInput textInput;
		public string Name { get { return name; } set { name = value; } } 
		public bool Enabled { get { return enabled; } set { enabled = value; } } 
		public bool CalculateOnExit { get { return calculateOnExit; } set { calculateOnExit = value; } } 
		public FormFieldTextType HelpTextType { get { return helpTextType; } set { helpTextType = value; } } 
		public string HelpText { get { return helpText; } set { helpText = value; } }
		public FormFieldTextType StatusTextType { get { return statusTextType; } set { statusTextType = value; } }
		public string StatusText { get { return statusText; } set { statusText = value; } }
		public string EntryMacro { get { return entryMacro; } set { entryMacro = value; } }
		public string ExitMacro { get { return exitMacro; } set { exitMacro = value; } }
		public FormFieldTextInput TextInput { get { return textInput; } set { textInput = value; } }
		#region ICloneable<FormFieldPropertiesInfo> Members
		public FormFieldPropertiesInfo Clone() {
			FormFieldPropertiesInfo result = new FormFieldPropertiesInfo();
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<FormFieldPropertiesInfo> Members
		/// <summary>
		/// Assigns TextInput by reference, so a clone and its source point at the same
		/// FormFieldTextInput; a null argument throws NullReferenceException.
		/// </summary>
		public void CopyFrom(FormFieldPropertiesInfo val) {
			Name = val.Name;
			Enabled = val.Enabled;
			CalculateOnExit = val.CalculateOnExit;
			HelpTextType = val.HelpTextType;
			HelpText = val.HelpText;
			StatusTextType = val.StatusTextType;
			StatusText = val.StatusText;
			EntryMacro = val.EntryMacro;
			ExitMacro = val.ExitMacro;
			TextInput = val.TextInput;
		}
		#endregion
		public override bool Equals(object obj) {
			FormFieldPropertiesInfo other = obj as FormFieldPropertiesInfo;
			if (other == null) return false;
			// String comparisons use ==, which is ordinal and treats two nulls as equal.
			return Name == other.Name && Enabled == other.Enabled && CalculateOnExit == other.CalculateOnExit && HelpTextType == other.HelpTextType && HelpText == other.HelpText && StatusTextType == other.StatusTextType && StatusText == other.StatusText && EntryMacro == other.EntryMacro && ExitMacro == other.ExitMacro && TextInput == other.TextInput;
		}
		public override int GetHashCode() {
			// Enum values are passed to the helper cast to int.
			return HashCodeHelper.CalculateGeneric(Name, Enabled, CalculateOnExit, (int)HelpTextType, HelpText, (int)StatusTextType, StatusText, EntryMacro, ExitMacro, TextInput);
		}
		public int SizeOf() {
			// Approximate size for a 32-bit layout, computed by the helper from this instance.
			return ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
	}
	#endregion
	#region FormFieldPropertiesInfoCache
	public class FormFieldPropertiesInfoCache : UniqueItemsCache<FormFieldPropertiesInfo> {
		internal const int DefaultItemIndex = 0;
		public FormFieldPropertiesInfoCache(DocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		/// <summary>
		/// Builds the cache's default item from a fresh instance; the unit converter is not used.
		/// </summary>
		protected override FormFieldPropertiesInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			FormFieldPropertiesInfo info = new FormFieldPropertiesInfo();
			SetDefaultValues(info);
			return info;
		}
		/// <summary>
		/// Only Enabled is changed; the strings and TextInput stay null, CalculateOnExit stays
		/// false, and both text types keep their zero value.
		/// </summary>
		public static void SetDefaultValues(FormFieldPropertiesInfo info) {
			info.Enabled = true;
		}
	}
	#endregion
}
