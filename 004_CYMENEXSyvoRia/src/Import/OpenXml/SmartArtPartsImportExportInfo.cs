/*
 * Immutable set of up to five SmartArt part paths, used as a key that ties a diagram to its parts.
 * Equals compares all five paths, and a null path only equals another null. GetHashCode XORs the
 * five string hashes and counts a null path as zero, so equal objects always get equal hashes.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class SmartArtPartsImportExportInfo {
		/// <summary>
		/// Chains to the four-path constructor and then adds the data-model-extension path.
		/// </summary>
		public SmartArtPartsImportExportInfo(string colorsPartRelationPath, string stylesPartRelationPath, string layoutPartRelationPath, string dataPartRelationPath, string dataModelExtensionPartRelationPath)
			: this(colorsPartRelationPath, stylesPartRelationPath, layoutPartRelationPath, dataPartRelationPath) {
			DataModelExtensionPartRelationPath = dataModelExtensionPartRelationPath;
		}
		/// <summary>
		/// Leaves the data-model-extension path null, so this object equals only others whose
		/// extension path is also null.
		/// </summary>
		public SmartArtPartsImportExportInfo(string colorsPartRelationPath, string stylesPartRelationPath, string layoutPartRelationPath, string dataPartRelationPath) {
			ColorsPartRelationPath = colorsPartRelationPath;
			StylesPartRelationPath = stylesPartRelationPath;
			LayoutPartRelationPath = layoutPartRelationPath;
			DataPartRelationPath = dataPartRelationPath;
		}

		public string ColorsPartRelationPath { get; private set; }
		public string StylesPartRelationPath { get; private set; }
		public string LayoutPartRelationPath { get; private set; }
		public string DataPartRelationPath { get; private set; }
		public string DataModelExtensionPartRelationPath { get; private set; }

		public override bool Equals(object obj) {
			SmartArtPartsImportExportInfo info = obj as SmartArtPartsImportExportInfo;
			if (info == null)
				return false;
			// String == compares by value and ordinal, so paths that differ only in case are not
			// equal.
			return this.ColorsPartRelationPath == info.ColorsPartRelationPath &&
				this.StylesPartRelationPath == info.StylesPartRelationPath &&
				this.LayoutPartRelationPath == info.LayoutPartRelationPath &&
				this.DataPartRelationPath == info.DataPartRelationPath &&
				this.DataModelExtensionPartRelationPath == info.DataModelExtensionPartRelationPath;
		}
		public override int GetHashCode() {
			// XOR ignores order, so swapping two paths gives the same hash; Equals still tells
			// such objects apart.
			return (this.ColorsPartRelationPath == null ? 0 : this.ColorsPartRelationPath.GetHashCode()) ^
				(this.StylesPartRelationPath == null ? 0 : this.StylesPartRelationPath.GetHashCode()) ^
				(this.LayoutPartRelationPath == null ? 0 : this.LayoutPartRelationPath.GetHashCode()) ^
				(this.DataPartRelationPath == null ? 0 : this.DataPartRelationPath.GetHashCode()) ^
				(this.DataModelExtensionPartRelationPath == null ? 0 : this.DataModelExtensionPartRelationPath.GetHashCode());
		}
	}
}
