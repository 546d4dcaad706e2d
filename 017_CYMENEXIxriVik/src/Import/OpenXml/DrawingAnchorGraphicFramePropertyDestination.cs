/*
 * Two destinations for drawing anchors: one routes graphicFrameLocks to a locks destination over
 * the non-visual graphic frame properties, and the other parses element text as an integer and
 * stores it on a relative size destination.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class DrawingAnchorGraphicFramePropertyDestination : ElementDestination {
		#region StaticMembers
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			// The lambda reads the Locks object from the current destination via GetThis, so every
			// frame lock flag lands on the properties passed to this instance's constructor.
			result.Add("graphicFrameLocks", (importer, reader) => new DrawingGraphicFrameLocksDestination(importer, GetThis(importer).nonVisualGraphicFrameProperties.Locks));
			return result;
		}
		static DrawingAnchorGraphicFramePropertyDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingAnchorGraphicFramePropertyDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		#endregion
		readonly Model.NonVisualGraphicFrameProperties nonVisualGraphicFrameProperties;
		public DrawingAnchorGraphicFramePropertyDestination(WordProcessingMLBaseImporter importer, Model.NonVisualGraphicFrameProperties nonVisualGraphicFrameProperties)
			: base(importer) {
			Guard.ArgumentNotNull(nonVisualGraphicFrameProperties, "cNvGraphicFramePr");
			this.nonVisualGraphicFrameProperties = nonVisualGraphicFrameProperties;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	public class DrawingAnchorRelativeSizeValueDestination : LeafElementDestination {
		readonly DrawingAnchorRelativeSizeBaseDestination sizeDestination;
		public DrawingAnchorRelativeSizeValueDestination(WordProcessingMLBaseImporter importer, DrawingAnchorRelativeSizeBaseDestination positionDestination) : base(importer) {
			Guard.ArgumentNotNull(positionDestination, "positionDestination");
			this.sizeDestination = positionDestination;
		}
		/// <summary>
		/// Empty or missing text leaves Value unchanged; non-empty text goes through
		/// GetIntegerValue with the Integer number style, and the method returns true either way.
		/// </summary>
		public override bool ProcessText(System.Xml.XmlReader reader) {
			string data = reader.Value;
			if (!string.IsNullOrEmpty(data))
				sizeDestination.Value = Importer.GetIntegerValue(data, System.Globalization.NumberStyles.Integer, 100000);
			return true;
		}
	}
}
