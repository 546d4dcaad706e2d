/*
 * Reads and writes a Word drawing record: a single location byte followed by an
 * OfficeArtDgContainer. Location 0 selects the container variant that supports a background shape,
 * and every other value selects the plain container. The same choice applies when building a new
 * record and when reading one from a stream. A newly built container adds its drawing record,
 * shape group and solver container to Items in that order. Reading checks the container header and
 * then dispatches child records by type code, skipping any it does not recognize.
 */
using System;
using System.IO;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import.Doc {
	#region OfficeArtWordDrawing
	public class OfficeArtWordDrawing {
	   #region Fields
		byte location;
		OfficeArtDrawingObjectsContainerBase drawingContainer;
	   #endregion
		/// <summary>
		/// Uses the private constructor, so fields stay unset until Read fills them.
		/// </summary>
		public static OfficeArtWordDrawing FromStream(BinaryReader reader) {
			OfficeArtWordDrawing instance = new OfficeArtWordDrawing();
			instance.Read(reader);
			return instance;
		}
		OfficeArtWordDrawing() {
		}
		public OfficeArtWordDrawing(byte location, int drawingId, int shapeId) {
			this.location = location;
			// The location field must be assigned first, because CreateDrawingObjectsContainer
			// branches on it.
			this.drawingContainer = CreateDrawingObjectsContainer(drawingId, shapeId);
		}
		#region Properties
		OfficeArtDrawingObjectsContainerBase CreateDrawingObjectsContainer(int drawingId, int shapeId) {
			if (location == 0)
				return new OfficeArtDrawingObjectsContainerSupprortsBackgroundShape(location, drawingId, shapeId);
			else
				return new OfficeArtDrawingObjectsContainer(location, drawingId, shapeId);
		}
		public byte Location { get { return location; } }
		public OfficeArtDrawingObjectsContainerBase DrawingObjectsContainer { get { return drawingContainer; } }
		#endregion
		protected internal void Read(BinaryReader reader) {
			// Here too the location byte must be read before the container, because it decides
			// which container type is parsed.
			this.location = reader.ReadByte();
			drawingContainer = ReadDrawingObjectsContainer(reader);
		}
		OfficeArtDrawingObjectsContainerBase ReadDrawingObjectsContainer(BinaryReader reader) {
			if (location == 0)
				return OfficeArtDrawingObjectsContainerSupprortsBackgroundShape.FromStream(reader);
			else
				return OfficeArtDrawingObjectsContainer.FromStream(reader);
		}
		public void Write(BinaryWriter writer) {
			// Writes in the same order that Read expects: the location byte, then the container.
			writer.Write(this.Location);
			this.DrawingObjectsContainer.Write(writer);
		}
	}
	#endregion
	#region OfficeArtDrawingObjectsContainerBase
	public abstract class OfficeArtDrawingObjectsContainerBase : CompositeOfficeDrawingPartBase {
		OfficeArtFileDrawingRecord drawingData;
		OfficeArtShapeGroupContainer shapeGroup;
		OfficeArtSolverContainer solverContainer;
		public abstract OfficeArtShapeContainer BackgroundShape { get; }
		public abstract void SetBackgroundShapeProperties();
		protected OfficeArtDrawingObjectsContainerBase() {
		}
		protected OfficeArtDrawingObjectsContainerBase(byte location, int drawingId, int shapeIdentifier)
			: base() {
			this.drawingData = new OfficeArtFileDrawingRecord(drawingId);
			// Items order is drawing record, shape group, solver container. A subclass overriding
			// CreateShapeItems can add items between the first and the last.
			Items.Add(drawingData);
			CreateShapeItems(location, shapeIdentifier);
			CreateSolverContainer();
		}
		protected virtual void CreateShapeItems(byte location, int shapeIdentifier) { 
			shapeGroup = new OfficeArtShapeGroupContainer(location);
			Items.Add(shapeGroup);
		}
		void CreateSolverContainer() {
			this.solverContainer = new OfficeArtSolverContainer();
			Items.Add(solverContainer);
		}
		/// <summary>
		/// These three header values are the ones CheckHeader requires on read: instance 0, version
		/// 0x0f and the DgContainer type code.
		/// </summary>
		public override int HeaderInstanceInfo { get { return 0; } }
		public override int HeaderTypeCode { get { return (int)OfficeArtRecordType.OfficeArtDgContainer; } }
		public override int HeaderVersion { get { return 0x0f; } }
		public OfficeArtFileDrawingRecord DrawingData { get { return drawingData; } }
		public OfficeArtShapeGroupContainer ShapeGroup { get { return shapeGroup; } }
		public OfficeArtSolverContainer SolverContainer { get { return solverContainer; } }
		void CheckHeader(OfficeArtRecordHeader header) {
			// Any other version, instance or type code throws, so a stream not positioned at this
			// container is rejected before its body is read.
			if (!(header.Version == 0x0f && header.InstanceInfo == 0) || !(header.TypeCode == (int)OfficeArtRecordType.OfficeArtDgContainer))
				OfficeArtExceptions.ThrowInvalidContent();
		}
		protected internal void Read(BinaryReader reader) {
			OfficeArtRecordHeader header = OfficeArtRecordHeader.FromStream(reader);
			CheckHeader(header);
			// The body ends at the position after the header plus its length. For example,
			// position 8 with length 100 loops until position 108.
			long endOfFrame = reader.BaseStream.Position + header.Length;
			while (reader.BaseStream.Position < endOfFrame)
				ParseHeader(reader);
		}
		void ParseHeader(BinaryReader reader) {
			OfficeArtRecordHeader header = OfficeArtRecordHeader.FromStream(reader);
			// An unrecognized record is skipped by its declared length, so the loop stays aligned
			// on the next record header.
			if (!TryRead(reader, header))
				reader.BaseStream.Seek(header.Length, SeekOrigin.Current);
		}
		/// <summary>
		/// Subclasses can override this to claim more type codes. A repeated record type replaces
		/// the field, but both records remain in Items. A type that never appears leaves its
		/// property null.
		/// </summary>
		protected virtual bool TryRead(BinaryReader reader, OfficeArtRecordHeader header) {
			if (header.TypeCode == (int)OfficeArtRecordType.OfficeArtFDG) {
				drawingData = OfficeArtFileDrawingRecord.FromStream(reader, header);
				Items.Add(drawingData);
				return true;
			} else if (header.TypeCode == (int)OfficeArtRecordType.OfficeArtSpgrContainer) {
				shapeGroup = OfficeArtShapeGroupContainer.FromStream(reader, header);
				Items.Add(shapeGroup);
				return true;
			} else if (header.TypeCode == (int)OfficeArtRecordType.OfficeArtSolverContainer) {
				solverContainer = OfficeArtSolverContainer.FromStream(reader, header);
				Items.Add(solverContainer);
				return true;
			}
			return false;
		}
	}
	#endregion
}
