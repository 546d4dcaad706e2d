/*
 * Holds one text value of a pivot cache record together with an uppercase copy made with a fixed
 * English culture, and reads and writes the text through the base class's binary string helpers.
 * Equality, hashing and ordering all work on the uppercase copy, so values that differ only in
 * letter case count as the same item. The Value setter and CopyFrom are the only places that set
 * either field, which keeps the copy in step with the text.
 */
using System;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model.Serialization.Services;
using CYMENEX.SyvoRia.Model.Serialization.Binary;
using System.Security.Cryptography;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Serialization.OpenXML.Pivot;
using System.Globalization;

namespace CYMENEX.SyvoRia.Model {
	#region PivotCacheRecordCharacterValue
	public class PivotCacheRecordCharacterValue : PivotCacheRecordFormattedValue, ICharacterRecordValue {
		internal static CultureInfo comparisonCulture = CultureGlobalization.CreateCultureInfo("en");
		string value;
		string upperCaseValue;
		public PivotCacheRecordCharacterValue(string value) {
			this.Value = value;
		}
		public PivotCacheRecordCharacterValue() { }
		#region Properties
		public string Value {
			get { return value; }
			set {
				this.value = value;
				// Rebuilds the cached uppercase copy on every assignment, so the assigned text
				// must not be null; for example "abc" and "ABC" both cache "ABC", which makes them
				// equal and gives them the same hash.
				this.upperCaseValue = value.ToUpper(comparisonCulture);
			}
		}
		protected override int SizeCore { get { return GetStringSize(value); } }
		#endregion
		public override PivotCacheRecordValueType ValueType { get { return PivotCacheRecordValueType.String; } }
		protected override int WriteToCore(byte[] array, int position) {
			return WriteStringTo(this.value, array, position);
		}
		protected override int InitFromBinaryCore(byte[] array, int position) {
			int bytesCount;
			// Assigns through the setter so the uppercase copy matches the text just read; the
			// returned count is the number of bytes the string took in the array.
			this.Value = ReadString(array, position, out bytesCount);
			return bytesCount;
		}
		public override void Visit(IPivotCacheRecordValueVisitor visitor) {
			visitor.Visit(this);
		}
		public override VariantValue ToVariantValue(IPivotCacheField ownerField, WorkbookDataContext context) {
			return value;
		}
		public override bool AreBaseDataEqual(IPivotCacheRecordValue obj) {
			PivotCacheRecordCharacterValue record = obj as PivotCacheRecordCharacterValue;
			if (record == null)
				return false;
			return String.CompareOrdinal(this.upperCaseValue, record.upperCaseValue) == 0;
		}
		public override int GetHashCodeForBaseData() {
			return this.upperCaseValue.GetHashCode();
		}
		/// <summary>
		/// Values of another class are ordered by their ValueType; two strings compare their
		/// uppercase copies with the culture-sensitive string.CompareTo, whereas AreBaseDataEqual
		/// uses an ordinal check.
		/// </summary>
		public override int CompareTo(IPivotCacheRecordValue other) {
			PivotCacheRecordCharacterValue record = other as PivotCacheRecordCharacterValue;
			if (record == null)
				return ValueType.CompareTo(other.ValueType);
			return this.upperCaseValue.CompareTo(record.upperCaseValue);
		}
		public override IPivotCacheRecordValue Clone() {
			PivotCacheRecordCharacterValue result = new PivotCacheRecordCharacterValue();
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(PivotCacheRecordCharacterValue value) {
			CopyFromCore(value);
			// Copies the cached uppercase text directly instead of recomputing it from the source
			// value.
			this.value = value.value;
			this.upperCaseValue = value.upperCaseValue;
		}
	}
	#endregion
}
