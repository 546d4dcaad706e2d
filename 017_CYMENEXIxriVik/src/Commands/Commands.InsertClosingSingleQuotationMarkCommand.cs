/*
 * Inserts a closing single quotation mark. The outer command gives the transacted base a core
 * command. The core command supplies the character and its localized menu caption and description
 * to the special-character base, which does the insertion.
 */
using CYMENEX.IxriVik.Localization;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region InsertClosingSingleQuotationMarkCommand
	public class InsertClosingSingleQuotationMarkCommand : TransactedInsertObjectCommand {
		public InsertClosingSingleQuotationMarkCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertClosingSingleQuotationMarkCoreCommand(Control);
		}
	}
	#endregion
	#region InsertClosingSingleQuotationMarkCoreCommand
	public class InsertClosingSingleQuotationMarkCoreCommand : InsertSpecialCharacterCommandBase {
		public InsertClosingSingleQuotationMarkCoreCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikStringId MenuCaptionStringId {
			get {
				return IxriVikStringId.MenuCmd_InsertClosingSingleQuotationMark;
			}
		}
		public override IxriVikStringId DescriptionStringId {
			get {
				return IxriVikStringId.MenuCmd_InsertClosingSingleQuotationMarkDescription;
			}
		}
		/// <summary>
		/// This is the typographic right single quotation mark, not the straight ASCII apostrophe.
		/// </summary>
		protected internal override char Character { get { return '’'; } }
	}
	#endregion
}
#endregion
