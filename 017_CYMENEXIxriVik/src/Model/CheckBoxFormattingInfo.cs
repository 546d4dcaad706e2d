/*
 * Holds the four plain values that describe a check box, plus the cache that stores them.
 * CheckBoxPropertiesInfo supports cloning, copying and value equality over all four fields for use
 * by CheckBoxPropertiesInfoCache. The cache creates its default item from the property initializer
 * values.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native;
using RichEditCheckBoxSizeMode = CYMENEX.IxriVik.API.Native.CheckBoxSizeMode;
namespace CYMENEX.IxriVik.Model {
	#region CheckBoxPropertiesInfo
	public class CheckBoxPropertiesInfo : ICloneable<CheckBoxPropertiesInfo>, ISupportsCopyFrom<CheckBoxPropertiesInfo>, ISupportsSizeOf {
		/// <summary>
		/// The defaults are state Undefined, DefaultState false, Size 0 and SizeMode Auto. These
		/// are also the values of the cache's default item.
		/// </summary>
		public CheckBoxState CheckBoxState { get; set; } = CheckBoxState.Undefined;
		public bool DefaultState { get; set; }
		public int Size { get; set; }
		public RichEditCheckBoxSizeMode SizeMode { get; set; } = RichEditCheckBoxSizeMode.Auto;
		#region ISupportsCopyFrom<CheckBoxPropertiesInfo> Members
		/// <summary>
		/// Builds a fresh instance and fills it through CopyFrom, so any field not copied there is
		/// lost when cloning.
		/// </summary>
		public CheckBoxPropertiesInfo Clone() {
			CheckBoxPropertiesInfo result = new CheckBoxPropertiesInfo();
			result.CopyFrom(this);
			return result;
		}
		/// <summary>
		/// Copies field by field. A null argument throws NullReferenceException on the first read.
		/// </summary>
		public void CopyFrom(CheckBoxPropertiesInfo val) {
			this.CheckBoxState = val.CheckBoxState;
			this.DefaultState = val.DefaultState;
			this.Size = val.Size;
			this.SizeMode = val.SizeMode;
		}
		#endregion
		#region Equals + GetHashCode
		public override bool Equals(object obj) {
			CheckBoxPropertiesInfo other = obj as CheckBoxPropertiesInfo;
			if (other == null)
				return false;
			return CheckBoxState == other.CheckBoxState && DefaultState == other.DefaultState && Size == other.Size && SizeMode == other.SizeMode;
		}
		/// <summary>
		/// Hashes the same four fields that Equals compares, so equal infos give equal hashes. The
		/// enums are cast to int first.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.CalculateGeneric((int)CheckBoxState, DefaultState, Size, (int)SizeMode);
		}
		#endregion
		public int SizeOf() {
			return ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
	}
	#endregion
	#region CheckBoxPropertiesInfoCache
	public class CheckBoxPropertiesInfoCache : UniqueItemsCache<CheckBoxPropertiesInfo> {
		internal const int DefaultItemIndex = 0;
		public CheckBoxPropertiesInfoCache(DocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		/// <summary>
		/// Ignores the unit converter and returns an info with the property initializer defaults.
		/// </summary>
		protected override CheckBoxPropertiesInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			return new CheckBoxPropertiesInfo();
		}
	}
	#endregion
}
