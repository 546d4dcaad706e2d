/*
 * Holds a width type and an integer value, with copy, clone and value equality. Also defines a
 * cache that keeps unique instances, whose default item is a new info with the default type and a
 * zero value.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	#region WidthUnitInfo
	public class WidthUnitInfo : CYMENEX.Office.ICloneable<WidthUnitInfo>, CYMENEX.Office.ISupportsCopyFrom<WidthUnitInfo>, CYMENEX.Office.ISupportsSizeOf {
		#region Fields
		WidthUnitType type;
		int val;
		#endregion
		#region Constructors
		public WidthUnitInfo() {
		}
		public WidthUnitInfo(WidthUnitType type, int val) {
			this.Type = type;
			this.Value = val;
		}
		#endregion
		#region Properties
		public WidthUnitType Type { get { return type; } set { type = value; } }
		public int Value { get { return val; } set { val = value; } }
		#endregion
		public void CopyFrom(WidthUnitInfo info) {
			Type = info.Type;
			Value = info.Value;
		}
		public WidthUnitInfo Clone() {
			WidthUnitInfo result = new WidthUnitInfo();
			result.CopyFrom(this);
			return result;
		}
		/// <summary>
		/// Two infos are equal when both type and value match; null or any non-WidthUnitInfo object
		/// is never equal.
		/// </summary>
		public override bool Equals(object obj) {
			WidthUnitInfo unitInfo = obj as WidthUnitInfo;
			if (unitInfo == null)
				return false;
			return Type == unitInfo.Type && Value == unitInfo.Value;
		}
		/// <summary>
		/// Shifts the type left three bits and ORs in the value; for example, type 2 with value 5
		/// gives 16 | 5 = 21.
		/// </summary>
		public override int GetHashCode() {
			return ((int)Type << 3) | Value;
		}
		public int SizeOf() {
			return CYMENEX.Office.ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
	}
	#endregion
	#region WidthUnitInfoCache
	public class WidthUnitInfoCache : CYMENEX.Office.UniqueItemsCache<WidthUnitInfo> {
		#region Constructors
		public WidthUnitInfoCache(CYMENEX.Office.DocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		#endregion
		protected override WidthUnitInfo CreateDefaultItem(CYMENEX.Office.IDocumentModelUnitConverter unitConverter) {
			return new WidthUnitInfo();
		}
	}
	#endregion

}
