/*
 * Imports a group shape, and any groups nested in it, into a tree of ModelGroup objects. Besides
 * the simple drawing-object handlers, the group destination routes the non-visual, non-visual
 * group and group shape property elements to destinations that fill the matching objects of the
 * current ModelGroup. A nested "grpSp" creates a child ModelGroup, adds it to the current group
 * and recurses with a new DrawingGroupShapeDestination, so nesting in the XML becomes nesting in
 * the model. NonVisualGroupShapeDrawingPropertiesDestination handles only the group-lock element.
 */
#region Using Directives

using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.OpenXml;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml
{
	#region DrawingGroupShapeDestination
	public class DrawingGroupShapeDestination : ContainerDrawingObjectDestination {
		readonly ModelGroup group;
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = ContainerDrawingObjectDestination.CreateSimpleDrawingObjectHandlers();
			table.Add("cNvPr", OnNonVisualDrawingProperties);
			table.Add("cNvGrpSpPr", OnNonVisualGroupShapeDrawingProperties);
			table.Add("grpSpPr", OnGroupShapeProperties);
			table.Add("grpSp", OnGrpSp);
			return table;
		}
		public DrawingGroupShapeDestination(WordProcessingMLBaseImporter importer, ModelGroup group)
			: base(importer) {
			// Rejects a null group so the handlers can use ModelGroup directly.
			Guard.ArgumentNotNull(group, "group");
			this.group = group;
		}
		/// <summary>
		/// Returns this group as the container for the base class.
		/// </summary>
		protected override IDrawingObjectContainerAcceptor Container {
			get { return this.group; }
		}
		protected ModelGroup ModelGroup { get { return this.group; } }
		protected internal override ElementHandlerTable ElementHandlerTable {
			get { return handlerTable; }
		}
		/// <summary>
		/// Valid only while this group destination is dispatching children. A nested group's
		/// handlers see the nested destination instead, so properties land on the right level.
		/// </summary>
		static DrawingGroupShapeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingGroupShapeDestination)importer.PeekDestination();
		}
		static Destination OnNonVisualGroupShapeDrawingProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new NonVisualGroupShapeDrawingPropertiesDestination(importer, 
				GetThis(importer).ModelGroup.NonVisualGroupShapeProperties);
		}
		static Destination OnGroupShapeProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new Office.Import.OpenXml.GroupShapePropertiesDestination(importer, 
				GetThis(importer).ModelGroup.GroupShapeProperties);
		}
		static Destination OnNonVisualDrawingProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DrawingNonVisualPropertiesDestination(importer, 
				GetThis(importer).ModelGroup.NonVisualDrawingProperties);
		}
		static Destination OnGrpSp(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// The child group is added to its parent before its own content is read, so it stays
			// in the parent even if its element turns out to be empty.
			ModelGroup group = new ModelGroup(importer.PieceTable);
			GetThis(importer).ModelGroup.AddItem(group);
			return new DrawingGroupShapeDestination(importer, group);
		}
	}
	#endregion
	#region NonVisualGroupShapeDrawingPropertiesDestination
	public class NonVisualGroupShapeDrawingPropertiesDestination : ElementDestination {
		readonly NonVisualGroupDrawingShapeProperties nonVisualGroupDrawingShapeProperties;
		/// <summary>
		/// Only "grpSpLocks" is mapped here.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("grpSpLocks", OnGroupShapeLocks);
			return table;
		}
		public NonVisualGroupShapeDrawingPropertiesDestination(WordProcessingMLBaseImporter importer, NonVisualGroupDrawingShapeProperties nonVisualGroupDrawingShapeProperties)
			: base(importer) {
			this.nonVisualGroupDrawingShapeProperties = nonVisualGroupDrawingShapeProperties;
		}			 
		protected internal override ElementHandlerTable ElementHandlerTable {
			get { return handlerTable; }
		}
		protected NonVisualGroupDrawingShapeProperties NonVisualGroupDrawingShapeProperties { get { return this.nonVisualGroupDrawingShapeProperties; } }
		static NonVisualGroupShapeDrawingPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (NonVisualGroupShapeDrawingPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnGroupShapeLocks(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new Office.Import.OpenXml.GroupShapeLocksDestination(importer, 
				GetThis(importer).NonVisualGroupDrawingShapeProperties.Locks);
		}
		/// <summary>
		/// Declared after the factory method, but as a static field initializer it still runs
		/// before any instance reads the table.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
