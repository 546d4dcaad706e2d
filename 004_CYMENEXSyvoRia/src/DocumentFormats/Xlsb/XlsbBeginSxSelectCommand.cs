/*
 * Reads, applies and writes one binary pivot-table selection record, which holds a pane, four flag
 * bits, an axis, a dimension, a line range, active and previous cell positions, a click count and
 * an optional relationship id. ReadCore fills the public properties in stream order, and WriteCore
 * writes them back in the same order, so the two must stay in step with GetSize. Initialize points
 * the content builder's current pivot area at the worksheet selection's area. Execute copies every
 * value into that PivotSelection, records a relation target when an id is present, and then clears
 * the current pivot area again.
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginSxSelectCommand : XlsbBeginCommand {
		XLNullableWideString relationId = new XLNullableWideString();
		/// <summary>
		/// The nested-record factory knows only two ids: 0xF7 creates a begin-pivot-rule command
		/// and 0x134 creates an end command.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory commandFactory = new XlsbCommandFactory();
			commandFactory.AddCommandInfo(new XlsCommandInfo(0xF7, typeof(XlsbBeginPivotRuleCommand)));
			commandFactory.AddCommandInfo(new XlsCommandInfo(0x134, typeof(XlsbEndCommand)));
			return commandFactory;
		}
		public ViewPaneType Pane { get; set; }
		public bool IsLabel { get; set; }
		public bool IsDataSelection { get; set; }
		public bool IsShowHeader { get; set; }
		public bool IsExtendable { get; set; }
		public PivotTableAxis Axis { get; set; }
		public int Dimension { get; set; }
		public int LineStart { get; set; }
		public int LineMinimum { get; set; }
		public int LineMaximum { get; set; }
		public int ActiveRow { get; set; }
		public int ActiveColumn { get; set; }
		public int PreviousRow { get; set; }
		public int PreviousColumn { get; set; }
		public int ClickCount { get; set; }
		public string RelationId { get { return relationId.Value; } set { relationId.Value = value; } }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The pane is stored as four bytes, but only the low byte is passed to the code
			// conversion; WriteCore writes the converted code back as a full UInt32.
			Pane = ViewPaneTypeHelper.CodeToPaneType((byte)reader.ReadUInt32());
			// Only the low four bits are read, so for example 0x05 sets IsLabel and IsShowHeader
			// and leaves the other two flags false.
			byte flags = reader.ReadByte();
			IsLabel = (flags & 0x01) != 0;
			IsDataSelection = (flags & 0x02) != 0;
			IsShowHeader = (flags & 0x04) != 0;
			IsExtendable = (flags & 0x08) != 0;
			Axis = (PivotTableAxis)reader.ReadByte();
			Dimension = reader.ReadInt32();
			LineStart = reader.ReadInt32();
			LineMinimum = reader.ReadInt32();
			LineMaximum = reader.ReadInt32();
			ActiveRow = reader.ReadInt32();
			ActiveColumn = reader.ReadInt32();
			PreviousRow = reader.ReadInt32();
			PreviousColumn = reader.ReadInt32();
			// The click count takes two bytes on disk, and WriteCore truncates it back to UInt16.
			ClickCount = reader.ReadUInt16();
			// This replaces the field instead of filling it, so the RelationId property reads the
			// newly parsed string.
			relationId = XLNullableWideString.FromStream(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotSelection pivotSelection = contentBuilder.CurrentWorksheet.PivotSelection;
			contentBuilder.CurrentPivotArea = pivotSelection.PivotArea;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotSelection pivotSelection = contentBuilder.CurrentWorksheet.PivotSelection;
			pivotSelection.SetPaneCore((int)Pane);
			pivotSelection.SetIsShowHeaderCore(IsShowHeader);
			pivotSelection.SetIsLabelCore(IsLabel);
			pivotSelection.SetIsDataSelectionCore(IsDataSelection);
			pivotSelection.SetIsExtendableCore(IsExtendable);
			// The selection count is always reset to zero, whatever the record contains.
			pivotSelection.SetCountSelectionCore(0);
			pivotSelection.SetAxisCore((int)Axis);
			pivotSelection.SetDimensionCore(Dimension);
			pivotSelection.SetStartCore(LineStart);
			pivotSelection.SetMinimumCore(LineMinimum);
			pivotSelection.SetMaximumCore(LineMaximum);
			pivotSelection.SetActiveRowCore(ActiveRow);
			pivotSelection.SetActiveColumnCore(ActiveColumn);
			pivotSelection.SetPreviousRowCore(PreviousRow);
			pivotSelection.SetPreviousColumnCore(PreviousColumn);
			pivotSelection.SetCountClickCore(ClickCount);
			// A relation target is looked up and mapped to this selection only when the id is
			// neither null nor empty.
			if (!String.IsNullOrEmpty(RelationId)) {
				XlsbImporter importer = contentBuilder.Importer;
				string relationTarget = importer.LookupRelationTargetById(importer.DocumentRelations, RelationId, importer.DocumentRootFolder, String.Empty);
				importer.PivotSelectionRelations.Add(relationTarget, pivotSelection);
			}
			// Clearing the pivot area here undoes what Initialize set, so later records do not
			// write into this selection's area.
			contentBuilder.CurrentPivotArea = null;
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((UInt32)ViewPaneTypeHelper.PaneTypeToCode(Pane));
			byte flags = 0;
			if (IsLabel) flags |= 0x01;
			if (IsDataSelection) flags |= 0x02;
			if (IsShowHeader) flags |= 0x04;
			if (IsExtendable) flags |= 0x08;
			writer.Write(flags);
			writer.Write((byte)Axis);
			writer.Write(Dimension);
			writer.Write(LineStart);
			writer.Write(LineMinimum);
			writer.Write(LineMaximum);
			writer.Write(ActiveRow);
			writer.Write(ActiveColumn);
			writer.Write(PreviousRow);
			writer.Write(PreviousColumn);
			writer.Write((UInt16)ClickCount);
			relationId.Write(writer);
		}
		protected override int GetSize() {
			// The fixed part is 4 (pane) + 1 (flags) + 1 (axis) + 8 × 4 (int fields) + 2 (click
			// count) = 40 bytes, followed by the variable-length relation id.
			return 40 + relationId.Size;
		}
	}
}
