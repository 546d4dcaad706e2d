/*
 * Reading state for a field argument: its character handler sets the quote-ending flag when a
 * double quote arrives while the argument buffer is still empty, and ignores other characters.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Internal;
using System.Text;

namespace CYMENEX.IxriVik.Model {
	#region FieldArgumentReadingState
	public class FieldArgumentReadingState : FieldInfoReadingStateBase {
		bool endByDoubleQuotes;
		readonly StringBuilder argument;
		public FieldArgumentReadingState(RichEditFieldInfoCalculator calculator)
			: base(calculator) {
			this.argument = new StringBuilder();
		}
		public override void ProcessChar(char ch, RichEditFieldInfo fieldInfo) {
			if (ch == '"' && this.argument.Length == 0)
				this.endByDoubleQuotes = true;
		}
	}
	#endregion
}
