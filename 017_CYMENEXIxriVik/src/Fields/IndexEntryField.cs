/*
 * Models an index entry field of type "XE". Initialize stores the entry text (argument 0) and the
 * f, b, i, t, r and y switch values from the parsed instructions. When the field is calculated, it
 * gives either an empty string or a copy of the argument's document range in a new document model.
 * Initialize must run before the properties hold values. A small immutable pair also links a
 * source paragraph index to a target paragraph index.
 */
namespace CYMENEX.IxriVik.Fields {
	using System.Collections.Generic;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Native;
	#region IndexEntryField
	public class IndexEntryField : CalculatedFieldBase
	{
		public static readonly string FieldType = "XE"; 
		/// <summary>
		/// Marks f, t, r and y as the switches that carry an argument, matching those read with
		/// GetString in Initialize. b and i are read as flags only.
		/// </summary>
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument(new string[] { "f", "t", "r", "y" });
		public static CalculatedFieldBase Create()
		{
			return new IndexEntryField();
		}
		string text;
		string referenceText;
		string id;
		bool bold;
		bool italic;
		string bookmarkName;
		string pronunciation;
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		protected override string FieldTypeName { get { return FieldType; } }
		public string Text { get { return text; } }
		public string Id { get { return id; } }
		public bool Bold { get { return bold; } }
		public bool Italic { get { return italic; } }
		public string ReferenceText { get { return referenceText; } }
		public string BookmarkName { get { return bookmarkName; } }
		public string Pronunciation { get { return pronunciation; } }
		public override void Initialize(PieceTable pieceTable, InstructionCollection instructions)
		{
			base.Initialize(pieceTable, instructions);
			text = instructions.GetArgumentAsString(0);
			id = instructions.GetString("f");
			bold = instructions.GetBool("b");
			italic = instructions.GetBool("i");
			referenceText = instructions.GetString("t");
			bookmarkName = instructions.GetString("r");
			pronunciation = instructions.GetString("y");
		}
		protected internal override UpdateFieldOperationType GetAllowedUpdateFieldTypes(FieldUpdateOnLoadOptions options)
		{
			return UpdateFieldOperationType.Modify | UpdateFieldOperationType.Calculate;
		}
		protected override FieldMailMergeType MailMergeType()
		{
			return FieldMailMergeType.NonMailMerge;
		}
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField)
		{
			DocumentLogInterval indexEntryTextInterval = Switches.GetArgumentAsDocumentInterval(0);
			// The result is empty unless the field inserts its instruction before the field code
			// and the entry text range is non-empty (Length above 0).
			if (!documentField.InsertInstructionBeforeFieldCode || indexEntryTextInterval.Length == 0)
				return new CalculatedFieldValue(string.Empty);
			else
			{
				DocumentModel targetModel = sourcePieceTable.DocumentModel.CreateNew();
				// Copies only the argument's range, from Start for Length positions, so the result
				// keeps the entry text's own content and formatting rather than plain text.
				DocumentModelCopyOptions options = new DocumentModelCopyOptions(indexEntryTextInterval.Start, indexEntryTextInterval.Length);
				DocumentModelCopyCommand command = sourcePieceTable.DocumentModel.CreateDocumentModelCopyCommand(sourcePieceTable, targetModel, options);
				command.Execute();
				// The copied model is inserted before the field code, and field code formatting is
				// not applied to it.
				return new CalculatedFieldValue(targetModel, FieldResultOptions.DoNotApplyFieldCodeFormatting | FieldResultOptions.InsertBeforeFieldCode);
			}
		}
	}
	#endregion
	#region TargetToSourceParagraphMap
	/// <summary>
	/// Pairs a source paragraph index with its target counterpart. Both values are fixed at
	/// construction.
	/// </summary>
	struct TargetToSourceParagraphMap {
		readonly ParagraphIndex source;
		readonly ParagraphIndex target;
		public TargetToSourceParagraphMap(ParagraphIndex source, ParagraphIndex target) {
			this.source = source;
			this.target = target;
		}
		public ParagraphIndex Source { get { return source; } }
		public ParagraphIndex Target { get { return target; } }
	}
	#endregion
}
