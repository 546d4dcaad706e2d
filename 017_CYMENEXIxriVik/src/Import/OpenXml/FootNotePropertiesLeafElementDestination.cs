/*
 * Base for leaf destinations that write one footnote property into a SectionNoteSettings object.
 * Guard rejects a null one, so subclasses can use FootNote without checking.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FootNotePropertiesLeafElementDestination
	public abstract class FootNotePropertiesLeafElementDestination : LeafElementDestination {
		readonly SectionNoteSettings footNote;
		protected FootNotePropertiesLeafElementDestination(WordProcessingMLBaseImporter importer, SectionNoteSettings footNote) : base(importer) {
			Guard.ArgumentNotNull(footNote, "footNote");
			this.footNote = footNote;
		}
		public SectionNoteSettings FootNote { get { return footNote; } }
	}
	#endregion
}
