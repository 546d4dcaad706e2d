/*
 * Imports ActiveX control properties from SpreadsheetML into the model. Each property element gets
 * a new ActiveXObjectProperty, whose name and value are read from ActiveX-namespace attributes on
 * open and which is appended to its owner's ObjectProperties on close. A nested font element fills
 * that property's Font: it reads the persistence style and, unless it is the property-bag style,
 * the binary content referenced by a relationship id. The font's own ocxPr children recurse back
 * into ActiveXObjectPropertyDestination with the font as owner, so properties can nest to any
 * depth. A nested picture element only resolves its relationship id to binary content.
 */
using System;
using System.Drawing;
using System.Xml;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ActiveXObjectPropertyDestination
	public class ActiveXObjectPropertyDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Built once and shared by every instance; the handlers are static and find their instance
		/// through GetThis.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly IActiveXObjectPropertyOwner owner;
		/// <summary>
		/// Created per element and filled in place by the font and picture child destinations
		/// before ProcessElementClose hands it to the owner.
		/// </summary>
		readonly ActiveXObjectProperty objectProperty;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("font", OnFont);
			result.Add("picture", OnPicture);
			return result;
		}
		internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public ActiveXObjectPropertyDestination(SpreadsheetMLBaseImporter importer, IActiveXObjectPropertyOwner owner)
			: base(importer) {
			Guard.ArgumentNotNull(owner, "owner");
			this.owner = owner;
			this.objectProperty = new ActiveXObjectProperty();
		}
		static ActiveXObjectPropertyDestination GetThis(SpreadsheetMLBaseImporter importer) {
			// The static handlers run while this destination is on top of the importer's stack, so
			// the top destination is the instance whose child element is being dispatched.
			return (ActiveXObjectPropertyDestination)importer.PeekDestination();
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			objectProperty.Name = Importer.ReadAttribute(reader, "name", Importer.ActiveXNamespace);
			objectProperty.Value = Importer.ReadAttribute(reader, "value", Importer.ActiveXNamespace);
		}
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			// Added only at close, after any font and picture children have been processed.
			owner.ObjectProperties.Add(objectProperty);
		}
		static Destination OnFont(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// The font destination writes straight into this property's Font object, not into a
			// copy held by the destination.
			return new ActiveXFontDestination(importer, ActiveXObjectPropertyDestination.GetThis(importer).objectProperty.Font);
		}
		static Destination OnPicture(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ActiveXPictureDestination(importer, ActiveXObjectPropertyDestination.GetThis(importer).objectProperty.Picture);
		}
	}
	#endregion
	#region ActiveXFontDestination
	public class ActiveXFontDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly ActiveXFontObject font;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("ocxPr", OnObjectProperty);
			return result;
		}
		public ActiveXFontDestination(SpreadsheetMLBaseImporter importer, ActiveXFontObject font) : base(importer) {
			this.font = font;
		}
		internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// PersistPropertyBag is passed as the fallback value, so a font element without a
			// usable persistence attribute takes the property-bag style.
			font.Persistence = Importer.GetWpEnumValue<ActiveXPersistenceStyle>(reader, "persistence", RelationBasedExporter.ActiveXPersistenceStyleTable.Value, ActiveXPersistenceStyle.PersistPropertyBag, Importer.ActiveXNamespace);
			// No relationship is looked up for the property-bag style; any other style may carry
			// an id in the relationships namespace pointing at binary content.
			if (font.Persistence != ActiveXPersistenceStyle.PersistPropertyBag) {
				string relationId = Importer.ReadAttribute(reader, "id", Importer.RelationsNamespace);
				// A missing or empty id leaves BinaryContent as it was.
				if (!String.IsNullOrEmpty(relationId))
					font.BinaryContent = Importer.LookupBinaryContentByRelationId(relationId);
			}
		}
		static ActiveXFontDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ActiveXFontDestination)importer.PeekDestination();
		}
		static Destination OnObjectProperty(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// Recursion: the font object is the owner, so properties found here go into the font's
			// ObjectProperties.
			return new ActiveXObjectPropertyDestination(importer, GetThis(importer).font);
		}
	}
	#endregion
	#region ActiveXPictureDestination
	public class ActiveXPictureDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ActiveXPictureObject picture;
		public ActiveXPictureDestination(SpreadsheetMLBaseImporter importer, ActiveXPictureObject picture) : base(importer) {
			Guard.ArgumentNotNull(picture, "picture");
			this.picture = picture;
		}
		internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			string relationId = Importer.ReadAttribute(reader, "id", Importer.RelationsNamespace);
			// A missing or empty id leaves BinaryContent as it was.
			if (!String.IsNullOrEmpty(relationId))
				picture.BinaryContent = Importer.LookupBinaryContentByRelationId(relationId);
		}
	}
	#endregion
}
