/*
 * Handles a group shape element during spreadsheet XML import. The base class receives the
 * importer and drawing object, builds the GroupShape through CreateInstance, and dispatches child
 * elements through one handler table that all instances share.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region #GroupShape
	public class GroupShapeDestination : GroupShapeDestinationBase<GroupShape> {
		/// <summary>
		/// The table is built once for the type. Group shape property handlers are added before the
		/// common drawing object handlers.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddGroupShapePropertiesHandlers(result);
			CommonDrawingObjectsDestination.AddCommonHandlers(result);
			return result;
		}
		public GroupShapeDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObject) : base(importer, drawingObject) { }
		protected override GroupShape CreateInstance(DrawingObject drawingObject) {
			return new GroupShape(drawingObject);
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
}
