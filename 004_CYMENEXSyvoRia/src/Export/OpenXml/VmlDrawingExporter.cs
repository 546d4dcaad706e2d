/*
 * Assigns VML shape ids to drawing objects sheet by sheet and decides whether any sheet needs the
 * VML content type. VmlShapeExportHelper visits a sheet's drawing objects in z-order and numbers
 * them from a fresh block of 1024 ids. It then reserves ids for the sheet's comments and records
 * which map blocks the sheet's ids span. PopulateVmlShapeIdTable must run for a sheet before its
 * ids or map id are read, since the dictionary getters throw on unknown keys.
 * ShouldAddVmlContentTypeVisitor stops at the first sheet that needs VML drawing.
 */
namespace CYMENEX.SyvoRia.Export.OpenXml {
	using System.Text;

	using CYMENEX.SyvoRia.Export;
	using CYMENEX.Drawing;
	using CYMENEX.SyvoRia.Model;
	using System.Collections.Generic;

	public class VmlShapeExportHelper : IDrawingObjectVisitor {
		readonly RelationBasedExporter exporter;
		int lastUsedVmlShapeId;
		Dictionary<IDrawingObject, int> shapeIdTable = new Dictionary<IDrawingObject, int>();
		Dictionary<InternalSheetBase, string> mapTable = new Dictionary<InternalSheetBase, string>();
		Dictionary<InternalSheetBase, int> commentIdTable = new Dictionary<InternalSheetBase, int>();

		public VmlShapeExportHelper(RelationBasedExporter exporter) {
			this.exporter = exporter;
		}
		public int GetVmlShapeId(IDrawingObject drawingObject) {
			return shapeIdTable[drawingObject];
		}
		public int GetStartCommentVmlShapeId(InternalSheetBase sheet) {
			return commentIdTable[sheet];
		}
		public bool TryGetVmlShapeId(IDrawingObject drawingObject, out int shapeId) {
			return shapeIdTable.TryGetValue(drawingObject, out shapeId);
		}
		public string GetMapId(InternalSheetBase sheet) {
			return mapTable[sheet];
		}
		public void PopulateVmlShapeIdTable(InternalSheetBase sheet) {
			// Rounds up to the next multiple of 1024 so each sheet starts a new map block: 0
			// becomes 1024, 1030 becomes 2048.
			lastUsedVmlShapeId = ((lastUsedVmlShapeId >> 10) + 1) << 10;
			int beginMapIndex = lastUsedVmlShapeId >> 10;
			PopulateVmlShapeIdTableCore(sheet);
			// The comment start id follows the drawing objects: with two shapes numbered 1025 and
			// 1026, comments start at 1027 and the counter then advances by the comment count.
			commentIdTable.Add(sheet, ++lastUsedVmlShapeId);
			if (sheet.SheetType == SheetType.RegularWorksheet)
				lastUsedVmlShapeId += ((Worksheet)sheet).Comments.Count;
			// When the ids ran past the starting block, the end index exceeds the begin index and
			// the map id lists every block.
			int endMapIndex = lastUsedVmlShapeId >> 10;
			mapTable.Add(sheet, CreateMapId(beginMapIndex, endMapIndex));
		}
		/// <summary>
		/// Equal indexes give the single number; otherwise every index is listed comma-separated,
		/// e.g. 1 and 3 give "1,2,3".
		/// </summary>
		string CreateMapId(int firstMapIndex, int lastMapIndex) {
			if (firstMapIndex == lastMapIndex)
				return firstMapIndex.ToString();
			StringBuilder builder = new StringBuilder();
			for (int i = firstMapIndex; i < lastMapIndex; i++)
				builder.AppendFormat("{0},", i.ToString());
			builder.Append(lastMapIndex);
			return builder.ToString();
		}
		void PopulateVmlShapeIdTableCore(IDrawingObjectsContainer container) {
			foreach (IDrawingObject drawingObject in container.DrawingObjectsByZOrderCollections)
				drawingObject.Visit(this);
		}
		void AddItem(IDrawingObject drawingObject) {
			lastUsedVmlShapeId += 1;
			shapeIdTable.Add(drawingObject, lastUsedVmlShapeId);
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(Picture picture) {
			AddItem(picture);
		}
		void IDrawingObjectVisitor.Visit(Chart chart) {
			AddItem(chart);
		}
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			AddItem(shape);
		}
		/// <summary>
		/// Groups get no id of their own; their children are numbered in the same sequence.
		/// </summary>
		void IDrawingObjectVisitor.Visit(GroupShape groupShape) {
			PopulateVmlShapeIdTableCore(groupShape);
		}
		void IDrawingObjectVisitor.Visit(ConnectionShape connectionShape) {
			AddItem(connectionShape);
		}
		void IDrawingObjectVisitor.Visit(FormControlBase formControl) {
			// Form controls take an id only when the exporter will export them.
			if (exporter.ShouldExportEmbeddedControl(formControl))
				AddItem(formControl);
		}
		void IDrawingObjectVisitor.Visit(SmartArtDiagram smartArt) {
			AddItem(smartArt);
		}
		#endregion
		void IDrawingObjectVisitor.Visit(SlicerFloatingObject slicerFloatingObject) {
			AddItem(slicerFloatingObject);
		}
		void IDrawingObjectVisitor.Visit(TimelineFloatingObject timelineFloatingObject) {
			AddItem(timelineFloatingObject);
		}
		void IDrawingObjectVisitor.Visit(ChartEx chartEx) {
			AddItem(chartEx);
		}
		void IDrawingObjectVisitor.Visit(SimpleTextBox simpleTextBox) {
			AddItem(simpleTextBox);
		}
	}
	internal class ShouldAddVmlContentTypeVisitor : ISheetVisitor {
		RelationBasedExporter exporter;
		bool result;
		public ShouldAddVmlContentTypeVisitor(RelationBasedExporter exporter) {
			this.exporter = exporter;
			result = false;
		}
		public bool Walk(SheetOrderCollection sheets) {
			foreach (InternalSheetBase sheet in sheets) {
				sheet.Visit(this);
				// The result is overwritten by each visit, so the walk returns as soon as one
				// sheet sets it.
				if (result)
					return result;
			}
			return false;
		}
		public void Visit(Worksheet worksheet) {
			// True when the worksheet has VML drawing content or its header/footer does.
			result = exporter.ShouldExportVmlDrawing(worksheet) || exporter.ShouldExportVmlDrawingHF(worksheet.HeaderFooter);
		}
		public void Visit(Chartsheet chartsheet) {
			result = exporter.ShouldExportVmlDrawing(chartsheet) || exporter.ShouldExportVmlDrawingHF(chartsheet.Properties.HeaderFooter);
		}
	}
}
