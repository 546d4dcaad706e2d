/*
 * Reads relative size elements and stores them as relative size objects on the container
 * properties. The abstract base holds the properties and a Value that starts at 100000, and it
 * routes ProcessElementClose to an abstract core. Each derived class reads relativeFrom when its
 * element opens, defaulting to Page. It also passes its single percent child element, pctWidth or
 * pctHeight, to a value destination that receives the parent instance itself. The size object is
 * built only at close, from RelativeFrom and Value, so the calls run in the order open, children,
 * close.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingAnchorRelativeSizeBaseDestination
	public abstract class DrawingAnchorRelativeSizeBaseDestination : ElementDestination {
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		/// <summary>
		/// Default used when no percent child supplies a number. An element without pctWidth or
		/// pctHeight still produces a size with Value 100000.
		/// </summary>
		int val = 100000;
		protected DrawingAnchorRelativeSizeBaseDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer) {
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		/// <summary>
		/// Public setter, so a child destination handed this instance can replace the default
		/// before the element closes.
		/// </summary>
		public int Value { get { return val; } set { val = value; } }
		protected DrawingObjectContainerProperties DrawingObjectContainerProperties { get { return drawingObjectContainerProperties; } }
		/// <summary>
		/// Defers to the core because the size object can only be built after both the relativeFrom
		/// attribute and the percent child have been read.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			ProcessElementCloseCore(reader);
		}
		protected internal abstract void ProcessElementCloseCore(XmlReader reader);
	}
	#endregion
	#region DrawingAnchorHorizontalRelativeSizeDestination
	public class DrawingAnchorHorizontalRelativeSizeDestination : DrawingAnchorRelativeSizeBaseDestination {
		#region Properties
		public DrawingObjectRelativeFromHorizontal RelativeFrom { get; private set; }
		#endregion
		public DrawingAnchorHorizontalRelativeSizeDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer, drawingObjectContainerProperties) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static DrawingAnchorHorizontalRelativeSizeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingAnchorHorizontalRelativeSizeDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// Kept on the instance rather than written to the properties here, because the size
			// object needs Value, which is only known after the children are read.
			RelativeFrom = Importer.GetEnumValue<DrawingObjectRelativeFromHorizontal>(reader, "relativeFrom", WordProcessingMLBaseExporter.drawingObjectRelativeFromHorizontalTable, DrawingObjectRelativeFromHorizontal.Page);
		}
		protected internal override void ProcessElementCloseCore(XmlReader reader) {
			// A new size object replaces any earlier RelativeHorizontalSize. For example,
			// relativeFrom absent and no pctWidth child gives (Page, 100000).
			DrawingObjectContainerProperties.RelativeHorizontalSize = new DrawingObjectRelativeHorizontalSize(RelativeFrom, Value);
		}
		/// <summary>
		/// The value destination receives this instance, not the properties, so anything it stores
		/// has to pass through Value to reach the properties at close.
		/// </summary>
		static Destination OnPictureWidth(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorRelativeSizeValueDestination(importer, GetThis(importer));
		}
		#region Properties
		#region Static Members
		/// <summary>
		/// The only child this element dispatches is pctWidth.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("pctWidth", new ElementHandler(OnPictureWidth));
			return result;
		}
		#endregion
		#endregion
	}
	#endregion
	#region DrawingAnchorVerticalRelativeSizeDestination
	public class DrawingAnchorVerticalRelativeSizeDestination : DrawingAnchorRelativeSizeBaseDestination {
		#region Properties
		
		/// <summary>
		/// Holds the parsed relativeFrom until close, defaulting to Page when the attribute is
		/// missing.
		/// </summary>
		public DrawingObjectRelativeFromVertical RelativeFrom { get; private set;}
		#endregion
		public DrawingAnchorVerticalRelativeSizeDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer, drawingObjectContainerProperties) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static DrawingAnchorVerticalRelativeSizeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingAnchorVerticalRelativeSizeDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			RelativeFrom = Importer.GetEnumValue<DrawingObjectRelativeFromVertical>(reader, "relativeFrom", WordProcessingMLBaseExporter.drawingObjectRelativeFromVerticalTable, DrawingObjectRelativeFromVertical.Page);
		}
		protected internal override void ProcessElementCloseCore(XmlReader reader) {
			// Combines RelativeFrom and Value into a new RelativeVerticalSize; Value is 100000 if
			// no pctHeight child supplied one.
			DrawingObjectContainerProperties.RelativeVerticalSize = new DrawingObjectRelativeVerticalSize(RelativeFrom, Value);
		}
		static Destination OnPictureHeight(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorRelativeSizeValueDestination(importer, GetThis(importer));
		}
		#region Properties
		#region Static Members
		/// <summary>
		/// The only child this element dispatches is pctHeight.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("pctHeight", new ElementHandler(OnPictureHeight));
			return result;
		}
		#endregion
		#endregion
	}
	#endregion
}
