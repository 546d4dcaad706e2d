namespace CYMENEX.IxriVik.Layout.Engine {
	using CYMENEX.IxriVik.Model;
	#region StateRowInlineObject
	public class StateRowInlineObject : StateRowText {
		public StateRowInlineObject(LineFormatter formatter)
			: base(formatter) {
		}
		protected override bool CanUseBox { get { return true; } }
		public override FormatterState Type { get { return FormatterState.RowInlineObject; } }
		public override FormatterState StateAfterFloatingObject {
			get {
				// Compatibility modes above Word2013 return straight to RowText after a floating
				// object.
				if (Formatter.DocumentModel.CompatibilitySettings.CompatibilityMode > CompatibilityMode.Word2013)
					return FormatterState.RowText;
				else
					return FormatterState.RowTextAfterFloatingObject;
			}
		}
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
		protected override FormatterState CalcNextState(char currentCharacter) {
			if (base.IsTerminatorChar(currentCharacter) || currentCharacter == '\uFFFC')
				return base.CalcNextState(currentCharacter);
			return FormatterState.RowText;
		}
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			// Steps back one position so the object starts the next row. An empty row first gets
			// the last box height so the column fit check has a height, and a failed fit rolls the
			// row back.
			Iterator.SetPosition(Iterator.GetPreviousPosition());
			if (CurrentRow.Height == 0)
				SetCurrentRowHeightToLastBoxHeight();
			CanFitCurrentRowToColumnResult result = RowsController.CanFitCurrentRowToColumn();
			if (result != CanFitCurrentRowToColumnResult.RowFitted)
				return Formatter.RollbackToStartOfRow(result);
			else
				return EndRow(FormatterState.RowEmpty);
		}
		protected internal override void AddSuccess(BoxInfo boxInfo) {
			Formatter.ApproveFloatingObjects();
			AddTextBox(boxInfo);
		}
	}
	#endregion 
}
