/*
 * Represents a missing pivot cache record value that carries no data beyond the base class. Every
 * instance equals every other, hashes the same, compares as zero against another empty value and
 * converts to VariantValue.Empty.
 */
using System;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model.Serialization.Services;
using CYMENEX.SyvoRia.Model.Serialization.Binary;
using System.Security.Cryptography;

namespace CYMENEX.SyvoRia.Model {
	#region PivotCacheRecordOrdinalEmptyValue
	public class PivotCacheRecordOrdinalEmptyValue : PivotCacheRecordOrdinalValueBase {
		public override PivotCacheRecordValueType ValueType { get { return PivotCacheRecordValueType.NoValue; } }
		public override void Visit(IPivotCacheRecordValueVisitor visitor) {
			visitor.Visit(this);
		}
		public override VariantValue ToVariantValue(IPivotCacheField ownerField, WorkbookDataContext context) {
			return VariantValue.Empty;
		}
		public override bool AreBaseDataEqual(IPivotCacheRecordValue obj) {
			return obj is PivotCacheRecordOrdinalEmptyValue;
		}
		public override int GetHashCodeForBaseData() {
			// A constant hash, which keeps all empty values in one hash bucket as their equality
			// requires.
			return 5381L.GetHashCode();
		}
		public override int CompareTo(IPivotCacheRecordValue other) {
			PivotCacheRecordOrdinalEmptyValue record = other as PivotCacheRecordOrdinalEmptyValue;
			if (record == null)
				return ValueType.CompareTo(other.ValueType);
			return 0;
		}
		/// <summary>
		/// Clone copies only base-class state, since this type has no fields of its own.
		/// </summary>
		public override IPivotCacheRecordValue Clone() {
			PivotCacheRecordOrdinalEmptyValue result = new PivotCacheRecordOrdinalEmptyValue();
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(PivotCacheRecordOrdinalEmptyValue value) {
			CopyFromCore(value);
		}
		public PivotCacheRecordOrdinalEmptyValue() { }
	}
	#endregion
}
