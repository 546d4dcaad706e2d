/*
 * Reads the shape non-visual properties element into a NonVisualDrawingShapeProperties object
 * owned by the caller. The txBox attribute sets its TextBox flag, and a spLocks child goes to the
 * Office library's ShapeLocksDestination together with the object's Locks.
 */
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region NonVisualDrawingShapePropertiesDestination
	public class NonVisualDrawingShapePropertiesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly CYMENEX.IxriVik.Model.NonVisualDrawingShapeProperties nonVisualDrawingShapeProperties;
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("spLocks", new ElementHandler(OnShapeLocks));
			return result;
		}
		/// <summary>
		/// Lets the static handler find this instance, which is expected to be on top of the
		/// importer's destination stack.
		/// </summary>
		static NonVisualDrawingShapePropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (NonVisualDrawingShapePropertiesDestination)importer.PeekDestination();
		}
		public NonVisualDrawingShapePropertiesDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.NonVisualDrawingShapeProperties nonVisualDrawingShapeProperties)
			: base(importer) {
			this.nonVisualDrawingShapeProperties = nonVisualDrawingShapeProperties;
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected CYMENEX.IxriVik.Model.NonVisualDrawingShapeProperties NonVisualDrawingShapeProperties { get { return nonVisualDrawingShapeProperties; } }
		#endregion
		/// <summary>
		/// Only an on value writes here; an absent or off txBox leaves TextBox as it was, so this
		/// element can set the flag but never clear it.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			if (Importer.GetOnOffValue(reader, "txBox", false))
				nonVisualDrawingShapeProperties.TextBox = true;
		}
		static Destination OnShapeLocks(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new CYMENEX.Office.Import.OpenXml.ShapeLocksDestination(importer, GetThis(importer).NonVisualDrawingShapeProperties.Locks);
		}
	}
	#endregion
}
