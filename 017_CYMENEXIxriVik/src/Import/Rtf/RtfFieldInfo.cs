/*
 * Tracks one RTF field during import in two steps. Insert places the code-start, code-end and
 * result-end marker runs at the current input position and remembers those run objects.
 * CreateFieldWithResult, which throws an internal exception if Insert has not run, looks up their
 * current indices, executes a history item that builds the Field, and copies the lock, code-view
 * and instruction flags onto it. When checkbox properties are set, a checkbox run is also inserted
 * before the result-end run.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfFieldInfo
	public class RtfFieldInfo {
		#region Fields
		bool fieldInserted;
		/// <summary>
		/// Run objects are kept instead of indices because runs inserted later shift indices;
		/// GetRunIndex resolves the current ones when the field is created.
		/// </summary>
		TextRunBase codeStartRun;
		TextRunBase codeEndRun;
		TextRunBase resultEndRun;
		RunIndex codeStartRunIndex;
		#endregion
		#region Properties
		public bool FieldInserted { get { return fieldInserted; } }
		public bool Locked { get; set; }
		public bool IsHyperlink { get; set; }
		public bool IsShapeField { get; set; }
		public bool IsCodeView { get; set; }
		public bool InsertInstructionBeforeFieldCode { get; set; }
		public FormFieldProperties FormFieldProperties { get; set; }
		public CheckBoxProperties CheckBoxProperties { get; set; }
		#endregion
		public void Insert(RtfImporter importer) {
			PieceTable pieceTable = importer.PieceTable;
			RtfInputPosition position = importer.Position;
			// Run revisions are created before the markers are inserted, and move revisions
			// afterwards over the range from code start to result end.
			if (position.CharacterRevisions != null)
				position.CharacterRevisions.CreateRunRevisions(importer);
			this.codeStartRunIndex = pieceTable.InsertFieldCodeStartRunCore(position);
			this.codeStartRun = pieceTable.Runs[this.codeStartRunIndex];
			RunIndex codeEndRunIndex = pieceTable.InsertFieldCodeEndRunCore(position);
			this.codeEndRun = pieceTable.Runs[codeEndRunIndex];
			RunIndex resultEndRunIndex = pieceTable.InsertFieldResultEndRunCore(position);
			this.resultEndRun = pieceTable.Runs[resultEndRunIndex];
			this.fieldInserted = true;
			if (position.CharacterRevisions != null)
				position.CharacterRevisions.CreateMoveRevisions(importer, this.codeStartRunIndex, resultEndRunIndex);
		}
		public void CreateFieldWithResult(PieceTable pieceTable, RtfInputPosition position) {
			if (!this.fieldInserted)
				Exceptions.ThrowInternalException();
			AddFieldHistoryItemBase addField = CreateAddFieldHistoryItem(pieceTable, position);
			addField.CodeStartRunIndex = this.codeStartRun.GetRunIndex();
			addField.CodeEndRunIndex = this.codeEndRun.GetRunIndex();
			addField.ResultEndRunIndex = this.resultEndRun.GetRunIndex();
			addField.Execute();
			Field field = pieceTable.Fields[addField.InsertedFieldIndex];
			SetFieldProperties(field);
		}
		void SetFieldProperties(Field field) {
			field.Locked = Locked;
			field.IsCodeView = IsCodeView;
			field.InsertInstructionBeforeFieldCode = InsertInstructionBeforeFieldCode;
		}
		AddFieldHistoryItemBase CreateAddFieldHistoryItem(PieceTable pieceTable, RtfInputPosition position) {
			if (CheckBoxProperties != null)
				return CreateAddCheckBoxHistoryItem(pieceTable, position);
			else
				return new AddFieldHistoryItem(pieceTable);
		}
		AddCheckBoxHistoryItem CreateAddCheckBoxHistoryItem(PieceTable pieceTable, RtfInputPosition position) {
			AddCheckBoxHistoryItem result = new AddCheckBoxHistoryItem(pieceTable);
			DocumentLogPosition lastPosition = position.LogPosition;
			// Moves the input position for a moment to the result-end run, so the checkbox run is
			// inserted just before that marker.
			position.LogPosition = pieceTable.GetRunLogPosition(resultEndRun);
			result.CheckBoxRunIndex = pieceTable.InsertCheckBoxRunCore(position.ParagraphIndex, position.LogPosition);
			position.LogPosition++;
			CheckBoxRun checkBoxRun = (CheckBoxRun)pieceTable.Runs[result.CheckBoxRunIndex];
			checkBoxRun.FormFieldProperties.CopyFrom(FormFieldProperties);
			checkBoxRun.CheckBoxProperties.CopyFrom(CheckBoxProperties);
			RunRevisions resultEndRunRevisions = resultEndRun.InnerRevisions;
			if (resultEndRunRevisions != null && resultEndRunRevisions.HasRevisions())
				checkBoxRun.Revisions.CopyFrom(resultEndRunRevisions);
			// Auto size copies DoubleFontSize from the run right after the code-start marker.
			if (CheckBoxProperties.SizeMode == CheckBoxSizeMode.Auto)
				checkBoxRun.DoubleFontSize = pieceTable.Runs[this.codeStartRunIndex + 1].DoubleFontSize;
			// Restores the caller's position shifted by the one inserted run, so 40 becomes 41.
			position.LogPosition = lastPosition + 1;
			return result;
		}
	}
	#endregion
}
