/*
 * Exposes a cell style's Locked and Hidden flags through the Protection API, reading and writing
 * the style's protection info directly, with no apply flag and no actual-value lookup.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Spreadsheet;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeStyleProtection
	internal class NativeStyleProtection : Protection {
		#region Fields
		readonly CellStyleBase cellStyle;
		#endregion
		public NativeStyleProtection(CellStyleBase cellStyle) {
			this.cellStyle = cellStyle;
		}
		/// <summary>
		/// Fetched from the style on each access, so no reference is held separately.
		/// </summary>
		private ICellProtectionInfo Protection { get { return cellStyle.Protection; } }
		#region Properties
		public override bool Locked { get { return Protection.Locked; } set { Protection.Locked = value; } }
		public override bool Hidden { get { return Protection.Hidden; } set { Protection.Hidden = value; } }
		#endregion
	}
	#endregion
}
