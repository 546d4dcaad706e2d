/*
 * Puts the two places a hyperlink can live behind one abstract type: a hyperlink field in the
 * text, or a click hyperlink on a drawing object. Create picks the kind from the run at the given
 * position and builds an empty hyperlink that callers then fill through ModifyHyperlink and
 * ModifyText. Each subclass keeps a reference to its target, either the field or the drawing
 * properties plus run index, and routes reads and edits to it. Equality and hashing are delegated
 * to the subclasses, so two wrappers for the same target compare equal.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Utils.Xml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Office.Utils;
using CYMENEX.Data.Utils;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Services.Implementation;
namespace CYMENEX.IxriVik.Commands {
	#region HyperlinkSource (abstract class)

	public abstract class HyperlinkSource {
		private readonly PieceTable pieceTable;
		public abstract int FieldIndex { get; }
		public abstract void ModifyHyperlink(HyperlinkInfo hyperlinkInfo);
		public abstract void ModifyText(string text);
		public abstract HyperlinkInfo HyperlinkInfo { get; }
		public abstract RunInfo GetRunInfo();
		public abstract bool CanModify();
		public abstract void Delete();
		protected abstract bool EqualsCore(object obj);
		protected abstract int GetHashCodeCore();

		/// <summary>
		/// A one-character range whose run is a drawing object container becomes a floating-object
		/// hyperlink; any other range, including a single ordinary character, becomes a field. The
		/// field path runs inside BeginUpdate/EndUpdate, so creating, styling and toggling codes
		/// form one update, and the finally block ends the update even if a step throws.
		/// </summary>
		public static HyperlinkSource Create(DocumentModelPosition position, int length, bool forceVisible){
			PieceTable pieceTable = position.PieceTable;
			DrawingObjectContainerRun container = pieceTable.Runs[position.RunIndex] as DrawingObjectContainerRun;
			if (length == 1 && container != null) {
				// Replaces any click hyperlink the drawing object already had with a new one that
				// carries no link data yet.
				container.DrawingObjectProperties.ClickHyperlink = new HyperlinkProperties(pieceTable);
				return new FloatingObjectHyperlinkSource(container);
			}
			pieceTable.DocumentModel.BeginUpdate();
			try {
				Field field = pieceTable.CreateHyperlinkField(position.LogPosition, length, new HyperlinkInfo(), forceVisible);
				pieceTable.ApplyHyperlinkStyle(field, true);
				pieceTable.ToggleFieldCodes(field);
				return new FieldHyperlinkSource(field);
			} finally {
				pieceTable.DocumentModel.EndUpdate();
			}
		}
		protected HyperlinkSource(PieceTable pieceTable) {
			this.pieceTable = pieceTable;
		}
		public PieceTable PieceTable { get { return pieceTable; } }

		public override bool Equals(object obj) {
			return EqualsCore(obj);
		}
		public override int GetHashCode() {
			return GetHashCodeCore();
		}
	}
	#endregion
	#region FieldHyperlinkSource
	public class FieldHyperlinkSource : HyperlinkSource {
		#region Fields
		readonly Field field;
		#endregion
		public FieldHyperlinkSource(Field field)
			: base(field.PieceTable) {
			this.field = field;
		}
		public Field Field { get { return field; } }
		public override int FieldIndex { get { return field.Index; } }
		/// <summary>
		/// The hyperlink data is not stored on the field itself but is looked up in the piece table
		/// by the field's index.
		/// </summary>
		public override HyperlinkInfo HyperlinkInfo { get { return field.PieceTable.HyperlinkInfos[field.Index]; } }
		public override bool CanModify() {
			// Returns false only when the field is hidden by its parent and actually has a parent.
			return !field.HideByParent || field.Parent == null;
		}
		public override void Delete() {
			field.PieceTable.DeleteHyperlink(field);
		}
		public override RunInfo GetRunInfo() {
			RunInfo result = new RunInfo(field.PieceTable);
			DocumentModelPosition.SetRunStart(result.Start, field.Result.Start);
			DocumentModelPosition.SetRunStart(result.End, field.Result.End);
			return result;
		}
		public override void ModifyHyperlink(HyperlinkInfo hyperlinkInfo) {
			field.PieceTable.ModifyHyperlinkCode(field, hyperlinkInfo);
		}
		public override void ModifyText(string text) {
			field.PieceTable.ModifyHyperlinkResult(field, text);
		}
		protected override bool EqualsCore(object obj) {
			FieldHyperlinkSource source = obj as FieldHyperlinkSource;
			if (source == null)
				return false;
			return field == source.field;
		}
		protected override int GetHashCodeCore() {
			return field.GetHashCode();
		}
	}
	#endregion
	#region FloatingObjectHyperlinkSource
	public class FloatingObjectHyperlinkSource : HyperlinkSource {
		#region Fields
		readonly RunIndex runIndex;
		readonly NonVisualDrawingObjectProperties properties;
		#endregion
		public FloatingObjectHyperlinkSource(DrawingObjectContainerRun drawingObjectRun)
			: this(drawingObjectRun.PieceTable, drawingObjectRun.GetRunIndex(), drawingObjectRun.DrawingObjectProperties) {
		}
		internal FloatingObjectHyperlinkSource(PieceTable pieceTable, RunIndex runIndex, NonVisualDrawingObjectProperties properties)
			: base(pieceTable) {
			this.runIndex = runIndex;
			this.properties = properties;
		}
		/// <summary>
		/// No field backs this hyperlink, so -1 marks the absence of a field index.
		/// </summary>
		public override int FieldIndex { get { return -1; } }
		public override HyperlinkInfo HyperlinkInfo { get { return properties.ClickHyperlink.Info; } }
		public override bool CanModify() {
			return true;
		}
		public override void Delete() {
			properties.ClickHyperlink = null;
		}
		/// <summary>
		/// The range covers exactly the one drawing-object run, from its start to its end.
		/// </summary>
		public override RunInfo GetRunInfo() {
			RunInfo result = new RunInfo(PieceTable);
			RunIndex runIndex = this.runIndex;
			DocumentModelPosition.SetRunStart(result.Start, runIndex);
			DocumentModelPosition.SetRunEnd(result.End, runIndex);
			return result;
		}
		public override void ModifyHyperlink(HyperlinkInfo hyperlinkInfo) {
			HyperlinkProperties hyperlinkProperties = new HyperlinkProperties(PieceTable, hyperlinkInfo);
			properties.ClickHyperlink = hyperlinkProperties;
		}
		public override void ModifyText(string text) {
		}
		protected override bool EqualsCore(object obj) {
			FloatingObjectHyperlinkSource source = obj as FloatingObjectHyperlinkSource;
			if (source == null)
				return false;
			// Two wrappers are equal only when they share the same properties object and the same
			// run index; GetHashCodeCore combines these same two values so that hashing stays
			// consistent with equality.
			return properties == source.properties && runIndex == source.runIndex;
		}
		protected override int GetHashCodeCore() {
			return HashCodeHelper.CalculateGeneric<NonVisualDrawingObjectProperties, RunIndex>(properties, runIndex);
		}
	}
	#endregion
}
