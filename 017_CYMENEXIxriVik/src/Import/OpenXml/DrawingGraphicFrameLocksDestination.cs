/*
 * Reads the locking flags of a graphic frame and routes graphicData to the destination that builds
 * the frame's drawing objects.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	/// <summary>
	/// Writes into the GraphicalObjectFrameLocking passed in, which
	/// DrawingAnchorGraphicFramePropertyDestination takes from the frame properties' Locks.
	/// </summary>
	public class DrawingGraphicFrameLocksDestination : LeafElementDestination {
		readonly Model.GraphicalObjectFrameLocking graphicalObjectFrameLocking;
		public DrawingGraphicFrameLocksDestination(WordProcessingMLBaseImporter importer, Model.GraphicalObjectFrameLocking graphicalObjectFrameLocking) : base(importer) {
			Guard.ArgumentNotNull(graphicalObjectFrameLocking, "graphicFrameLocks");
			this.graphicalObjectFrameLocking = graphicalObjectFrameLocking;
		}
		/// <summary>
		/// Each attribute that reads as on sets its flag to true; absent or off attributes leave
		/// the flag as it was, so this never clears a lock.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			if (Importer.GetOnOffValue(reader, "noChangeAspect", false))
				graphicalObjectFrameLocking.NoChangeAspect = true;
			if (Importer.GetOnOffValue(reader, "noDrilldown", false))
				graphicalObjectFrameLocking.NoDrillDown = true;
			if (Importer.GetOnOffValue(reader, "noGrp", false))
				graphicalObjectFrameLocking.NoGroup = true;
			if (Importer.GetOnOffValue(reader, "noMove", false))
				graphicalObjectFrameLocking.NoMove = true;
			if (Importer.GetOnOffValue(reader, "noResize", false))
				graphicalObjectFrameLocking.NoResize = true;
			if (Importer.GetOnOffValue(reader, "noSelect", false))
				graphicalObjectFrameLocking.NoSelect = true;
		}
	}
	/// <summary>
	/// Passes its run import info unchanged to the graphicData destination, so objects created
	/// under graphicData reach the same run.
	/// </summary>
	public class DrawingGraphicDestination : ElementDestination {
		#region StaticMembers
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("graphicData", OnGraphicData);
			return result;
		}
		static DrawingGraphicDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingGraphicDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		/// <summary>
		/// GetThis supplies the instance because handlers are static; it works only while this
		/// destination is the importer's current one.
		/// </summary>
		static Destination OnGraphicData(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingGraphicDataDestination(importer, GetThis(importer).DrawingObjectImportInfo);
		}
		#endregion
		readonly Model.DrawingObjectRunImportInfo drawingObjectImportInfo;
		public DrawingGraphicDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectImportInfo) : base(importer) {
			Guard.ArgumentNotNull(drawingObjectImportInfo, "drawingObjectImportInfo");
			this.drawingObjectImportInfo = drawingObjectImportInfo;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected Model.DrawingObjectRunImportInfo DrawingObjectImportInfo { get { return drawingObjectImportInfo; } }
	}
}
