/*
 * Options for the model importer; ImportHistory starts as true.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region ModelImporterOptions
	public class ModelImporterOptions {
		public ModelImporterOptions() {
			ImportHistory = true;
		}
		public bool ImportHistory { get; set; }
	}
	#endregion
}
