/*
 * Writes a drawing's lock flags as attributes of a "lock" element in the office namespace, one
 * attribute per flag that is true. Export runs a virtual ExportCore chain in which each override
 * calls its base first and then adds its own flags, so attributes come out in base-to-derived
 * order. Picture, shape and connection locks share the extra set added by DrawingLocksExporter.
 * Group locks extend only the common base and add ungrouping instead. A flag that is false
 * produces no attribute at all.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.OpenXml;

namespace CYMENEX.IxriVik.Export.WordML {
	#region DrawingLocksExporterBase<TLocks>
	public abstract class DrawingLocksExporterBase<TLocks> : TagExporterBase 
		where TLocks : ICommonDrawingLocks {
		protected DrawingLocksExporterBase(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
		protected override string RootTag { get { return "lock"; } }
		/// <summary>
		/// EnsureTagClosed sits in finally so it runs even when ExportCore throws part way through.
		/// </summary>
		public void Export(TLocks locks) {
			try {
				ExportCore(locks);
			}
			finally {
				EnsureTagClosed();
			}
		}
		/// <summary>
		/// Writes the four locks common to every drawing type: aspect ratio, grouping, position and
		/// selection, in that order. Every override calls this first.
		/// </summary>
		protected virtual void ExportCore(TLocks locks) {
			WriteAspectRatio(locks);
			WriteGrouping(locks);
			WritePosition(locks);
			WriteSelection(locks);
		}
		protected override void WriteRootTag() {
			Exporter.WriteOfficeStartElement(RootTag);
		}
		/// <summary>
		/// Each lock writer follows one pattern: it returns when the flag is false, otherwise it
		/// hands WriteAttributeCore a lambda that writes the attribute as true. For example,
		/// NoChangeAspect true yields an aspectratio attribute with value true.
		/// </summary>
		void WriteAspectRatio(TLocks locks) {
			if (!locks.NoChangeAspect)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("aspectratio", true));
		}
		void WriteGrouping(TLocks locks) {
			if (!locks.NoGroup)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("grouping", true));
		}
		void WritePosition(TLocks locks) {
			if (!locks.NoMove)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("position", true));
		}
		void WriteSelection(TLocks locks) {
			if (!locks.NoSelect)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("selection", true));
		}
	}
	#endregion
	#region DrawingLocksExporter<TLocks>
	/// <summary>
	/// Adds adjust-handle, rotation, shape-type and point-editing locks after the common four, for
	/// lock types that implement IDrawingLocks.
	/// </summary>
	public abstract class DrawingLocksExporter<TLocks> : DrawingLocksExporterBase<TLocks>
		where TLocks : IDrawingLocks {
		protected DrawingLocksExporter(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
		protected override void ExportCore(TLocks drawingLocks) {
			base.ExportCore(drawingLocks);
			WriteAdjustHandles(drawingLocks);
			WriteRotation(drawingLocks);
			WriteShapeType(drawingLocks);
			WriteVerticies(drawingLocks);
		}
		void WriteAdjustHandles(TLocks drawingLocks) {
			if (!drawingLocks.NoAdjustHandles)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("adjusthandles", true));
		}
		void WriteRotation(TLocks drawingLocks) {
			if (!drawingLocks.NoRotate)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("rotation", true));
		}
		void WriteShapeType(TLocks drawingLocks) {
			if (!drawingLocks.NoChangeShapeType)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("shapetype", true));
		}
		void WriteVerticies(TLocks drawingLocks) {
			if (!drawingLocks.NoEditPoints)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("verticies", true));
		}
	}
	#endregion
	#region PictureLocksExporter
	public class PictureLocksExporter : DrawingLocksExporter<PictureLocks> {
		public PictureLocksExporter(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
		protected override void ExportCore(PictureLocks drawingLocks) {
			base.ExportCore(drawingLocks);
			WriteCropping(drawingLocks);
		}
		void WriteCropping(PictureLocks drawingLocks) {
			if (!drawingLocks.NoCrop)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("cropping", true));
		}
	}
	#endregion
	#region ShapeLocksExporter
	public class ShapeLocksExporter : DrawingLocksExporter<ShapeLocks> {
		public ShapeLocksExporter(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
		protected override void ExportCore(ShapeLocks shapeLocks) {
			base.ExportCore(shapeLocks);
			WriteText(shapeLocks);
		}
		void WriteText(ShapeLocks shapeLocks) {
			if (!shapeLocks.NoTextEdit)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("text", true));
		}
	}
	#endregion
	#region ConnectionLocksExporter
	/// <summary>
	/// Connection locks use the IDrawingLocks set unchanged, so no ExportCore override is needed.
	/// </summary>
	public class ConnectionLocksExporter : DrawingLocksExporter<ConnectionShapeLocks> {
		public ConnectionLocksExporter(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
	}
	#endregion
	#region GroupLocksExporter
	/// <summary>
	/// Derives from the common base rather than DrawingLocksExporter, so group locks never write
	/// adjusthandles, rotation, shapetype or verticies. Ungrouping is written after the common
	/// four.
	/// </summary>
	public class GroupLocksExporter : DrawingLocksExporterBase<GroupShapeLocks> {
		public GroupLocksExporter(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
		protected override void ExportCore(GroupShapeLocks locks) {
			base.ExportCore(locks);
			WriteUngrouping(locks);
		}
		void WriteUngrouping(GroupShapeLocks locks) {
			if (!locks.NoUngroup)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("ungrouping", true));
		}
	}
	#endregion
}
