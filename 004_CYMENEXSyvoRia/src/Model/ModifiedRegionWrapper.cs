/*
 * Records how one tree region changed. It keeps the bounds before and after, the hash code of the
 * entry after the change, and whether the change concerns crossing references. The three-argument
 * constructor sets crossing to false. ToString prints both regions as cell ranges followed by the
 * flag and hash code.
 */
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model {
	public class ModifiedRegionWrapper {
		readonly RegionBounds regionBefore;
		readonly RegionBounds regionAfter;
		readonly bool crossing;
		readonly int entryAfterHashcode;
		public ModifiedRegionWrapper(RegionBounds regionBefore, RegionBounds regionAfter, int entryAfterHashcode, bool crossing) {
			this.regionAfter = regionAfter;
			this.regionBefore = regionBefore;
			this.crossing = crossing;
			this.entryAfterHashcode = entryAfterHashcode;
		}
		public ModifiedRegionWrapper(RegionBounds regionBefore, RegionBounds regionAfter, int entryAfterHashcode)
			: this(regionBefore, regionAfter, entryAfterHashcode, false) {
		}
		public RegionBounds RegionBefore { get { return this.regionBefore; } }
		public RegionBounds RegionAfter { get { return this.regionAfter; } }
		public bool Crossing { get { return this.crossing; } }
		public int EntryAfterHashcode { get { return this.entryAfterHashcode; } }
		public override string ToString() {
			string ret = "Region before " + regionBefore.ToCellrangeString() + ", after " + regionAfter.ToCellrangeString();
			if (crossing)
				ret += " with crossing";
			ret += $" with hashcode {entryAfterHashcode}";
			return ret;
		}
	}
}
