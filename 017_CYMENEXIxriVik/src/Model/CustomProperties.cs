/*
 * Keeps a document's named custom properties in an insertion-ordered map whose names ignore case,
 * each holding a tagged value and an optional bookmark link target. Edits made through the indexer
 * raise Changed at once. Inside a BeginUpdate/EndUpdate batch they only set a flag, so one Changed
 * is raised at the outermost EndUpdate. Update refreshes linked properties from the current text
 * of their bookmarks, storing a double where the text parses as one and the string otherwise.
 * CustomPropertyValue records which kind of value it holds, and that tag drives its formatting,
 * equality and boxing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CYMENEX.RichEdit.Export;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Model {
	#region CustomProperties
	public class CustomProperties : IBatchUpdateHandler, IBatchUpdateable, IDocumentCustomProperties {
		/// <summary>
		/// Property names match without regard to case, so "Author" and "AUTHOR" name the same
		/// entry.
		/// </summary>
		internal static readonly StringComparer namesComparer = StringComparer.OrdinalIgnoreCase;
		internal static readonly string validFormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
		/// <summary>
		/// Set when a change happens while an update batch is open, and read when the outermost
		/// EndUpdate runs.
		/// </summary>
		bool deferredChanged;
		readonly BatchUpdateHelper batchUpdateHelper;
		/// <summary>
		/// OrderedDictionary keeps insertion order, so Names lists properties in the order each
		/// name was first added. An in-place update keeps both the entry's position and its
		/// original key casing.
		/// </summary>
		readonly OrderedDictionary properties = new OrderedDictionary(namesComparer);
		EventHandler onChanged;
		public CustomProperties() {
			this.batchUpdateHelper = new BatchUpdateHelper(this);
		}
		internal OrderedDictionary Properties { get { return this.properties; } }
		/// <summary>
		/// Returns a copied list of keys, so callers, including Update, can change entries while
		/// enumerating it.
		/// </summary>
		public IEnumerable<string> Names { get { return Properties.Keys.Cast<string>().ToList(); } }
		public CustomProperty this[string name] {
			get {
				// Getting an absent name returns null rather than throwing.
				if (Properties.Contains(name))
					return (CustomProperty)Properties[name];
				return null;
			}
			set {
				// Assigning null removes the entry and raises Changed whether or not the name
				// existed.
				if (value == null) {
					Properties.Remove(name);
					OnChanged();
				}
				else
					Add(value, name, true);
			}
		}
		public int Count { get { return properties.Count; } }
		public void Reset() {
			Properties.Clear();
			OnChanged();
		}
		/// <summary>
		/// Replaces all entries with clones of the source's entries without raising Changed. A null
		/// source leaves this collection untouched.
		/// </summary>
		protected internal void CopyFrom(CustomProperties value) {
			if (value == null)
				return;
			Properties.Clear();
			foreach (string name in value.Properties.Keys)
				Properties[name] = value[name].Clone();
		}
		public CustomProperties Clone() {
			CustomProperties result = new CustomProperties();
			result.CopyFrom(this);
			return result;
		}
		/// <summary>
		/// Only properties whose link target names a bookmark with non-empty text get a new value.
		/// Writing through the CustomProperty instance does not raise Changed.
		/// </summary>
		protected internal virtual void Update(DocumentModel documentModel) {
			foreach (string name in Names) {
				CustomPropertyValue value;
				if (TryGetCustomPropertyValue(documentModel, this[name].LinkTarget, out value))
					this[name].Value = value;
			}
		}
		/// <summary>
		/// Returns false when the name is absent, when its value kind is None, or when it holds a
		/// null string.
		/// </summary>
		internal bool TryGetValue(string name, out object value) {
			value = null;
			if (Properties.Contains(name))
				value = this[name].Value.GetValue();
			return value != null;
		}
		/// <summary>
		/// Does nothing for a null or empty name or a null property, and never raises Changed.
		/// </summary>
		internal void AddInternal(CustomProperty customProperty, string name) {
			if (string.IsNullOrEmpty(name) || customProperty == null)
				return;
			Add(customProperty, name, false);
		}
		/// <summary>
		/// For an existing name, the stored entry's value and link target are overwritten in place,
		/// and the event is dropped when the new property equals the old one. For example, adding
		/// "x" with value 5 while "X" already holds 5 with no link changes nothing and raises
		/// nothing. New names are appended at the end.
		/// </summary>
		void Add(CustomProperty customProperty, string name, bool raiseEvent) {
			if (properties.Contains(name)) {
				if (!this[name].Equals(customProperty)) {
					this[name].Value = customProperty.Value;
					this[name].LinkTarget = customProperty.LinkTarget;
				} else
					raiseEvent = false;
			}
			else
				properties.Add(name, customProperty);
			if (raiseEvent)
				OnChanged();
		}
		internal static bool TryGetCustomPropertyValue(DocumentModel documentModel, string linkTarget, out CustomPropertyValue value) {
			// The value stays an empty CustomPropertyValue whenever false is returned.
			value = new CustomPropertyValue();
			// Bookmark names are compared exactly with ==, so this match is case-sensitive, unlike
			// property names.
			Bookmark bookmark = documentModel.GetBookmarks().Find(x => x.Name == linkTarget);
			if (bookmark == null)
				return false;
			string str = bookmark.PieceTable.GetPlainText(bookmark.Interval.Start, bookmark.Interval.End);
			if (string.IsNullOrEmpty(str))
				return false;
			// The conversion uses the current culture. With a culture that uses a point as its
			// decimal separator, "12.5" becomes the double 12.5. Text that fails to convert, such
			// as "n/a", is stored as the string.
			try { value = (double)Convert.ChangeType(str, typeof(double)); } catch { value = str; }
			return true;
		}
		#region Change notifications
		internal event EventHandler Changed { add { onChanged += value; } remove { onChanged -= value; } }
		/// <summary>
		/// Inside a batch only the flag is set, so several edits yield at most one Changed event.
		/// </summary>
		protected void OnChanged() {
			if (batchUpdateHelper.IsUpdateLocked)
				deferredChanged = true;
			else
				RaiseChanged();
		}
		protected internal void RaiseChanged() {
			if (onChanged != null)
				onChanged(this, EventArgs.Empty);
		}
		#endregion
		#region Batch Update
		public void BeginUpdate() {
			batchUpdateHelper.BeginUpdate();
		}
		public void EndUpdate() {
			batchUpdateHelper.EndUpdate();
		}
		public void CancelUpdate() {
			this.batchUpdateHelper.CancelUpdate();
		}
		BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper { get { return batchUpdateHelper; } }
		public bool IsUpdateLocked { get { return batchUpdateHelper.IsUpdateLocked; } }
		/// <summary>
		/// Clears any flag left from an earlier canceled batch, so only changes made in this batch
		/// count.
		/// </summary>
		void IBatchUpdateHandler.OnFirstBeginUpdate() {
			this.deferredChanged = false;
		}
		void IBatchUpdateHandler.OnBeginUpdate() {
		}
		void IBatchUpdateHandler.OnEndUpdate() {
		}
		/// <summary>
		/// Fires once for the whole batch if any change was deferred. A canceled batch raises
		/// nothing, though its edits stay applied.
		/// </summary>
		void IBatchUpdateHandler.OnLastEndUpdate() {
			if (deferredChanged)
				RaiseChanged();
		}
		void IBatchUpdateHandler.OnCancelUpdate() {
		}
		void IBatchUpdateHandler.OnLastCancelUpdate() {
		}
		#endregion
		#region IDocumentCustomProperties itnerface
		IDocumentCustomProperty IDocumentCustomProperties.this[string name] {
			get { return this[name]; }
		}
		void IDocumentCustomProperties.Add(string name, string value) {
		}
		void IDocumentCustomProperties.Add(string name, int value) {
		}
		void IDocumentCustomProperties.Add(string name, double value) {
		}
		void IDocumentCustomProperties.Add(string name, DateTime value) {
		}
		void IDocumentCustomProperties.Add(string name, bool value) {
		}
		void IDocumentCustomProperties.AddLink(string name, string bookmarkName) {
		}
		void IDocumentCustomProperties.Remove(string name) {
		}
		void IDocumentCustomProperties.Clear() {
		}
		#endregion
	}
	#endregion
	#region CustomPropertyValue
	/// <summary>
	/// Setting any typed property switches Type to that kind and leaves the other backing fields as
	/// they were. A default instance has Type None and is empty.
	/// </summary>
	public struct CustomPropertyValue : IEquatable<CustomPropertyValue> {
		CustomPropertyValueType type;
		string unicodeStringValue;
		DateTime dateTimeValue;
		int integerValue;
		double doubleValue;
		decimal decimalValue;
		bool booleanValue;
		public string UnicodeStringValue { get { return unicodeStringValue; } set { type = CustomPropertyValueType.UnicodeString; unicodeStringValue = value; } }
		public DateTime DateTimeValue { get { return dateTimeValue; } set { type = CustomPropertyValueType.DateTime; dateTimeValue = value; } }
		public int IntegerValue { get { return integerValue; } set { type = CustomPropertyValueType.Integer; integerValue = value; } }
		public double DoubleValue { get { return doubleValue; } set { type = CustomPropertyValueType.Double; doubleValue = value; } }
		public decimal DecimalValue { get { return decimalValue; } set { type = CustomPropertyValueType.Decimal; decimalValue = value; } }
		public bool BooleanValue { get { return booleanValue; } set { type = CustomPropertyValueType.Boolean; booleanValue = value; } }
		public bool IsEmpty { get { return type == CustomPropertyValueType.None; } }
		public CustomPropertyValueType Type { get { return type; } }
		public static implicit operator CustomPropertyValue(string value) {
			return new CustomPropertyValue() { UnicodeStringValue = value };
		}
		public static implicit operator CustomPropertyValue(DateTime value) {
			return new CustomPropertyValue() { DateTimeValue = value };
		}
		/// <summary>
		/// Negative integers are stored as Double, so (CustomPropertyValue)(-5) has Type Double and
		/// DoubleValue -5, while 5 stays Integer.
		/// </summary>
		public static implicit operator CustomPropertyValue(int value) {
			CustomPropertyValue result = new CustomPropertyValue();
			if (value < 0)
				result.DoubleValue = value;
			else
				result.IntegerValue = value;
			return result;
		}
		public static implicit operator CustomPropertyValue(double value) {
			return new CustomPropertyValue() { DoubleValue = value };
		}
		public static implicit operator CustomPropertyValue(decimal value) {
			return new CustomPropertyValue() { DecimalValue = value };
		}
		public static implicit operator CustomPropertyValue(bool value) {
			return new CustomPropertyValue() { BooleanValue = value};
		}
		/// <summary>
		/// Compares the tag and every backing field, not only the field the tag selects.
		/// </summary>
		public bool Equals(CustomPropertyValue value) {
			return this.type == value.type &&
				this.UnicodeStringValue == value.UnicodeStringValue &&
				this.DateTimeValue == value.DateTimeValue &&
				this.IntegerValue == value.IntegerValue &&
				this.DoubleValue == value.DoubleValue &&
				this.DecimalValue == value.DecimalValue &&
				this.BooleanValue == value.BooleanValue;
		}
		/// <summary>
		/// Boolean text comes from the localized yes/no captions. Dates use the current culture's
		/// short date pattern regardless of formatProvider, and None gives an empty string.
		/// </summary>
		public string ToString(IFormatProvider formatProvider) {
			switch (this.Type) {
				case CustomPropertyValueType.Boolean:
					return this.BooleanValue ? IxriVikLocalizer.GetString(IxriVikStringId.Caption_CustomPropertyYes) :
						IxriVikLocalizer.GetString(IxriVikStringId.Caption_CustomPropertyNo);
				case CustomPropertyValueType.DateTime:
					return this.DateTimeValue.ToShortDateString();
				case CustomPropertyValueType.Integer:
					return this.IntegerValue.ToString(formatProvider);
				case CustomPropertyValueType.Double:
					return this.DoubleValue.ToString(formatProvider);
				case CustomPropertyValueType.Decimal:
					return this.DecimalValue.ToString(formatProvider);
				case CustomPropertyValueType.UnicodeString:
					return this.UnicodeStringValue ?? string.Empty;
				default:
					return string.Empty;
			}
		}
		public override string ToString() {
			return ToString(System.Globalization.CultureInfo.CurrentCulture);
		}
		public override bool Equals(object obj) {
			if (obj is CustomPropertyValue)
				return Equals((CustomPropertyValue)obj);
			return false;
		}
		/// <summary>
		/// Combines the same fields that Equals compares, so equal values hash alike.
		/// </summary>
		public override int GetHashCode() {
			return
				type.GetHashCode() ^
				dateTimeValue.GetHashCode() ^
				integerValue ^
				doubleValue.GetHashCode() ^
				decimalValue.GetHashCode() ^
				booleanValue.GetHashCode() ^
				(unicodeStringValue != null ? unicodeStringValue.GetHashCode() : 0);
		}
		/// <summary>
		/// Boxes the field selected by Type. None yields null, which TryGetValue reads as having no
		/// value.
		/// </summary>
		internal object GetValue() {
			switch (Type) {
				case CustomPropertyValueType.UnicodeString:
					return this.UnicodeStringValue;
				case CustomPropertyValueType.Integer:
					return this.IntegerValue;
				case CustomPropertyValueType.Double:
					return this.DoubleValue;
				case CustomPropertyValueType.Decimal:
					return this.DecimalValue;
				case CustomPropertyValueType.DateTime:
					return this.DateTimeValue;
				case CustomPropertyValueType.Boolean:
					return this.BooleanValue;
				default:
					return null;
			}
		}
	}
	#endregion
	#region CustomProperty
	/// <summary>
	/// Mutable pair of a value and an optional bookmark name. CustomProperties.Add updates existing
	/// instances in place rather than replacing them.
	/// </summary>
	public class CustomProperty : IDocumentCustomProperty {
		CustomPropertyValue value;
		string linkTarget;
		public CustomProperty(CustomPropertyValue value, string linkTarget) {
			this.value = value;
			this.linkTarget = linkTarget;
		}
		public CustomProperty(CustomPropertyValue value) : this(value, null) { }
		public string LinkTarget { get { return this.linkTarget; } set { linkTarget = value; } }
		public CustomPropertyValue Value { get { return this.value; } set { this.value = value; } }
		internal CustomProperty Clone() {
			return new CustomProperty(this.value, this.linkTarget);
		}
		/// <summary>
		/// Two properties are equal when their link targets match exactly and their values are
		/// equal by CustomPropertyValue.Equals.
		/// </summary>
		public override bool Equals(object obj) {
			CustomProperty customProperty = obj as CustomProperty;
			if (customProperty != null)
				return this.LinkTarget == customProperty.LinkTarget && this.Value.Equals(customProperty.Value);
			return false;
		}
		public override int GetHashCode() {
			return value.GetHashCode() ^ (linkTarget != null ? linkTarget.GetHashCode() : 0);
		}
		#region IDocumentCustomProperty implementation
		/// <summary>
		/// Exposed to the interface as a boxed object, which is null for an empty value.
		/// </summary>
		object IDocumentCustomProperty.Value { get { return this.Value.GetValue(); } }
		string IDocumentCustomProperty.LinkTarget { get { return this.LinkTarget; } }
		#endregion
	}
	#endregion
}
