/*
 * Holds exporter settings: an ExportHistory flag that is true by default, and an undo level count
 * that starts at 10 and is passed to Guard.ArgumentNonNegative before it is stored.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	public class ModelExporterOptions {
		int undoLevels = 10;
		public ModelExporterOptions() {
			ExportHistory = true;
		}
		public bool ExportHistory { get; set;}
		public int UndoLevels {
			get { return undoLevels; }
			set {
				CYMENEX.Utils.Guard.ArgumentNonNegative(value, "UndoLevels");
				undoLevels = value;
			}
		}
	}
}
