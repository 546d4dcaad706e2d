/*
 * Records where the parts of an imported field sit in the piece table while its markers arrive,
 * then builds the Field from those positions. ImportFieldHelper inserts each marker run and stores
 * the returned run index in an ImportFieldInfo. At the end it creates the field, adding a check
 * box run first when check box properties were read. FinishField then sets the code and result
 * intervals, reparents the registered nested fields and appends the field to the piece table's
 * collection. ProcessFieldBegin must come before ProcessFieldEnd.
 */
using CYMENEX.IxriVik.Model;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Internal {
	#region ImportFieldInfo
	public class ImportFieldInfo {
		RunIndex codeStartIndex;
		RunIndex codeEndIndex;
		RunIndex resultEndIndex;
		FormFieldPropertiesInfo formFieldProperties;
		CheckBoxPropertiesInfo checkBoxProperties;
		/// <summary>
		/// Stays null until the first nested field is registered, and null means there are none.
		/// </summary>
		List<Field> nestedFields;

		#region Properties
		public RunIndex CodeStartIndex {
			get { return codeStartIndex; }
			set { codeStartIndex = value; }
		}
		public RunIndex CodeEndIndex {
			get { return codeEndIndex; }
			set { codeEndIndex = value; }
		}
		public RunIndex ResultEndIndex {
			get { return resultEndIndex; }
			set { resultEndIndex = value; }
		}
		public bool DisableUpdate { get; set; }
		public bool HideByParent { get; set; }
		public bool Locked { get; set; }
		public FormFieldPropertiesInfo FormFieldProperties {
			get { return formFieldProperties; }
			set { formFieldProperties = value; }
		}
		public CheckBoxPropertiesInfo CheckBoxProperties {
			get { return checkBoxProperties; }
			set { checkBoxProperties = value; }
		}
		#endregion

		#region Methods
		public void RegisterNestedField(Field field) {
			if (nestedFields == null)
				nestedFields = new List<Field>();
			nestedFields.Add(field);
		}
		/// <summary>
		/// The check box run goes in at the position before the result end marker is inserted. The
		/// returned Field is not yet in the piece table's collection; FinishField adds it.
		/// </summary>
		public Field CreateFieldWithResult(PieceTable pieceTable, InputPosition position) {
			if (CheckBoxProperties != null)
				InsertCheckBoxRun(pieceTable, position);
			return new Field(pieceTable);
		}
		private void InsertCheckBoxRun(PieceTable pieceTable, InputPosition position) {
			RunIndex index = pieceTable.InsertCheckBoxRunCore(position);
			CheckBoxRun run = (CheckBoxRun)pieceTable.Runs[index];
			run.FormFieldProperties.CopyFrom(FormFieldProperties);
			run.CheckBoxProperties.CopyFrom(CheckBoxProperties);
		}

		/// <summary>
		/// Nested fields registered during import get this field as their parent.
		/// </summary>
		public void FinishField(Field field, PieceTable pieceTable) {
			if (nestedFields != null) {
				foreach (Field nestedField in nestedFields)
					nestedField.Parent = field;
			}
			field.DisableUpdate = DisableUpdate;
			field.HideByParent = HideByParent;
			field.Locked = Locked;
			field.Code.SetInterval(CodeStartIndex, CodeEndIndex);
			// The result starts on the run right after the code end marker. With code start 10,
			// code end 14 and result end 20, the code covers runs 10 to 14 and the result covers
			// runs 15 to 20.
			field.Result.SetInterval(CodeEndIndex + 1, ResultEndIndex);
			FieldCollection fields = pieceTable.Fields;
			// The index is taken before Add, so it equals the field's position in the collection.
			field.Index = fields.Count;
			fields.Add(field);
		}
		#endregion
	}
	#endregion

	#region ImportFieldHelper
	public class ImportFieldHelper {
		readonly PieceTable pieceTable;
		public ImportFieldHelper(PieceTable pieceTable) {
			CYMENEX.Utils.Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
		}
		public PieceTable PieceTable { get { return pieceTable; } }

		public void ProcessFieldBegin(ImportFieldInfo fieldInfo, InputPosition position) {
			fieldInfo.CodeStartIndex = PieceTable.InsertFieldCodeStartRunCore(position);
		}
		public void ProcessFieldSeparator(ImportFieldInfo fieldInfo, InputPosition position) {
			fieldInfo.CodeEndIndex = PieceTable.InsertFieldCodeEndRunCore(position);
		}
		/// <summary>
		/// Order matters: the code end marker, then the optional check box run, then the result end
		/// marker, so the result interval built in FinishField covers the check box run.
		/// </summary>
		public Field ProcessFieldEnd(ImportFieldInfo fieldInfo, InputPosition position) {
			// When no code end index lies after the code start, the code end marker is inserted
			// here, at the end position.
			if(fieldInfo.CodeEndIndex <= fieldInfo.CodeStartIndex)
				fieldInfo.CodeEndIndex = PieceTable.InsertFieldCodeEndRunCore(position);
			Field field = fieldInfo.CreateFieldWithResult(pieceTable, position);
			fieldInfo.ResultEndIndex = PieceTable.InsertFieldResultEndRunCore(position);
			fieldInfo.FinishField(field, pieceTable);
			// Copies the form field settings reference, which may be null, onto the field.
			field.FieldProperties = fieldInfo.FormFieldProperties;
			return field;
		}
		public void InsertHyperlinkInstruction(HyperlinkInfo info, ImportInputPositionBase position) {
			HyperlinkInstructionBuilder builder = new HyperlinkInstructionBuilder(info);
			// The position must actually be an InputPosition, or the cast throws.
			PieceTable.InsertTextCore((InputPosition)position, builder.GetFieldInstruction());
		}
	}
	#endregion
}
