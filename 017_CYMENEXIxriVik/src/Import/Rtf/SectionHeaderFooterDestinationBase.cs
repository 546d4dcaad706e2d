/*
 * Base for destinations that fill a section's header or footer piece table; it requires a non-null
 * section and, after the base finalization, calls RemoveEmptyHeaderFooter, which each subclass
 * implements.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	public abstract class SectionHeaderFooterDestinationBase : DestinationPieceTable {
		readonly Section section;
		protected SectionHeaderFooterDestinationBase(RtfImporter importer, Section section, SectionHeaderFooterBase headerFooter)
			: base(importer, headerFooter.PieceTable) {
			Guard.ArgumentNotNull(section, "section");
			this.section = section;
		}
		protected Section Section { get { return section; } }
		public override void FinalizePieceTableCreation() {
			base.FinalizePieceTableCreation();
			RemoveEmptyHeaderFooter();
		}
		protected abstract void RemoveEmptyHeaderFooter();
	}
}
