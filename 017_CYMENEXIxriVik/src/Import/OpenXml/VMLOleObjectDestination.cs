/*
 * Reads OLE object and ActiveX control elements and passes the results to the VML container that
 * encloses them. VMLOleObjectDestination builds an OleObject from the OLEObject attributes and
 * fills in its link type and lock flag from child elements. VMLControlDestination builds an
 * ActiveX object from a control element. Both hand their object to the container when the element
 * closes. ActiveXElementDestination reads an ActiveX part's root attributes and chooses the
 * content kind from its persistence type; for property-bag content it collects ocxPr properties
 * into one dictionary.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region IVMLContainerHolder
	public interface IVMLContainerHolder {
		VMLContainerDestinationBase Container { get; }
	}
	#endregion
	#region LinkTypeDestination
	public class LinkTypeDestination : LeafElementDestination {
		public LinkTypeDestination(WordProcessingMLBaseImporter importer, OleObject oleObject)
			: base(importer) {
			Guard.ArgumentNotNull(oleObject, "oleObject");
			OleObject = oleObject;
		}
		OleObject OleObject { get; }
		/// <summary>
		/// "Bitmap" and "Picture" are matched case-insensitively; any other text, such as
		/// "Metafile", gives EnhancedMetaFile.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			OleObject.LinkType = GetOleLinkType(reader.Value);
			return base.ProcessText(reader);
		}
		OleLinkType GetOleLinkType(string value) {
			if (String.Equals(value, "Bitmap", StringComparison.OrdinalIgnoreCase))
				return OleLinkType.Bitmap;
			else if (String.Equals(value, "Picture", StringComparison.OrdinalIgnoreCase))
				return OleLinkType.Picture;
			else return OleLinkType.EnhancedMetaFile;
		}
	}
	#endregion
	#region LockedFieldDestination
	public class LockedFieldDestination : LeafElementDestination {
		public LockedFieldDestination(WordProcessingMLBaseImporter importer, OleObject oleObject)
			: base(importer) {
			Guard.ArgumentNotNull(oleObject, "oleObject");
			OleObject = oleObject;
		}
		OleObject OleObject { get; }
		/// <summary>
		/// An empty LockedField element still sets UpdateLocked to true. Text, if present, then
		/// overrides that value.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			OleObject.UpdateLocked = true;
		}
		public override bool ProcessText(XmlReader reader) {
			OleObject.UpdateLocked = GetLinkType(reader.Value);
			return base.ProcessText(reader);
		}
		/// <summary>
		/// Only "false", in any letter case, gives false. "FALSE" gives false, while "0" or "no"
		/// gives true.
		/// </summary>
		bool GetLinkType(string value) {
			if (String.Equals(value, "false", StringComparison.OrdinalIgnoreCase))
				return false;
			else return true;
		}
	}
	#endregion
	#region VMLOleObjectDestination
	public class VMLOleObjectDestination : ElementDestination {
		#region Fields
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly VMLContainerDestinationBase container;
		#endregion
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("LinkType", OnLinkType);
			result.Add("LockedField", OnLockedField);
			return result;
		}
		/// <summary>
		/// When the open element had no ProgID, OleObject is still null here, and it goes straight
		/// into the Guard.ArgumentNotNull check in the child destination's constructor.
		/// </summary>
		static Destination OnLinkType(WordProcessingMLBaseImporter importer, XmlReader reader) {
			OleObject oleObject = GetThis(importer).OleObject;
			return new LinkTypeDestination(importer, oleObject);
		}
		static Destination OnLockedField(WordProcessingMLBaseImporter importer, XmlReader reader) {
			OleObject oleObject = GetThis(importer).OleObject;
			return new LockedFieldDestination(importer, oleObject);
		}
		static VMLOleObjectDestination GetThis(WordProcessingMLBaseImporter importer) { return (VMLOleObjectDestination)importer.PeekDestination(); }
		public VMLOleObjectDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase container)
			: base(importer) {
			this.container = container;
		}
		#region ElementHandlerTable ElementHandlerTable { get; }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
		public OleObject OleObject { get; private set; }
		/// <summary>
		/// A missing or empty ProgID leaves OleObject null, so the close hands null to the
		/// container, which ignores it. The attributes are read without a namespace.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string guidString = reader.GetAttribute("ProgID");
			if (String.IsNullOrEmpty(guidString))
				return;
			this.OleObject = new OleObject();
			OleObject.ConnectionType = ReadConnectionType(reader);
			OleObject.Type = guidString;
			OleObject.ReferenceShapeName = reader.GetAttribute("ShapeID");
			OleObject.DrawAspect = ReadDrawAspect(reader);
			OleObject.Id = reader.GetAttribute("ObjectID");
			Importer.SetOleObjectContent(reader, OleObject);
			OleObject.UpdateMode = ReadUpdateMode(reader);
		}
		/// <summary>
		/// Only "Link", in any letter case, means a linked object; a missing or different value
		/// means an embedded one.
		/// </summary>
		OleConnectionType ReadConnectionType(XmlReader reader) {
			string connectionType = reader.GetAttribute("Type");
			if (String.Equals(connectionType, "Link", StringComparison.OrdinalIgnoreCase))
				return OleConnectionType.Link;
			else return OleConnectionType.Embed;
		}
		OleObjectDrawAspect ReadDrawAspect(XmlReader reader) {
			string drawAspect = reader.GetAttribute("DrawAspect");
			// Only "Icon", in any letter case, gives the icon aspect; anything else, including a
			// missing attribute, gives Content.
			if (String.Equals(drawAspect, "Icon", StringComparison.OrdinalIgnoreCase))
				return OleObjectDrawAspect.Icon;
			else return OleObjectDrawAspect.Content;
		}
		OleUpdateMode ReadUpdateMode(XmlReader reader) {
			string updateModeAttribute = reader.GetAttribute("UpdateMode");
			// Only "Always", in any letter case, gives Always; a missing or different value falls
			// back to OnCall.
			if (String.Equals(updateModeAttribute, "Always", StringComparison.OrdinalIgnoreCase))
				return OleUpdateMode.Always;
			else return OleUpdateMode.OnCall;
		}
		/// <summary>
		/// Hands the object, possibly null, to the container, which keeps it for the match against
		/// the root shape.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			container.FinishOleObject(OleObject);
		}
	}
	#endregion
	#region VMLControlDestination
	public class VMLControlDestination : LeafElementDestination {
		readonly VMLContainerDestinationBase container;
		public VMLControlDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase container)
			: base(importer) {
			this.container = container;
		}
		ActiveX ActiveX { get; set; }
		/// <summary>
		/// The shapeid and name attributes are read in the WordprocessingML namespace. The
		/// ReferenceShapeName read here is stored on the control, but ShouldProcessAsActiveX does
		/// not compare it with the root shape.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			ActiveX = new ActiveX();
			ActiveX.ReferenceShapeName = reader.GetAttribute("shapeid", Importer.WordProcessingNamespaceConst);
			ActiveX.Name = reader.GetAttribute("name", Importer.WordProcessingNamespaceConst);
			Importer.SetActiveXContent(reader, ActiveX, String.Empty);
		}
		/// <summary>
		/// The container keeps the most recent non-null control.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			container.FinishActiveXObject(ActiveX);
		}
	}
	#endregion
	#region ActiveXElementDestination
	public class ActiveXElementDestination : ElementDestination {
		#region Fields
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#endregion
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ocxPr", OnOcxProperty);
			return result;
		}
		/// <summary>
		/// Every ocxPr child receives the same dictionary, so properties from all of them collect
		/// in one place.
		/// </summary>
		static Destination OnOcxProperty(WordProcessingMLBaseImporter importer, XmlReader reader) {
			var properties = GetThis(importer).Properties;
			return new ActiveXPropertyDestination(importer, properties);
		}
		static ActiveXElementDestination GetThis(WordProcessingMLBaseImporter importer) { return (ActiveXElementDestination)importer.PeekDestination(); }
		#region ElementHandlerTable ElementHandlerTable { get; }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
		#region Properties
		/// <summary>
		/// Created per instance. It is handed to the property-bag content when the element opens,
		/// before any ocxPr child has been read.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, string> Properties { get; } = new System.Collections.Generic.Dictionary<string, string>();
		#endregion
		public ActiveXElementDestination(WordProcessingMLBaseImporter importer, ActiveX activeXObject)
			: base(importer) {
			ActiveX = activeXObject;
		}
		ActiveX ActiveX { get; }
		OpenXmlImporter Importer { get => (OpenXmlImporter)base.Importer; }
		/// <summary>
		/// License and class id are set only when their attributes are non-empty. A classid that is
		/// not a valid GUID string makes the Guid constructor throw FormatException.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			string license = Importer.ReadAttribute(reader, "license", "http://schemas.microsoft.com/office/2006/activeX");
			if (!String.IsNullOrEmpty(license))
				ActiveX.License = license;
			string classId = Importer.ReadAttribute(reader, "classid", "http://schemas.microsoft.com/office/2006/activeX");
			if (!String.IsNullOrEmpty(classId))
				ActiveX.ClassId = new Guid(classId);
			PersistenceType persistenceType = GetPersistenceType(Importer.ReadAttribute(reader, "persistence", "http://schemas.microsoft.com/office/2006/activeX"));
			// For persistStream, the content is left untouched. An unrecognised value is mapped to
			// PersistStorage by GetPersistenceType, so the code then tries to load a storage
			// stream.
			switch (persistenceType) {
				case PersistenceType.PersistPropertyBag:
					ActiveX.Content = CreatePropertyBagActiveXContent();
					break;
				case PersistenceType.PersistStorage:
					ActiveX.Content = CreateStorageActiveXContent(reader);
					break;
				case PersistenceType.PersistStreamInit:
					ActiveX.Content = CreateStreamInitActiveXContent(reader);
					break;
				case PersistenceType.PersistStream:
					System.Diagnostics.Debug.Assert(false);
					break;
				default:
					System.Diagnostics.Debug.Assert(false);
					break;
			}
		}
		/// <summary>
		/// The relationship id from the r:id attribute is resolved to a package part inside the
		/// importer's ActiveX folder.
		/// </summary>
		System.IO.Stream GetEmbeddedContentStream(XmlReader reader) {
			var id = Importer.ReadAttribute(reader, "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			return Importer.CreatePackageFileStreamByRelationId(id, Importer.ActiveXFolder);
		}
		PropertyBagActiveXContent CreatePropertyBagActiveXContent() {
			return new PropertyBagActiveXContent(Properties);
		}
		StorageActiveXContent CreateStorageActiveXContent(XmlReader reader) {
			System.IO.Stream storedContent = GetEmbeddedContentStream(reader);
			// With no stream, the content becomes null, and ShouldProcessAsActiveX then declines
			// to insert the control.
			if (storedContent == null) {
				System.Diagnostics.Debug.Assert(false);
				return null;
			}
			return new StorageActiveXContent(storedContent, true);
		}
		StreamInitActiveXContent CreateStreamInitActiveXContent(XmlReader reader) {
			System.IO.Stream streamInitContent = GetEmbeddedContentStream(reader);
			// As with storage content, a missing stream leaves the content null.
			if (streamInitContent == null) {
				System.Diagnostics.Debug.Assert(false);
				return null;
			}
			return new StreamInitActiveXContent(streamInitContent, true);
		}
		/// <summary>
		/// The comparison is exact and case-sensitive. "PersistStream" with a capital P falls to
		/// the default branch and is treated as storage.
		/// </summary>
		PersistenceType GetPersistenceType(string value) {
			switch (value) {
				case "persistPropertyBag":
					return PersistenceType.PersistPropertyBag;
				case "persistStorage":
					return PersistenceType.PersistStorage;
				case "persistStreamInit":
					return PersistenceType.PersistStreamInit;
				case "persistStream":
					return PersistenceType.PersistStream;
				default:
					System.Diagnostics.Debug.Assert(false);
					return PersistenceType.PersistStorage;
			}
		}
	}
	#endregion
}
