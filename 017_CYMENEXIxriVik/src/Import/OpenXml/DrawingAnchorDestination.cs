/*
 * Reads an anchored drawing element's attributes and children into the container properties of the
 * drawing being imported. One static handler table, shared by every instance, maps child element
 * names to static handlers. It starts from the common location table and adds entries for simple
 * position, the two position axes, five wrap kinds and the two relative sizes. Each handler finds
 * the active instance by peeking the importer's destination stack, then builds a child destination
 * that writes into the same container properties. ProcessElementOpen must run before any child is
 * dispatched, because the simplePos flag it reads decides whether positionH and positionV are
 * parsed or skipped.
 */
using System;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingAnchorDestination
	public class DrawingAnchorDestination : DrawingLocationDestination {
		#region Static Members
		/// <summary>
		/// Built once when the type initializes and returned by ElementHandlerTable for every
		/// instance, so the handlers hold no per-instance state and must go through GetThis.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#endregion
		#region Fields
		/// <summary>
		/// Set from the simplePos attribute when the element opens. The handlers for simplePos,
		/// positionH and positionV read it later, so it picks which of the two positioning forms
		/// takes effect.
		/// </summary>
		bool useSimplePosition;
		#endregion
		static ElementHandlerTable CreateElementHandlerTable() {
			// Starting from the common table lets this element also accept the child elements its
			// base location destination handles, with the anchor-only entries added on top.
			ElementHandlerTable result = DrawingLocationDestination.CreateCommonHandlerTable();
			result.Add("simplePos", new ElementHandler(OnSimplePosition));
			result.Add("positionH", new ElementHandler(OnHorizontalPosition));
			result.Add("positionV", new ElementHandler(OnVerticalPosition));
			result.Add("wrapNone", new ElementHandler(OnWrapNone));
			result.Add("wrapSquare", new ElementHandler(OnWrapSquare));
			result.Add("wrapThrough", new ElementHandler(OnWrapThrough));
			result.Add("wrapTight", new ElementHandler(OnWrapTight));
			result.Add("wrapTopAndBottom", new ElementHandler(OnWrapTopAndBottom));
			result.Add("sizeRelH", new ElementHandler(OnAnchorHorizontalRelativeSize));
			result.Add("sizeRelV", new ElementHandler(OnAnchorVerticalRelativeSize));
			return result;
		}
		public DrawingAnchorDestination(WordProcessingMLBaseImporter importer, DrawingObjectRunImportInfo drawingObjectImportInfo)
			: base(importer, drawingObjectImportInfo) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public bool UseSimplePosition { get { return useSimplePosition; } }
		#region Choice
		/// <summary>
		/// Accepts the 2010 drawing namespace named here, compared case-insensitively, so elements
		/// carrying that namespace requirement are read. Any other namespace is left to the base
		/// class.
		/// </summary>
		public override bool IsChoiceNamespaceSupported(string requeriesNamespaceUri) {
			if (String.Compare(requeriesNamespaceUri, "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing", StringComparison.OrdinalIgnoreCase) == 0)
				return true;
			return base.IsChoiceNamespaceSupported(requeriesNamespaceUri);
		}
		#endregion
		#region Processors
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			DrawingObjectContainerProperties properties = DrawingObjectImportInfo.ContainerProperties;
			// Int32.MinValue serves as the "not given" result, so ZOrder changes only when
			// relativeHeight yields a real number. For example, relativeHeight="5" sets ZOrder to
			// 5.
			int zOrder = Importer.GetIntegerValue(reader, "relativeHeight", Int32.MinValue);
			if (zOrder != Int32.MinValue)
				properties.ZOrder = zOrder;
			// The value is read here, before any child element, because OnSimplePosition,
			// OnHorizontalPosition and OnVerticalPosition consult it while the children are
			// dispatched.
			useSimplePosition = Importer.GetOnOffValue(reader, "simplePos", false);
			// These flags are only ever raised to true. A false or missing attribute leaves
			// whatever the properties already held.
			if (Importer.GetOnOffValue(reader, "allowOverlap", false))
				properties.AllowOverlap = true;
			if (Importer.GetOnOffValue(reader, "behindDoc", false))
				properties.DisplayBehindDocumentText = true;
			if (Importer.GetOnOffValue(reader, "hidden", false))
				properties.Hidden = true;
			if (Importer.GetOnOffValue(reader, "layoutInCell", false))
				properties.LayoutInTableCell = true;
			if (Importer.GetOnOffValue(reader, "locked", false))
				properties.Locked = true;
		}
		/// <summary>
		/// Assumes the top of the destination stack is this anchor while its children are
		/// dispatched. Any other object there makes the cast throw InvalidCastException.
		/// </summary>
		static DrawingAnchorDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingAnchorDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		/// <summary>
		/// The flag is passed along so the simplePos child applies its coordinates only when the
		/// anchor's simplePos attribute turned simple positioning on.
		/// </summary>
		static Destination OnSimplePosition(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			DrawingAnchorDestination container = GetThis(importer);
			return new DrawingAnchorSimplePositionDestination(importer, container.DrawingObjectImportInfo.ContainerProperties, container.UseSimplePosition);
		}
		static Destination OnAnchorHorizontalRelativeSize(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorHorizontalRelativeSizeDestination(importer, GetThis(importer).DrawingObjectImportInfo.ContainerProperties);
		}
		static Destination OnAnchorVerticalRelativeSize(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorVerticalRelativeSizeDestination(importer, GetThis(importer).DrawingObjectImportInfo.ContainerProperties);
		}
		/// <summary>
		/// With simple positioning on, positionH goes to an EmptyDestination, so its offset,
		/// alignment and relativeFrom never reach the properties and cannot override the simplePos
		/// coordinates.
		/// </summary>
		static Destination OnHorizontalPosition(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			if (GetThis(importer).UseSimplePosition)
				return new EmptyDestination(importer);
			return new DrawingAnchorHorizontalPositionDestination(importer, GetThis(importer).DrawingObjectImportInfo.ContainerProperties);
		}
		/// <summary>
		/// Mirrors OnHorizontalPosition for the vertical axis, using the same flag.
		/// </summary>
		static Destination OnVerticalPosition(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			if (GetThis(importer).UseSimplePosition)
				return new EmptyDestination(importer);
			return new DrawingAnchorVerticalPositionDestination(importer, GetThis(importer).DrawingObjectImportInfo.ContainerProperties);
		}
		/// <summary>
		/// The wrap handlers receive the whole import info, not only its container properties, so
		/// their destinations can reach more than the container settings.
		/// </summary>
		static Destination OnWrapNone(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorWrapNoneDestination(importer, GetThis(importer).DrawingObjectImportInfo);
		}
		static Destination OnWrapSquare(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorWrapSquareDestination(importer, GetThis(importer).DrawingObjectImportInfo);
		}
		static Destination OnWrapThrough(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorWrapThroughDestination(importer, GetThis(importer).DrawingObjectImportInfo);
		}
		static Destination OnWrapTight(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorWrapTightDestination(importer, GetThis(importer).DrawingObjectImportInfo);
		}
		static Destination OnWrapTopAndBottom(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorWrapTopAndBottomDestination(importer, GetThis(importer).DrawingObjectImportInfo);
		}
		#endregion
	}
	#endregion
}
