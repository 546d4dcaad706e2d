/*
 * Collects hex-encoded theme data and, when its group closes, rewinds the collected stream and
 * passes it to ThemeImporter for the document model.
 */
#region Using Directives

using System.IO;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	#region ThemeDataDestination
	public class ThemeDataDestination : HexStreamDestination {
		public ThemeDataDestination(RtfImporter rtfImporter) : base(rtfImporter) {
		}
		#region Clone
		protected internal override HexStreamDestination CreateEmptyClone() {
			return new ColorsSchemeMappingDestination(Importer);
		}
		#endregion
		/// <summary>
		/// Any exception from seeking or from theme import is caught and discarded, so the rest of
		/// the RTF import continues.
		/// </summary>
		public override void AfterPopRtfState() {
			try {
				base.Value.Seek(0, SeekOrigin.Begin);
				ReadThemeDataDestinationHash();
			} catch {
			}
		}
		void ReadThemeDataDestinationHash() {
			// An empty stream is skipped and no ThemeImporter is created.
			if (Value.Length > 0) {
				ThemeImporter themeImporter = new ThemeImporter(this.Importer.DocumentModel);
				themeImporter.Import(this.Value);
			}
		}
	}
	#endregion
}
