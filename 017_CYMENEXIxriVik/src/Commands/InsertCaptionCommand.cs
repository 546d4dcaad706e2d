/*
 * Caption commands for equations, figures and tables type a localized prefix and a space, then
 * insert the caption object, all as one transacted sequence of commands. Subclasses choose only
 * the prefix string id and the core insert command. The shared base reshapes the command list so
 * that the text step sits before the insert step.
 */
using System.Text;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Internal.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
using System.Diagnostics;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Services.Implementation;
namespace CYMENEX.IxriVik.Commands {
	#region InsertCaptionCommandBase
	public abstract class InsertCaptionCommandBase : TransactedInsertObjectCommand {
		protected InsertCaptionCommandBase(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// Index 2 is correct only after CreateCommands has inserted the prefix text command at
		/// index 1; before that the list has just two entries.
		/// </summary>
		protected internal override RichEditCommand InsertObjectCommand { get { return (RichEditCommand)Commands[2]; } }
		protected internal abstract IxriVikStringId PrefixStringId { get; }
		/// <summary>
		/// Read through IxriVikLocalizer each time the property is used, with the id each subclass
		/// supplies.
		/// </summary>
		protected internal virtual string Prefix { get { return IxriVikLocalizer.GetString(PrefixStringId); } }
		/// <summary>
		/// The base builds two commands, and the debug assert checks that count. The text command
		/// goes in at index 1, so the prefix is typed between them: a list [A, B] becomes [A, text,
		/// B], and B moves to index 2, where InsertObjectCommand reads it. The trailing space
		/// separates the prefix from whatever the caption insert adds next.
		/// </summary>
		protected internal override void CreateCommands() {
			base.CreateCommands();
			Debug.Assert(Commands.Count == 2);
			IInsertTextCommand command = (IInsertTextCommand)Control.CreateCommand(RichEditCommandId.InsertText);
			command.Text = this.Prefix + " ";
			Commands.Insert(1, (RichEditCommand)command);
		}
	}
	#endregion
	#region InsertEquationsCaptionCommand
	public class InsertEquationsCaptionCommand : InsertCaptionCommandBase {
		public InsertEquationsCaptionCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the InsertEquationsCaptionCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertEquationsCaption; } }
		protected internal override IxriVikStringId PrefixStringId { get { return IxriVikStringId.Caption_CaptionPrefixEquation; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertEquationsCaptionCoreCommand(this.Control);
		}
	}
	#endregion
	#region InsertFiguresCaptionCommand
	public class InsertFiguresCaptionCommand : InsertCaptionCommandBase {
		public InsertFiguresCaptionCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the InsertFiguresCaptionCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertFiguresCaption; } }
		protected internal override IxriVikStringId PrefixStringId { get { return IxriVikStringId.Caption_CaptionPrefixFigure; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertFiguresCaptionCoreCommand(this.Control);
		}
	}
	#endregion
	#region InsertTablesCaptionCommand
	public class InsertTablesCaptionCommand : InsertCaptionCommandBase {
		public InsertTablesCaptionCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the InsertTablesCaptionCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTablesCaption; } }
		protected internal override IxriVikStringId PrefixStringId { get { return IxriVikStringId.Caption_CaptionPrefixTable; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertTablesCaptionCoreCommand(this.Control);
		}
	}
	#endregion
}
