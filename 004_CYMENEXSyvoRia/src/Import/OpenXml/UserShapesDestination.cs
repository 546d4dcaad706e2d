/*
 * Reads a chart's user-shapes part. Each absolute-size or relative-size anchor element becomes a
 * new DrawingObject, tied to the current sheet and to the chart given to UserShapesDestination,
 * and is handed to a destination specific to that anchor type. The absolute-size destination fills
 * the object's ChartAnchor from its from and ext children, and also accepts the handlers supplied
 * by AddCommonHandlers.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class UserShapesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The chart that every drawing object created under this element is bound to.
		/// </summary>
		readonly Chart chart;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("absSizeAnchor", OnAbsoluteSizeAnchor);
			result.Add("relSizeAnchor", OnRelativeSizeAnchor);
			return result;
		}
		static UserShapesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (UserShapesDestination)importer.PeekDestination();
		}
		public UserShapesDestination(SpreadsheetMLBaseImporter importer, Chart chart) : base(importer) {
			this.chart = chart;
		}
		/// <summary>
		/// Called from the handlers while this destination is still current, so GetThis resolves to
		/// it; each call builds a new object, one per anchor element.
		/// </summary>
		static DrawingObject CreateDrawingObject(SpreadsheetMLBaseImporter importer) {
			DrawingObject result = new DrawingObject(importer.CurrentSheet, GetThis(importer).chart);
			return result;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnAbsoluteSizeAnchor(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new UserShapesAbsoluteSizeAnchorDestination(importer, CreateDrawingObject(importer)); }
		static Destination OnRelativeSizeAnchor(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new UserShapesRelativeSizeAnchorDestination(importer, CreateDrawingObject(importer)); }
	}
	public class UserShapesAbsoluteSizeAnchorDestination : CommonDrawingObjectsDestination {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("from", OnFrom);
			result.Add("ext", OnExt);
			// The shared drawing-object children are registered after from and ext, in the same
			// table.
			AddCommonHandlers(result);
			return result;
		}
		static UserShapesAbsoluteSizeAnchorDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (UserShapesAbsoluteSizeAnchorDestination)importer.PeekDestination();
		}
		public UserShapesAbsoluteSizeAnchorDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObject) : base(importer, drawingObject) {
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		protected override AnchorType AnchorType { get { return AnchorType.OneCell; } }
		static Destination OnFrom(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			DrawingObject drawingObject = GetThis(importer).DrawingObject;
			// The delegates capture drawingObject and look up ChartAnchor only when they run,
			// writing FromX and FromY as the child destination supplies each float.
			return new ChartAnchorSizeDestination(importer, delegate (float x) { drawingObject.ChartAnchor.FromX = x; }, delegate (float y) { drawingObject.ChartAnchor.FromY = y; });
		}
		/// <summary>
		/// Unlike from, ext is given the ChartAnchor object itself, read once when the element
		/// opens.
		/// </summary>
		static Destination OnExt(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ChartAnchorExtentDestination(importer, GetThis(importer).DrawingObject.ChartAnchor); }
	}
}
