/*
 * Builds the text wrap of an anchored drawing object from its wrap element. Each wrap destination
 * reads the optional wrapText attribute on open and, on close, assigns a matching wrap object to
 * DrawingObjectRunImportInfo.TextWrap. Tight and through wraps also accept a wrapPolygon child.
 * WrapPolygonDestination collects points from one start element followed by lineTo elements. It
 * hands the finished WrapPolygon back to its parent, which reads it when the parent closes. Square
 * and top-and-bottom wraps register no child handlers.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingWrapDestinationBase
	/// <summary>
	/// Holds the run import info that receives the wrap, and the wrap side shared by all wrap
	/// kinds.
	/// </summary>
	public abstract class DrawingWrapDestinationBase : ElementDestination {
		readonly Model.DrawingObjectRunImportInfo drawingObjectRunInfo;
		Model.DrawingObjectTextWrapSide wrapSide;
		protected DrawingWrapDestinationBase(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectRunInfo)
			: base(importer) {
			Guard.ArgumentNotNull(drawingObjectRunInfo, "drawingObjectRunInfo");
			this.drawingObjectRunInfo = drawingObjectRunInfo;
		}
		protected Model.DrawingObjectRunImportInfo DrawingObjectRunInfo { get { return drawingObjectRunInfo; } }
		protected Model.DrawingObjectTextWrapSide WrapSide { get { return wrapSide; } }
		/// <summary>
		/// When wrapText is absent or empty, GetEnumValue is not called and wrapSide keeps the
		/// default value of the enum; otherwise the exporter's drawingObjectTextWrapSideTable maps
		/// the string.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			if (!string.IsNullOrEmpty(reader.GetAttribute("wrapText")))
				wrapSide = Importer.GetEnumValue<Model.DrawingObjectTextWrapSide>(reader, "wrapText", Export.OpenXml.WordProcessingMLBaseExporter.drawingObjectTextWrapSideTable, Model.DrawingObjectTextWrapSide.Both);
		}
	}
	#endregion
	#region DrawingWrapWithPolygonDestinationBase
	public abstract class DrawingWrapWithPolygonDestinationBase : DrawingWrapDestinationBase {
		#region StaticMembers
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			// The handler passes the current wrap destination to WrapPolygonDestination, which
			// writes WrapPolygon back to it at close.
			result.Add("wrapPolygon", (importer, reader) => (Destination)new WrapPolygonDestination(importer, GetThis(importer)));
			return result;
		}
		static DrawingWrapWithPolygonDestinationBase GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingWrapWithPolygonDestinationBase)((DestinationBasedImporter)importer).PeekDestination();
		}
		#endregion
		protected DrawingWrapWithPolygonDestinationBase(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectRunInfo)
			: base(importer, drawingObjectRunInfo) {
		}
		/// <summary>
		/// Set by WrapPolygonDestination when a wrapPolygon child closes, and read by the
		/// subclasses when this element closes.
		/// </summary>
		internal Model.WrapPolygon WrapPolygon { get; set; }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region WrapPolygonDestination
	/// <summary>
	/// Collects polygon points in document order; the start and lineTo handlers append to Points on
	/// this instance.
	/// </summary>
	public class WrapPolygonDestination : ElementDestination {
		#region StaticMembers
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("start", (importer, reader) => (Destination)new PolygonStartDestination(importer, GetThis(importer)));
			result.Add("lineTo", (importer, reader) => (Destination)new PolygonLineToDestination(importer, GetThis(importer)));
			return result;
		}
		static WrapPolygonDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (WrapPolygonDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		#endregion
		readonly DrawingWrapWithPolygonDestinationBase parentDestination;
		readonly List<System.Drawing.Point> points;
		bool edited;
		public WrapPolygonDestination(WordProcessingMLBaseImporter importer, DrawingWrapWithPolygonDestinationBase parentDestination) : base(importer) {
			this.parentDestination = parentDestination;
			this.points = new List<System.Drawing.Point>();
		}
		public List<System.Drawing.Point> Points { get { return points; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// edited defaults to false when the attribute is missing.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			edited = Importer.GetOnOffValue(Importer.ReadAttribute(reader, "edited"), false);
		}
		/// <summary>
		/// A polygon needs at least three points, otherwise the file is rejected. For example,
		/// start (0,0), lineTo (10,0), lineTo (10,10) gives three points and passes, while start
		/// plus one lineTo goes to ThrowInvalidFile.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			base.ProcessElementClose(reader);
			if (Points.Count < 3)
				Importer.ThrowInvalidFile();
			parentDestination.WrapPolygon = new Model.WrapPolygon(Points, edited);
		}
	}
	#endregion
	#region PolygonCoordinateDestinationBase
	/// <summary>
	/// Base for one polygon vertex: checks the subclass's ordering rule, then reads the x and y
	/// attributes and appends the point.
	/// </summary>
	public abstract class PolygonCoordinateDestinationBase : LeafElementDestination {
		readonly WrapPolygonDestination wrapPolygonDestination;
		protected abstract bool CheckValid();
		protected PolygonCoordinateDestinationBase(WordProcessingMLBaseImporter importer, WrapPolygonDestination wrapPolygonDestination) : base(importer) {
			this.wrapPolygonDestination = wrapPolygonDestination;
		}
		/// <summary>
		/// The order check runs before the attributes are read, so a misplaced vertex is rejected
		/// without parsing its coordinates.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			if (!CheckValid())
				Importer.ThrowInvalidFile();
			int x = Importer.GetWpSTIntegerValue(reader, "x");
			int y = Importer.GetWpSTIntegerValue(reader, "y");
			wrapPolygonDestination.Points.Add(new System.Drawing.Point(x, y));
		}
		protected WrapPolygonDestination WrapPolygonDestination { get { return wrapPolygonDestination; } }
	}
	#endregion
	#region PolygonStartDestination
	public class PolygonStartDestination : PolygonCoordinateDestinationBase {
		public PolygonStartDestination(WordProcessingMLBaseImporter importer, WrapPolygonDestination wrapPolygonDestination)
			: base(importer, wrapPolygonDestination) {
		}
		/// <summary>
		/// start is valid only as the first point; a second start after any point fails.
		/// </summary>
		protected override bool CheckValid() {
			return WrapPolygonDestination.Points.Count == 0;
		}
	}
	#endregion
	#region PolygonLineToDestination
	public class PolygonLineToDestination : PolygonCoordinateDestinationBase {
		public PolygonLineToDestination(WordProcessingMLBaseImporter importer, WrapPolygonDestination wrapPolygonDestination)
			: base(importer, wrapPolygonDestination) {
		}
		/// <summary>
		/// lineTo is valid only after at least one point, so a polygon cannot begin with lineTo.
		/// </summary>
		protected override bool CheckValid() {
			return WrapPolygonDestination.Points.Count > 0;
		}
	}
	#endregion
	#region DrawingWrapWithEffectExtentDestinationBase
	/// <summary>
	/// Registers no child handlers, so subclasses act only on the element's open and close.
	/// </summary>
	public abstract class DrawingWrapWithEffectExtentDestinationBase : DrawingWrapDestinationBase {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public DrawingWrapWithEffectExtentDestinationBase(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectRunInfo) : base(importer, drawingObjectRunInfo) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region DrawingAnchorWrapSquareDestination
	public class DrawingAnchorWrapSquareDestination : DrawingWrapWithEffectExtentDestinationBase {
		public DrawingAnchorWrapSquareDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectRunInfo) : base(importer, drawingObjectRunInfo) {
		}
		/// <summary>
		/// TextWrap is set on close, after the base has finished, using the side read on open.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			base.ProcessElementClose(reader);
			DrawingObjectRunInfo.TextWrap = new Model.WrapSquare(WrapSide);
		}
	}
	#endregion
	#region DrawingAnchorWrapThroughDestination
	public class DrawingAnchorWrapThroughDestination : DrawingWrapWithPolygonDestinationBase {
		public DrawingAnchorWrapThroughDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectRunInfo) : base(importer, drawingObjectRunInfo) {
		}
		/// <summary>
		/// WrapPolygon comes from the wrapPolygon child, which closes before this element; if no
		/// such child appeared, the value passed is whatever WrapPolygon holds, which starts out
		/// null.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			base.ProcessElementClose(reader);
			DrawingObjectRunInfo.TextWrap = new Model.WrapThrough(WrapSide, WrapPolygon);
		}
	}
	#endregion
	#region DrawingAnchorWrapTightDestination
	public class DrawingAnchorWrapTightDestination : DrawingWrapWithPolygonDestinationBase {
		public DrawingAnchorWrapTightDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectRunInfo) : base(importer, drawingObjectRunInfo) {
		}
		/// <summary>
		/// Works the same way as the through wrap, but builds WrapTight from the side and polygon.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			base.ProcessElementClose(reader);
			DrawingObjectRunInfo.TextWrap = new Model.WrapTight(WrapSide, WrapPolygon);
		}
	}
	#endregion
	#region DrawingAnchorWrapTopAndBottomDestination
	public class DrawingAnchorWrapTopAndBottomDestination : DrawingWrapWithEffectExtentDestinationBase {
		public DrawingAnchorWrapTopAndBottomDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectRunImportInfo drawingObjectRunInfo) : base(importer, drawingObjectRunInfo) {
		}
		/// <summary>
		/// The top-and-bottom wrap takes no side, so a wrapText value read on open is not used
		/// here.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			base.ProcessElementClose(reader);
			DrawingObjectRunInfo.TextWrap = new Model.WrapTopBottom();
		}
	}
	#endregion
}
