/*
 * Builds and fills the command repository for the inner comment editor control
 * (InnerCommentControl), so that each listed RichEditCommandId resolves to a command class for
 * that control. CreateCommandRepositoryCore supplies an empty RichEditCommandRepository, and
 * PopulateCommandRepository registers a factory lambda per command id that wraps the owning
 * control in a new command object. GetConstructorInfo is a separate lookup that inspects a command
 * type by reflection and picks a constructor by trying four parameter signatures in a fixed order.
 */
using CYMENEX.IxriVik.Commands;
using System;
using System.Reflection;
namespace CYMENEX.IxriVik.Services.Implementation { 
	using CYMENEX.Utils.Commands;
	using CYMENEX.IxriVik;
	using CYMENEX.IxriVik.Commands.Internal;
	using CYMENEX.IxriVik.Dialogs.Internal;
	using CYMENEX.IxriVik.Dialogs.Internal.Template;
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Export.OpenXml;
	using CYMENEX.IxriVik.Export.Rtf;
	using CYMENEX.IxriVik.Forms.Internal;
	using CYMENEX.IxriVik.Import.OpenXml;
	using CYMENEX.IxriVik.Import.Rtf;
	using CYMENEX.IxriVik.Localization.Internal;
	using CYMENEX.IxriVik.Native;
	using CYMENEX.IxriVik.Options.Internal;
	using CYMENEX.IxriVik.Utils;
	using CYMENEX.IxriVik.Utils.Internal;
	internal class RichEditCommentCommandRepositoryHolder : CommandRepositoryHolderBase<RichEditCommentCommandRepositoryHolder, InnerCommentControl> {
		/// <summary>
		/// Parameter-type signatures probed by GetConstructorInfo, from the interface-typed single
		/// argument down to the four-argument shared form.
		/// </summary>
		static readonly Type[] constructorParametersInterface = new Type[] { typeof(IRichEditControl) } ;
		static readonly Type[] mainConstructorParametersInterface = new Type[] { typeof(RichEditControl) } ;
		static readonly Type[] commentConstructorParametersInterface = new Type[] { typeof(InnerCommentControl) } ;
		/// <summary>
		/// The shared form needs the comment control, the main RichEditControl, a command id and
		/// the command factory service, in exactly this order.
		/// </summary>
		static readonly Type[] sharedConstructorParametersInterface = new Type[] { typeof(InnerCommentControl), typeof(RichEditControl), typeof(RichEditCommandId), typeof(IRichEditAndReviewingPaneCommandFactoryService) } ;
		/// <summary>
		/// Returns the first constructor that matches, or null if none of the four signatures fits.
		/// Type.GetConstructor matches public instance constructors with exactly these parameter
		/// types, so a type with only a RichEditControl constructor fails the first probe and is
		/// found on the second. A type with both IRichEditControl and InnerCommentControl
		/// constructors yields the IRichEditControl one, because it is tried first.
		/// </summary>
		internal ConstructorInfo GetConstructorInfo(Type commandType) {
			ConstructorInfo ret = commandType.GetConstructor(constructorParametersInterface);
			if (ret == null)
				ret = commandType.GetConstructor(mainConstructorParametersInterface);
			if (ret == null)
				ret = commandType.GetConstructor(commentConstructorParametersInterface);
			if (ret == null)
				ret = commandType.GetConstructor(sharedConstructorParametersInterface);
			return ret;
		}
		/// <summary>
		/// Returns a new, empty repository; entries are added afterwards by
		/// PopulateCommandRepository.
		/// </summary>
		protected override IRichEditCommandRepository<InnerCommentControl> CreateCommandRepositoryCore() {
			return new RichEditCommandRepository<InnerCommentControl>();
		}
		/// <summary>
		/// Each entry binds an id to a lambda that creates a new command from the owner control
		/// each time it is called. Most ids map to a RichEditComment-prefixed class.
		/// </summary>
		protected internal override void PopulateCommandRepository(IRichEditCommandRepository<InnerCommentControl> repository) {
			repository.AddCommand(RichEditCommandId.ShowPasteSpecialForm, (InnerCommentControl owner) => { return new RichEditCommentShowPasteSpecialFormCommand(owner); });
			repository.AddCommand(RichEditCommandId.ShowFontForm, (InnerCommentControl owner) => { return new RichEditCommentShowFontFormCommand(owner); });
			repository.AddCommand(RichEditCommandId.ShowParagraphForm, (InnerCommentControl owner) => { return new RichEditCommentShowParagraphFormCommand(owner); });
			// ShowLineSpacingForm is served by the same paragraph-form command class as
			// ShowParagraphForm, so both ids produce the same kind of command.
			repository.AddCommand(RichEditCommandId.ShowLineSpacingForm, (InnerCommentControl owner) => { return new RichEditCommentShowParagraphFormCommand(owner); });
			repository.AddCommand(RichEditCommandId.ShowNumberingListForm, (InnerCommentControl owner) => { return new RichEditCommentShowNumberingListFormCommand(owner); });
			repository.AddCommand(RichEditCommandId.ShowHyperlinkForm, (InnerCommentControl owner) => { return new RichEditCommentShowHyperlinkFormCommand(owner); });
			// CreateHyperlink is bound to the context-menu item variant of the hyperlink command.
			repository.AddCommand(RichEditCommandId.CreateHyperlink, (InnerCommentControl owner) => { return new RichEditCommentCreateHyperlinkContextMenuItemCommand(owner); } );
			repository.AddCommand(RichEditCommandId.EditHyperlink, (InnerCommentControl owner) => { return new RichEditCommentEditHyperlinkCommand(owner); } );
			repository.AddCommand(RichEditCommandId.ShowEditStyleForm, (InnerCommentControl owner) => { return new RichEditCommentShowEditStyleFormCommand(owner); });
			repository.AddCommand(RichEditCommandId.Find, (InnerCommentControl owner) => { return new RichEditCommentFindCommand(owner); });
			repository.AddCommand(RichEditCommandId.Replace, (InnerCommentControl owner) => { return new RichEditCommentReplaceCommand(owner); } );
			// InnerReplace has its own command class, separate from the one bound to Replace.
			repository.AddCommand(RichEditCommandId.InnerReplace, (InnerCommentControl owner) => { return new RichEditCommentReplaceInnerCommand(owner); } );
			repository.AddCommand(RichEditCommandId.InsertPictureInner, (InnerCommentControl owner) => { return new RichEditCommentInsertPictureInnerCommand(owner); });
			repository.AddCommand(RichEditCommandId.InsertTableInner, (InnerCommentControl owner) => { return new RichEditCommentInsertTableInnerCommand(owner); } );
			repository.AddCommand(RichEditCommandId.ShowSymbolForm, (InnerCommentControl owner) => { return new RichEditCommentShowSymbolFormCommand(owner); });
			repository.AddCommand(RichEditCommandId.ShowFloatingObjectLayoutOptionsForm, (InnerCommentControl owner) => { return new RichEditCommentShowFloatingObjectLayoutOptionsFormCommand(owner); });
			repository.AddCommand(RichEditCommandId.ShowDeleteTableCellsForm, (InnerCommentControl owner) => { return new RichEditCommentShowDeleteTableCellsFormCommand(owner); });
			// The menu-item ids for deleting and splitting table cells get their own menu command
			// classes instead of reusing the form commands.
			repository.AddCommand(RichEditCommandId.ShowDeleteTableCellsFormMenuItem, (InnerCommentControl owner) => { return new RichEditCommentShowDeleteTableCellsFormMenuCommand(owner); });
			repository.AddCommand(RichEditCommandId.ShowSplitTableCellsForm, (InnerCommentControl owner) => { return new RichEditCommentShowSplitTableCellsFormCommand(owner); });
			repository.AddCommand(RichEditCommandId.ShowSplitTableCellsFormMenuItem, (InnerCommentControl owner) => { return new RichEditCommentShowSplitTableCellsFormMenuCommand(owner); });
			// The four table selection commands use classes without the RichEditComment prefix and
			// take the comment control directly as their owner.
			repository.AddCommand(RichEditCommandId.SelectTableColumns, (InnerCommentControl owner) => { return new SelectTableColumnsCommand(owner); } );
			repository.AddCommand(RichEditCommandId.SelectTableCell, (InnerCommentControl owner) => { return new SelectTableCellCommand(owner); } );
			repository.AddCommand(RichEditCommandId.SelectTableRow, (InnerCommentControl owner) => { return new SelectTableRowCommand(owner); } );
			repository.AddCommand(RichEditCommandId.SelectTable, (InnerCommentControl owner) => { return new SelectTableCommand(owner); } );
			repository.AddCommand(RichEditCommandId.ShowLanguageForm, (InnerCommentControl owner) => { return new RichEditCommentShowLanguageFormCommand(owner); });
			// The table tools group id is registered like any other command, with its own
			// comment-specific group class.
			repository.AddCommand(RichEditCommandId.ToolsTableCommandGroup, (InnerCommentControl owner) => { return new RichEditCommentToolsTableCommandGroup(owner); });
			// Spell checking is the last entry; any id not registered here has no factory in this
			// repository.
			repository.AddCommand(RichEditCommandId.CheckSpelling, (InnerCommentControl owner) => { return new RichEditCommentCheckSpellingCommand(owner); });
		}
	}
}
