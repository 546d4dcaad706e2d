/*
 * Handles the drawing part of a worksheet during spreadsheet import. It creates a drawing object
 * for each anchor element and routes the anchor's children to destinations for shapes, pictures,
 * group shapes and graphic frames. A shared abstract base catches AlternateContent elements by
 * local name. That base also checks markup-compatibility namespaces against the set each subclass
 * supports, and holds flags for AlternateContent processing. DrawingDestination creates a
 * DrawingObject for the current sheet for each anchor. Anchor destinations derived from
 * CommonDrawingObjectsDestination prepare that object when they open and pass it to every child
 * destination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.DesignUtils;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Import.OpenXml.Internal;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region AlternateContentSupportedElementDestination
	public abstract class AlternateContentSupportedElementDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		bool alternateContentProcessing;
		bool fallbackProcessing;
		protected abstract HashSet<string> SupportedNamespaces { get; }
		protected AlternateContentSupportedElementDestination(SpreadsheetMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// AlternateContent is matched by local name alone, before the handler table is looked up,
		/// so it gets handled in any namespace and under every subclass.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			string localName = reader.LocalName;
			if (localName == "AlternateContent")
				return new AlternateContentDestination(Importer, this);
			return base.ProcessCurrentElement(reader);
		}
		/// <summary>
		/// Uses &amp;= rather than &amp;&amp; so every namespace is checked, but the result is true
		/// only if all are supported. An empty sequence gives true. For example, with one supported
		/// and one unknown namespace the result is false.
		/// </summary>
		protected internal bool CheckSupportedNamespaces(IEnumerable<string> namespaces) {
			bool result = true;
			foreach (string ns in namespaces)
				result &= CheckSupportedNamespaceCore(ns);
			return result;
		}
		protected virtual bool CheckSupportedNamespaceCore(string ns) {
			return SupportedNamespaces.Contains(ns);
		}
		/// <summary>
		/// A hook with no body, for subclasses to override.
		/// </summary>
		protected internal virtual void AlternateContentClose() {
		}
		/// <summary>
		/// A flag that can be set through protected internal access; nothing in this class reads
		/// it.
		/// </summary>
		protected internal bool IsAlternateContentProcessing {
			get { return alternateContentProcessing; }
			set { alternateContentProcessing = value; }
		}
		protected internal bool IsFallbackProcessing {
			get { return fallbackProcessing; }
			set { fallbackProcessing = value; }
		}
		/// <summary>
		/// Defaults to false; subclasses can override it to return true.
		/// </summary>
		protected internal virtual bool ForceFallbackReading { get { return false; } }
	}
	#endregion
	#region DrawingDestination
	public class DrawingDestination : AlternateContentSupportedElementDestination {
		#region Static members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Only one drawing extension namespace is accepted at this level, which is fewer than the
		/// anchor destinations accept.
		/// </summary>
		static readonly HashSet<string> supportedNamespaces = CreateSupportedNamespacesList();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			table.Add("twoCellAnchor", OnTwoCellAnchor);
			table.Add("absoluteAnchor", OnAbsoluteAnchor);
			table.Add("oneCellAnchor", OnOneCellAnchor);
			return table;
		}
		static HashSet<string> CreateSupportedNamespacesList() {
			HashSet<string> supportedNamespaces = new HashSet<string>();
			supportedNamespaces.Add("http://schemas.microsoft.com/office/drawing/2010/main");
			return supportedNamespaces;
		}
		#endregion
		/// <summary>
		/// Holds the object made for the most recent anchor; each new anchor replaces it.
		/// </summary>
		DrawingObject drawingObjectInfo;
		public DrawingDestination(SpreadsheetMLBaseImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		protected internal DrawingObject DrawingObjectInfo { get { return drawingObjectInfo; } }
		static DrawingDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DrawingDestination) importer.PeekDestination();
		}
		/// <summary>
		/// The new object is tied to importer.CurrentSheet and recorded on the current
		/// DrawingDestination before the anchor destination receives it.
		/// </summary>
		static DrawingObject CreateDrawingObject(SpreadsheetMLBaseImporter importer) {
			DrawingObject drawingObject = new DrawingObject(importer.CurrentSheet);
			GetThis(importer).drawingObjectInfo = drawingObject;
			return drawingObject;
		}
		static Destination OnTwoCellAnchor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new TwoCellAnchorDestination(importer, CreateDrawingObject(importer));
		}
		static Destination OnOneCellAnchor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new OneCellAnchorDestination(importer, CreateDrawingObject(importer));
		}
		static Destination OnAbsoluteAnchor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new AbsoluteCellAnchorDestination(importer, CreateDrawingObject(importer));
		}
		#region DrawingMLExtension
		protected override HashSet<string> SupportedNamespaces { get { return supportedNamespaces; } }
		#endregion
	}
	#endregion
	#region CommonDrawingObjectsDestination
	public abstract class CommonDrawingObjectsDestination : AlternateContentSupportedElementDestination {
		#region Static members
		static readonly HashSet<string> supportedNamespaces = CreateSupportedNamespacesList();
		/// <summary>
		/// Derived anchor destinations call this to add the shared child handlers to their own
		/// tables.
		/// </summary>
		protected static void AddCommonHandlers(ElementHandlerTable<SpreadsheetMLBaseImporter> result) {
			result.Add("cxnSp", OnConnectionShape);
			result.Add("graphicFrame", OnGraphicFrame);
			result.Add("grpSp", OnGroupShape);
			result.Add("pic", OnPicture);
			result.Add("sp", OnShape);
			result.Add("AlternateContent", OnAlternateContent);
		}
		static HashSet<string> CreateSupportedNamespacesList() {
			HashSet<string> supportedNamespaces = new HashSet<string>();
			supportedNamespaces.Add("http://schemas.microsoft.com/office/drawing/2010/main");
			supportedNamespaces.Add("http://schemas.microsoft.com/office/drawing/2012/slicer");
			supportedNamespaces.Add("http://schemas.microsoft.com/office/drawing/2012/timeslicer");
			return supportedNamespaces;
		}
		#endregion
		DrawingObject drawingObjectInfo;
		protected abstract AnchorType AnchorType { get; }
		#region DrawingMLExtension
		protected override HashSet<string> SupportedNamespaces { get { return supportedNamespaces; } }
		#endregion
		protected int CallsCount { get; set; }
		protected CommonDrawingObjectsDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObjectInfo)
			: base(importer) {
			this.drawingObjectInfo = drawingObjectInfo;
		}
		/// <summary>
		/// Virtual so subclasses can change which drawing object the child handlers are given.
		/// </summary>
		protected virtual DrawingObject DrawingObject { get { return drawingObjectInfo; } }
		static CommonDrawingObjectsDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (CommonDrawingObjectsDestination)importer.PeekDestination();
		}
		/// <summary>
		/// If the document's capabilities forbid shapes, the element goes to an EmptyDestination
		/// instead.
		/// </summary>
		static Destination OnConnectionShape(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			if (importer.DocumentModel.DocumentCapabilities.ShapesAllowed)
				return new ConnectionShapeDestination(importer, GetThis(importer).DrawingObject);
			else
				return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
		}
		/// <summary>
		/// Graphic frames and group shapes are not checked against document capabilities.
		/// </summary>
		static Destination OnGraphicFrame(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new GraphicFrameDestination(importer, GetThis(importer).DrawingObject);
		}
		static Destination OnGroupShape(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new GroupShapeDestination(importer, GetThis(importer).DrawingObject);
		}
		/// <summary>
		/// Pictures are routed only when PicturesAllowed is set; otherwise the element goes to an
		/// EmptyDestination.
		/// </summary>
		static Destination OnPicture(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			if (importer.DocumentModel.DocumentCapabilities.PicturesAllowed)
				return new PictureDestination(importer, GetThis(importer).DrawingObject);
			else
				return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
		}
		/// <summary>
		/// The capability check runs first. Form-control shapes are chosen only when the importer
		/// is a RelationBasedImporter that reports the a14 choice namespace; otherwise a plain
		/// ShapeDestination is used.
		/// </summary>
		static Destination OnShape(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			if (!importer.DocumentModel.DocumentCapabilities.ShapesAllowed)
				return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
			RelationBasedImporter rbImporter = importer as RelationBasedImporter;
			if (rbImporter != null && rbImporter.HasChoiceNamespace("a14"))
				return new FormControlAlternateShapeDestination(importer, GetThis(importer).DrawingObject);
			else
				return new ShapeDestination(importer, GetThis(importer).DrawingObject);
		}
		static Destination OnAlternateContent(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new AlternateContentDestination(importer, GetThis(importer));
		}
		/// <summary>
		/// Any namespace ending in "chartex" is also accepted, added to the fixed set.
		/// </summary>
		protected override bool CheckSupportedNamespaceCore(string ns) {
			return base.CheckSupportedNamespaceCore(ns) || ns.EndsWith("chartex");
		}
		/// <summary>
		/// The drawing objects container is updated, if needed, before the object is touched.
		/// BeginUpdate is then called, and then the subclass's AnchorType is stored on the object.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.ChangeDrawingObjectsContainerIfNeeded();
			this.drawingObjectInfo.BeginUpdate();
			this.drawingObjectInfo.AnchorType = this.AnchorType;
		}
	}
	#endregion
}
