/*
 * Inserts an endnote through the note insertion steps of InsertNoteCommandBase. It supplies only
 * its own command ID and an InsertEndnoteCoreCommand as the inserting step.
 */
namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	using CYMENEX.IxriVik.Commands.Internal;
	public class InsertEndnoteCommand : InsertNoteCommandBase {
		public InsertEndnoteCommand(IRichEditControl control) : base(control) { }
		[
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertEndnote; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertEndnoteCoreCommand(Control);
		}
	}
}
