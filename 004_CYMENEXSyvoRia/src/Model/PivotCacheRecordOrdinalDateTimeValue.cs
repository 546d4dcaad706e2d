/*
 * Stores a date-time pivot cache record value as a double and gives it the shared record-value
 * operations. Equality and hashing both pass the number through TimeSpanHelper.FromDays and
 * compare the results, so the two agree with each other. Ordering and conversion to VariantValue
 * use the raw double instead.
 */
using System;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model.Serialization.Services;
using CYMENEX.SyvoRia.Model.Serialization.Binary;
using System.Security.Cryptography;

namespace CYMENEX.SyvoRia.Model {
	#region PivotCacheRecordOrdinalDateTimeValue
	public class PivotCacheRecordOrdinalDateTimeValue : PivotCacheRecordOrdinalValueBase {
		double value;
		public PivotCacheRecordOrdinalDateTimeValue(double value) {
			this.value = value;
		}
		public PivotCacheRecordOrdinalDateTimeValue() { }
		#region Properties
		public double Value {
			get { return value; }
			set {
				this.value = value;
			}
		}
		#endregion
		public override PivotCacheRecordValueType ValueType { get { return PivotCacheRecordValueType.DateTime; } }
		public override void Visit(IPivotCacheRecordValueVisitor visitor) {
			visitor.Visit(this);
		}
		public override VariantValue ToVariantValue(IPivotCacheField ownerField, WorkbookDataContext context) {
			return (VariantValue)value;
		}
		public override bool AreBaseDataEqual(IPivotCacheRecordValue obj) {
			PivotCacheRecordOrdinalDateTimeValue record = obj as PivotCacheRecordOrdinalDateTimeValue;
			if (record == null)
				return false;
			// Two doubles count as equal whenever TimeSpanHelper.FromDays yields equal results for
			// them, even if the doubles themselves differ.
			return TimeSpanHelper.FromDays(this.value).Equals(TimeSpanHelper.FromDays(record.value));
		}
		public override int GetHashCodeForBaseData() {
			return TimeSpanHelper.FromDays(this.value).GetHashCode();
		}
		/// <summary>
		/// A value of another class is ordered by ValueType; two date values compare by the raw
		/// double, which is not routed through TimeSpanHelper the way equality is.
		/// </summary>
		public override int CompareTo(IPivotCacheRecordValue other) {
			PivotCacheRecordOrdinalDateTimeValue record = other as PivotCacheRecordOrdinalDateTimeValue;
			if (record == null)
				return ValueType.CompareTo(other.ValueType);
			return this.value.CompareTo(record.value);
		}
		public override IPivotCacheRecordValue Clone() {
			PivotCacheRecordOrdinalDateTimeValue result = new PivotCacheRecordOrdinalDateTimeValue();
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(PivotCacheRecordOrdinalDateTimeValue value) {
			CopyFromCore(value);
			this.value = value.Value;
		}
	}
	#endregion
}
