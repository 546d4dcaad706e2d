/*
 * Names embedded objects by preferring their own name.
 */
using CYMENEX.Utils.Zip;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.WordML {
	#region WordMLEmbeddedObjectExportHelperBase (abstract class)
	public abstract class WordMLEmbeddedObjectExportHelperBase : WordMLDrawingObjectExportHelperBase {
		protected WordMLEmbeddedObjectExportHelperBase(WordProcessingMLBaseExporter exporter, bool isFallback) : base(exporter, isFallback) {
		}
		/// <summary>
		/// A name that is non-empty and accepted by IsValidName is written as the id attribute and
		/// returned. Otherwise naming falls back to the base method with the numeric id.
		/// </summary>
		protected override string ProcessName(IDrawingObject drawingObject, int id) {
			string name = drawingObject.NonVisualDrawingProperties.Name;
			if (string.IsNullOrEmpty(name) || !Exporter.IsValidName(name))
				return base.ProcessName(drawingObject, id);
			Exporter.WriteAttributeString("id", name);
			return name;
		}
	}
	#endregion
}
