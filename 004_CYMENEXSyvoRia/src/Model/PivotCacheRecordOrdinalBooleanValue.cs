/*
 * Wraps a single boolean as a pivot cache record value and gives it the shared record-value
 * operations: visiting, conversion to VariantValue, equality, hashing, ordering and cloning.
 * Equality and hashing look only at the boolean, and a value of another class never counts as
 * equal.
 */
using System;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model.Serialization.Services;
using CYMENEX.SyvoRia.Model.Serialization.Binary;
using System.Security.Cryptography;

namespace CYMENEX.SyvoRia.Model {
	#region PivotCacheRecordOrdinalBooleanValue
	public class PivotCacheRecordOrdinalBooleanValue : PivotCacheRecordOrdinalValueBase {
		bool value;
		public PivotCacheRecordOrdinalBooleanValue(bool value) {
			this.value = value;
		}
		public PivotCacheRecordOrdinalBooleanValue() { }
		#region Properties
		internal bool Value {
			get { return value; }
			set {
				this.value = value;
			}
		}
		#endregion
		public override PivotCacheRecordValueType ValueType { get { return PivotCacheRecordValueType.Boolean; } }
		public override void Visit(IPivotCacheRecordValueVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// The explicit cast turns the flag into a VariantValue; neither ownerField nor context is
		/// used.
		/// </summary>
		public override VariantValue ToVariantValue(IPivotCacheField ownerField, WorkbookDataContext context) {
			return (VariantValue)value;
		}
		public override bool AreBaseDataEqual(IPivotCacheRecordValue obj) {
			PivotCacheRecordOrdinalBooleanValue record = obj as PivotCacheRecordOrdinalBooleanValue;
			if (record == null)
				return false;
			return this.value == record.value;
		}
		public override int GetHashCodeForBaseData() {
			return this.value.GetHashCode();
		}
		/// <summary>
		/// Against a different value class the order falls back to comparing ValueType enums;
		/// between two booleans bool.CompareTo puts false before true.
		/// </summary>
		public override int CompareTo(IPivotCacheRecordValue other) {
			PivotCacheRecordOrdinalBooleanValue record = other as PivotCacheRecordOrdinalBooleanValue;
			if (record == null)
				return ValueType.CompareTo(other.ValueType);
			return this.value.CompareTo(record.value);
		}
		/// <summary>
		/// Builds an empty instance and lets CopyFrom fill in the base-class state and the flag.
		/// </summary>
		public override IPivotCacheRecordValue Clone() {
			PivotCacheRecordOrdinalBooleanValue result = new PivotCacheRecordOrdinalBooleanValue();
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(PivotCacheRecordOrdinalBooleanValue value) {
			CopyFromCore(value);
			this.value = value.Value;
		}
	}
	#endregion
}
