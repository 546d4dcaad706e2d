/*
 * Embedded control being imported: ShapeId and Relation are settable, Properties is read-only, and
 * Apply takes no arguments, so the set values are its only inputs on this interface.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
	#region IImportEmbeddedControl
	public interface IImportEmbeddedControl
	{
		int ShapeId { get; set; }
		OpenXmlRelation Relation { get; set; }
		FormControlProperties Properties { get; }
		void Apply();
	}
	#endregion
}
