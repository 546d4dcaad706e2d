/*
 * Color index list whose lookup gives 0 for any out-of-range id.
 */
using CYMENEX.IxriVik.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	public class RtfColorIndexCollection : ColorIndexCollection {
		public int GetRtfColorIndexById(int id) {
			if (id < 0 || id >= this.Count)
				return 0;
			return this[id];
		}
	}
}
