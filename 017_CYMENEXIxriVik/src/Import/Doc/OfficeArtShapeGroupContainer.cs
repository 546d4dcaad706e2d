/*
 * Models the shape-level records of an OfficeArt drawing: group containers holding nested groups
 * and shapes, the fixed topmost shape that starts a built group, shape containers with their
 * record, properties and anchors, and small client anchor and client data records. Each part
 * reports its record header values, and composite parts collect their children in Items. Reading
 * is bounded by the byte length in a record header. A loop reads child headers and dispatches on
 * the type code until the stream reaches the end position. Inline shapes pair one shape container
 * with the picture blips stored after it.
 */
using CYMENEX.Office.Utils;
using System.IO;
using System.Collections.Generic;
using DXColor = CYMENEX.Utils.DXColor;
using OfficeBlipConstants = CYMENEX.Office.Utils.Constants;

namespace CYMENEX.IxriVik.Import.Doc {
	#region ShapeGroupContainerBase (abstract class)
	public abstract class ShapeGroupContainerBase : CompositeOfficeDrawingPartBase {
		protected ShapeGroupContainerBase() { }
		public int ZOrder { get; set; }
	}
	/// <summary>
	/// Sorts parts by ZOrder in ascending order. For example, shapes with ZOrder 2 and 0 sort as 0
	/// then 2, and any part that is not a group container counts as -1, so it comes before both.
	/// </summary>
	public class ShapeGroupContainerItemComparer : IComparer<OfficeDrawingPartBase> {
		public int Compare(OfficeDrawingPartBase x, OfficeDrawingPartBase y) {
			return GetZOrder(x).CompareTo(GetZOrder(y));
		}
		int GetZOrder(OfficeDrawingPartBase partBase) {
			ShapeGroupContainerBase container = partBase as ShapeGroupContainerBase;
			if(container == null)
				return -1;
			return ((ShapeGroupContainerBase)partBase).ZOrder;
		}
	}
	#endregion
	#region OfficeArtShapeGroupContainer
	public class OfficeArtShapeGroupContainer : ShapeGroupContainerBase {
		/// <summary>
		/// Holds the shape record of the first direct shape container read. Nested groups do not
		/// set it, and it stays null for groups built through the constructors.
		/// </summary>
		OfficeArtShapeRecord shapeRecord;
		public static OfficeArtShapeGroupContainer FromStream(System.IO.BinaryReader reader, OfficeArtRecordHeader header) {
			OfficeArtShapeGroupContainer result = new OfficeArtShapeGroupContainer();
			result.Read(reader, header);
			return result;
		}
		public OfficeArtShapeGroupContainer() { }
		/// <summary>
		/// Starts a built group with a topmost shape for the location, using a default coordinate
		/// system.
		/// </summary>
		public OfficeArtShapeGroupContainer(byte location) {
			Items.Add(new OfficeArtTopmostShapeContainer(location));
		}
		public OfficeArtShapeGroupContainer(int shapeIdentifier, OfficeArtShapeGroupCoordinateSystem coordinateSystem) {
			Items.Add(new OfficeArtTopmostShapeContainer(shapeIdentifier, coordinateSystem));
		}
		#region Properties
		public override int HeaderInstanceInfo { get { return 0x0000; } }
		public override int HeaderTypeCode { get { return 0xF003; } }
		public override int HeaderVersion { get { return 0x000F; } }
		public OfficeArtShapeRecord ShapeRecord { get { return shapeRecord; } }
		#endregion
		protected internal void Read(BinaryReader reader, OfficeArtRecordHeader header) {
			// The header has already been consumed, so the end position is the content start plus
			// the declared length.
			long endPosition = reader.BaseStream.Position + header.Length;
			while (reader.BaseStream.Position < endPosition) {
				Items.Add(CreateShapeContainer(reader));
			}
		}
		OfficeDrawingPartBase CreateShapeContainer(BinaryReader reader) {
			OfficeArtRecordHeader header = OfficeArtRecordHeader.FromStream(reader);
			switch (header.TypeCode) {
				case 0xF003: return OfficeArtShapeGroupContainer.FromStream(reader, header);
				case 0xF004:
					OfficeArtShapeContainer container = OfficeArtShapeContainer.FromStream(reader, header);
					if (this.shapeRecord == null)
						this.shapeRecord = container.ShapeRecord;
					return container;
				default:
					// Any record other than a nested group or a shape container is reported as
					// invalid content. The null return is reached only if that call returns.
					OfficeArtExceptions.ThrowInvalidContent();
					return null;
			}
		}
	}
	#endregion
	#region OfficeArtTopmostShape
	public class OfficeArtTopmostShapeContainer : OfficeDrawingPartBase {
		/// <summary>
		/// GetSize reports this fixed length instead of measuring, so it must equal what the
		/// coordinate system and shape record write together.
		/// </summary>
		const int recordLength = 40;
		const int mainTopmostShapeId = 0x0400;
		const int headerTopmostShapeId = 0x0800;
		const int topmostShapeFlags = 0x0005;
		readonly OfficeArtShapeGroupCoordinateSystem coordinateSystem;
		readonly OfficeArtShapeRecord shapeRecord;
		public OfficeArtTopmostShapeContainer(byte location) {
			// Location 0 selects identifier 0x0400 and any other location selects 0x0800. For
			// example, location 1 gives 0x0800.
			int shapeIdentifier = location == 0 ? mainTopmostShapeId : headerTopmostShapeId;
			shapeRecord = CreateShapeRecord(shapeIdentifier);
			this.coordinateSystem = new OfficeArtShapeGroupCoordinateSystem();
		}
		public OfficeArtTopmostShapeContainer(int shapeIdentifier, OfficeArtShapeGroupCoordinateSystem coordinateSystem) {
			CYMENEX.Utils.Guard.ArgumentNotNull(coordinateSystem, "coordinateSystem");
			shapeRecord = CreateShapeRecord(shapeIdentifier);
			this.coordinateSystem = coordinateSystem;
		}
		#region Properties
		public override int HeaderInstanceInfo { get { return 0x0000; } }
		public override int HeaderTypeCode { get { return 0xF004; } }
		public override int HeaderVersion { get { return 0x000F; } }
		public OfficeArtShapeGroupCoordinateSystem CoordinateSystem { get { return coordinateSystem; } }
		public OfficeArtShapeRecord ShapeRecord { get { return shapeRecord; } }
		#endregion
		OfficeArtShapeRecord CreateShapeRecord(int shapeIdentifier) {
			// Shape type 0, with the flags set outright to 0x0005, replacing whatever the record
			// started with.
			OfficeArtShapeRecord result = new OfficeArtShapeRecord(0);
			result.ShapeIdentifier = shapeIdentifier;
			result.Flags = topmostShapeFlags;
			return result;
		}
		protected override void WriteCore(BinaryWriter writer) {
			this.CoordinateSystem.Write(writer);
			this.ShapeRecord.Write(writer);
		}
		protected override int GetSize() {
			return recordLength;
		}
	}
	#endregion
	#region OfficeArtClientAnchor
	public class OfficeArtClientAnchor : OfficeDrawingPartBase {
		public static OfficeArtClientAnchor FromStream(BinaryReader reader, OfficeArtRecordHeader header) {
			OfficeArtClientAnchor result = new OfficeArtClientAnchor(header);
			result.Read(reader);
			return result;
		}
		const int recordLength = 4;
		public OfficeArtClientAnchor() { }
		public OfficeArtClientAnchor(OfficeArtRecordHeader header) { }
		public override int HeaderInstanceInfo { get { return 0x0000; } }
		public override int HeaderTypeCode { get { return 0xF010; } }
		public override int HeaderVersion { get { return 0x0000; } }
		public int ClientAnchor { get; set; }
		/// <summary>
		/// Reads exactly four bytes, the same as recordLength, whatever the header declares.
		/// </summary>
		protected internal void Read(BinaryReader reader) {
			ClientAnchor = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(ClientAnchor);
		}
		protected override int GetSize() {
			return recordLength;
		}
	}
	#endregion
	#region OfficeArtShapeContainer
	public class OfficeArtShapeContainer : ShapeGroupContainerBase {
		OfficeArtShapeGroupCoordinateSystem shapeGroupCoordinateSystem;
		OfficeArtShapeRecord shapeRecord;
		OfficeArtProperties artProperties;
		OfficeArtTertiaryProperties artTertiaryProperties;
		OfficeArtChildAnchor officeArtChildAnchor;
		OfficeArtClientAnchor officeArtClientAnchor;
		public static OfficeArtShapeContainer FromStream(BinaryReader reader, OfficeArtRecordHeader header) {
			// Starts with default shape type 0x4B and a client anchor. Each part found in the
			// stream then replaces the matching field.
			OfficeArtShapeContainer result = new OfficeArtShapeContainer(0x4B, false, false);
			result.Read(reader, header);
			return result;
		}
		/// <summary>
		/// Items are added in this order: the coordinate system (topmost only), the shape record,
		/// the primary and tertiary properties, then a child anchor for group members or a client
		/// anchor otherwise.
		/// </summary>
		public OfficeArtShapeContainer(int shapeTypeCode = 0x4B, bool isTopmost = false, bool isGroupMember = false) {
			if(isTopmost) {
				shapeGroupCoordinateSystem = new OfficeArtShapeGroupCoordinateSystem();
				Items.Add(shapeGroupCoordinateSystem);
			}
			shapeRecord = new OfficeArtShapeRecord(shapeTypeCode);
			// The property parts come from virtual factory methods, so subclasses can supply their
			// own types. Because this runs in the base constructor, overrides execute before the
			// subclass constructor body.
			InitProperties();
			Items.Add(shapeRecord);
			Items.Add(artProperties);
			Items.Add(artTertiaryProperties);
			if(isGroupMember) {
				officeArtChildAnchor = new OfficeArtChildAnchor();
				Items.Add(officeArtChildAnchor);
			}
			else {
				officeArtClientAnchor = new OfficeArtClientAnchor();
				Items.Add(officeArtClientAnchor);
			}
		}
		#region Properties
		public override int HeaderInstanceInfo { get { return 0x0000; } }
		public override int HeaderTypeCode { get { return 0xF004; } }
		public override int HeaderVersion { get { return 0x000F; } }
		public OfficeArtShapeRecord ShapeRecord { get { return shapeRecord; } }
		public OfficeArtProperties ArtProperties { get { return artProperties; } }
		public OfficeArtTertiaryProperties ArtTertiaryProperties { get { return artTertiaryProperties; } }
		public OfficeArtShapeGroupCoordinateSystem ShapeGroupCoordinateSystem { get { return shapeGroupCoordinateSystem; } }
		public OfficeArtChildAnchor OfficeArtChildAnchor { get { return officeArtChildAnchor; } }
		public OfficeArtClientAnchor OfficeArtClientAnchor { get { return officeArtClientAnchor; } }
		#endregion
		void InitProperties() {
			artProperties = CreateOfficeArtProperties();
			artTertiaryProperties = CreateOfficeArtTertiaryProperties();
		}
		protected virtual OfficeArtProperties CreateOfficeArtProperties() {
			return new OfficeArtProperties();
		}
		protected virtual OfficeArtTertiaryProperties CreateOfficeArtTertiaryProperties() {
			return new OfficeArtTertiaryProperties();
		}
		protected internal void Read(BinaryReader reader, OfficeArtRecordHeader header) {
			long endPosition = reader.BaseStream.Position + header.Length;
			// If the declared length runs past the end of the stream, nothing is read. The
			// position stays at the content start and the constructor defaults remain.
			if(endPosition > reader.BaseStream.Length)
				return;
			while(reader.BaseStream.Position < endPosition) {
				ParseHeader(reader);
			}
		}
		void ParseHeader(BinaryReader reader) {
			OfficeArtRecordHeader header = OfficeArtRecordHeader.FromStream(reader);
			switch(header.TypeCode) {
				case 0xF00A: shapeRecord = OfficeArtShapeRecord.FromStream(reader, header); break;
				case 0xF00B: artProperties = OfficeArtProperties.FromStream(reader, header); break;
				case 0xF122: artTertiaryProperties = OfficeArtTertiaryProperties.FromStream(reader, header); break;
				case 0xF009: shapeGroupCoordinateSystem = OfficeArtShapeGroupCoordinateSystem.FromStream(reader); break;
				case 0xF00F: officeArtChildAnchor = OfficeArtChildAnchor.FromStream(reader); break;
				case 0xF010: officeArtClientAnchor = OfficeArtClientAnchor.FromStream(reader, header ); break;
				default:
					// Unknown record types are skipped by their declared length, so the loop stays
					// aligned on the next header.
					reader.BaseStream.Seek(header.Length, SeekOrigin.Current);
					break;
			}
		}
		public void AddClientData() {
			// Appends a client data record after the anchor, and each call adds another one.
			Items.Add(new OfficeArtClientData());
		}
	}
	#endregion
	#region OfficeArtFakeShapeContainer
	public class OfficeArtFakeShapeContainer : OfficeArtShapeContainer {
		protected override OfficeArtProperties CreateOfficeArtProperties() {
			return new OfficeArtFakeProperties();
		}
		protected override OfficeArtTertiaryProperties CreateOfficeArtTertiaryProperties() {
			return new OfficeArtFakeTertiaryProperties();
		}
		public OfficeArtFakeShapeContainer() : base(0x4B, false, false) { }
	}
	#endregion
	public class OfficeArtInlineShapeContainer {
		public static OfficeArtInlineShapeContainer FromStream(BinaryReader reader, int size) {
			OfficeArtInlineShapeContainer result = new OfficeArtInlineShapeContainer();
			result.Read(reader, size);
			return result;
		}
		OfficeArtShapeContainer shapeContainer;
		List<BlipBase> blips;
		public OfficeArtInlineShapeContainer() {
			this.shapeContainer = CreateShapeContainer();
			this.blips = new List<BlipBase>();
		}
		public OfficeArtShapeContainer ShapeContainer { get { return shapeContainer; } }
		public List<BlipBase> Blips { get { return blips; } }
		protected virtual OfficeArtShapeContainer CreateShapeContainer() {
			// Default shape type 0x004B, not topmost and not a group member, so it gets a client
			// anchor.
			return new OfficeArtShapeContainer(0x004B);
		}
		protected internal void Read(BinaryReader reader, int size) {
			// The size also covers the shape container's header, so the end position is taken
			// before that header is read, and blips are read up to it.
			long endPosition = reader.BaseStream.Position + size;
			OfficeArtRecordHeader header = OfficeArtRecordHeader.FromStream(reader);
			this.shapeContainer = OfficeArtShapeContainer.FromStream(reader, header);
			this.blips = BlipFactory.ReadAllBlips(reader, endPosition);
		}
		public void Write(BinaryWriter writer) {
			// Writes the shape container first and then each blip in list order, the same order
			// Read consumes them.
			this.shapeContainer.Write(writer);
			for(int i = 0, count = blips.Count; i < count; i++)
				blips[i].Write(writer);
		}
	}
	public class OfficeArtFakeInlineShapeContainer : OfficeArtInlineShapeContainer  {
		protected override OfficeArtShapeContainer CreateShapeContainer() {
			return new OfficeArtFakeShapeContainer();
		}
	}
	#region OfficeClientAnchor
	public class OfficeClientAnchor : OfficeDrawingPartBase {
		const int recordLength = 4;
		/// <summary>
		/// The anchor body is a fixed zero written as a four-byte int, which matches what GetSize
		/// reports.
		/// </summary>
		const int data = 0;
		public override int HeaderInstanceInfo { get { return 0x0000; } }
		public override int HeaderTypeCode { get { return 0xF010; } }
		public override int HeaderVersion { get { return 0x0000; } }
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(data);
		}
		protected override int GetSize() {
			return recordLength;
		}
	}
	#endregion
	#region OfficeClientData
	public class OfficeArtClientData : OfficeDrawingPartBase {
		const int recordLength = 4;
		/// <summary>
		/// The body is the fixed value 1 written as a four-byte int, which matches recordLength.
		/// </summary>
		const int data = 0x0001;
		public override int HeaderInstanceInfo { get { return 0x0000; } }
		public override int HeaderTypeCode { get { return 0xF011; } }
		public override int HeaderVersion { get { return 0x0000; } }
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(data);
		}
		protected override int GetSize() {
			return recordLength;
		}
	}
	#endregion
}
