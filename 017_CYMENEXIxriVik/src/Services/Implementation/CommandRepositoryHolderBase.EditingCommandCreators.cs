/*
 * Supplies one factory method per editor command: each takes the owner control and returns a newly
 * allocated command bound to it, typed as RichEditCommand. Callers reach the methods through the
 * shared Instance and pass the owner in. The owner goes straight into the command's constructor
 * and nothing is stored here, so calls share no state and need no particular order. Every method
 * has the same shape, TOwner in and RichEditCommand out, and each name is "Create" followed by the
 * exact type name it constructs. Because the holder class is generic, there is a separate
 * CommandCreators type, with its own Instance, for each pair of type arguments.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime;
using CYMENEX.Utils.Extensions;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Commands.Internal;

namespace CYMENEX.IxriVik.Services.Implementation {
    public abstract partial class CommandRepositoryHolderBase<TCommandRepository, TOwner> where TCommandRepository : class, new() where TOwner : class, IRichEditControl {
        [Serializable]
        private sealed partial class CommandCreators {
            /// <summary>
            /// Built once, when this closed nested type is initialized. For example,
            /// CommandRepositoryHolderBase&lt;R, X&gt;.CommandCreators.Instance and
            /// CommandRepositoryHolderBase&lt;R, Y&gt;.CommandCreators.Instance are two distinct
            /// objects because TOwner differs. The field is readonly, so the reference cannot be
            /// replaced after initialization. The class declares no instance fields, so this object
            /// carries no data of its own.
            /// </summary>
            public static readonly CommandCreators Instance = new CommandCreators();

            /// <summary>
            /// Public and empty, so more instances can be created alongside Instance. With no
            /// instance fields, every such object behaves exactly like Instance.
            /// </summary>
            public CommandCreators() {
            }

            /// <summary>
            /// Each factory allocates a new command on every call, so two calls with the same owner
            /// return two separate objects; a caller that wants to reuse or compare commands must
            /// keep them itself. The owner is passed through without a null check here, so how a
            /// null owner is handled depends on the command's constructor.
            /// </summary>
            internal RichEditCommand CreateToggleShowWhitespaceCommand(TOwner owner) => new ToggleShowWhitespaceCommand(owner);
            /// <summary>
            /// The movement factories come in blocks of four per unit: Previous, Next,
            /// ExtendPrevious, ExtendNext. Character, word, line, paragraph, page and screen all
            /// follow that order. The methods do not depend on one another, so their order affects
            /// readability only.
            /// </summary>
            internal RichEditCommand CreatePreviousCharacterCommand(TOwner owner) => new PreviousCharacterCommand(owner);
            internal RichEditCommand CreateNextCharacterCommand(TOwner owner) => new NextCharacterCommand(owner);
            internal RichEditCommand CreateExtendPreviousCharacterCommand(TOwner owner) => new ExtendPreviousCharacterCommand(owner);
            internal RichEditCommand CreateExtendNextCharacterCommand(TOwner owner) => new ExtendNextCharacterCommand(owner);
            internal RichEditCommand CreatePreviousWordCommand(TOwner owner) => new PreviousWordCommand(owner);
            internal RichEditCommand CreateNextWordCommand(TOwner owner) => new NextWordCommand(owner);
            internal RichEditCommand CreateExtendPreviousWordCommand(TOwner owner) => new ExtendPreviousWordCommand(owner);
            internal RichEditCommand CreateExtendNextWordCommand(TOwner owner) => new ExtendNextWordCommand(owner);
            internal RichEditCommand CreatePreviousLineCommand(TOwner owner) => new PreviousLineCommand(owner);
            internal RichEditCommand CreateNextLineCommand(TOwner owner) => new NextLineCommand(owner);
            internal RichEditCommand CreateExtendPreviousLineCommand(TOwner owner) => new ExtendPreviousLineCommand(owner);
            internal RichEditCommand CreateExtendNextLineCommand(TOwner owner) => new ExtendNextLineCommand(owner);
            internal RichEditCommand CreatePreviousParagraphCommand(TOwner owner) => new PreviousParagraphCommand(owner);
            internal RichEditCommand CreateNextParagraphCommand(TOwner owner) => new NextParagraphCommand(owner);
            internal RichEditCommand CreateExtendPreviousParagraphCommand(TOwner owner) => new ExtendPreviousParagraphCommand(owner);
            internal RichEditCommand CreateExtendNextParagraphCommand(TOwner owner) => new ExtendNextParagraphCommand(owner);
            internal RichEditCommand CreatePreviousPageCommand(TOwner owner) => new PreviousPageCommand(owner);
            internal RichEditCommand CreateNextPageCommand(TOwner owner) => new NextPageCommand(owner);
            internal RichEditCommand CreateExtendPreviousPageCommand(TOwner owner) => new ExtendPreviousPageCommand(owner);
            internal RichEditCommand CreateExtendNextPageCommand(TOwner owner) => new ExtendNextPageCommand(owner);
            internal RichEditCommand CreatePreviousScreenCommand(TOwner owner) => new PreviousScreenCommand(owner);
            internal RichEditCommand CreateNextScreenCommand(TOwner owner) => new NextScreenCommand(owner);
            internal RichEditCommand CreateExtendPreviousScreenCommand(TOwner owner) => new ExtendPreviousScreenCommand(owner);
            internal RichEditCommand CreateExtendNextScreenCommand(TOwner owner) => new ExtendNextScreenCommand(owner);
            /// <summary>
            /// The line-boundary block keeps the same four-part layout as the unit blocks above,
            /// with Start and End in place of Previous and Next.
            /// </summary>
            internal RichEditCommand CreateStartOfLineCommand(TOwner owner) => new StartOfLineCommand(owner);
            internal RichEditCommand CreateEndOfLineCommand(TOwner owner) => new EndOfLineCommand(owner);
            internal RichEditCommand CreateExtendStartOfLineCommand(TOwner owner) => new ExtendStartOfLineCommand(owner);
            internal RichEditCommand CreateExtendEndOfLineCommand(TOwner owner) => new ExtendEndOfLineCommand(owner);
            /// <summary>
            /// The document-boundary block mirrors the line-boundary block one for one. Compare the
            /// two side by side when either one changes.
            /// </summary>
            internal RichEditCommand CreateStartOfDocumentCommand(TOwner owner) => new StartOfDocumentCommand(owner);
            internal RichEditCommand CreateEndOfDocumentCommand(TOwner owner) => new EndOfDocumentCommand(owner);
            internal RichEditCommand CreateExtendStartOfDocumentCommand(TOwner owner) => new ExtendStartOfDocumentCommand(owner);
            internal RichEditCommand CreateExtendEndOfDocumentCommand(TOwner owner) => new ExtendEndOfDocumentCommand(owner);
            /// <summary>
            /// SelectAll and DeselectAll are built as two separate types. Neither factory creates
            /// or wraps the other, so changing one leaves the other untouched.
            /// </summary>
            internal RichEditCommand CreateSelectAllCommand(TOwner owner) => new SelectAllCommand(owner);
            internal RichEditCommand CreateDeselectAllCommand(TOwner owner) => new DeselectAllCommand(owner);
            /// <summary>
            /// Undo, redo and clear-undo receive nothing from this class except the owner. Anything
            /// they act on must therefore be reached through that owner or through the command
            /// types themselves.
            /// </summary>
            internal RichEditCommand CreateUndoCommand(TOwner owner) => new UndoCommand(owner);
            internal RichEditCommand CreateRedoCommand(TOwner owner) => new RedoCommand(owner);
            internal RichEditCommand CreateClearUndoCommand(TOwner owner) => new ClearUndoCommand(owner);
            internal RichEditCommand CreateToggleOvertypeCommand(TOwner owner) => new ToggleOvertypeCommand(owner);
            /// <summary>
            /// InsertParagraph here and EnterKey further down are separate types with separate
            /// factories, and nothing in this class routes one through the other.
            /// </summary>
            internal RichEditCommand CreateInsertParagraphCommand(TOwner owner) => new InsertParagraphCommand(owner);
            internal RichEditCommand CreateInsertLineBreakCommand(TOwner owner) => new InsertLineBreakCommand(owner);
            internal RichEditCommand CreateInsertPageBreakCommand(TOwner owner) => new InsertPageBreakCommand(owner);
            /// <summary>
            /// CreateInsertPageBreakCommand and CreateInsertPageBreakCommand2 build two different
            /// types. The trailing 2 belongs to the type name, and the method name copies it.
            /// Renaming either type means renaming its factory too, to keep the
            /// Create-plus-type-name rule.
            /// </summary>
            internal RichEditCommand CreateInsertPageBreakCommand2(TOwner owner) => new InsertPageBreakCommand2(owner);
            internal RichEditCommand CreateInsertBreakCommand(TOwner owner) => new InsertBreakCommand(owner);
            /// <summary>
            /// The four section-break factories differ only in the type they construct. No
            /// page-kind argument is passed from here, so each type fixes its own variant.
            /// </summary>
            internal RichEditCommand CreateInsertSectionBreakNextPageCommand(TOwner owner) => new InsertSectionBreakNextPageCommand(owner);
            internal RichEditCommand CreateInsertSectionBreakOddPageCommand(TOwner owner) => new InsertSectionBreakOddPageCommand(owner);
            internal RichEditCommand CreateInsertSectionBreakEvenPageCommand(TOwner owner) => new InsertSectionBreakEvenPageCommand(owner);
            internal RichEditCommand CreateInsertSectionBreakContinuousCommand(TOwner owner) => new InsertSectionBreakContinuousCommand(owner);
            /// <summary>
            /// None of the character-insertion factories passes which character to insert; the only
            /// argument is the owner. Adding another symbol therefore means adding a new command
            /// type plus one more line of this shape.
            /// </summary>
            internal RichEditCommand CreateInsertNonBreakingSpaceCommand(TOwner owner) => new InsertNonBreakingSpaceCommand(owner);
            internal RichEditCommand CreateInsertColumnBreakCommand(TOwner owner) => new InsertColumnBreakCommand(owner);
            internal RichEditCommand CreateInsertEnDashCommand(TOwner owner) => new InsertEnDashCommand(owner);
            internal RichEditCommand CreateInsertEmDashCommand(TOwner owner) => new InsertEmDashCommand(owner);
            internal RichEditCommand CreateInsertCopyrightSymbolCommand(TOwner owner) => new InsertCopyrightSymbolCommand(owner);
            internal RichEditCommand CreateInsertEuroSymbolCommand(TOwner owner) => new InsertEuroSymbolCommand(owner);
            internal RichEditCommand CreateInsertRegisteredTrademarkSymbolCommand(TOwner owner) => new InsertRegisteredTrademarkSymbolCommand(owner);
            internal RichEditCommand CreateInsertTrademarkSymbolCommand(TOwner owner) => new InsertTrademarkSymbolCommand(owner);
            internal RichEditCommand CreateInsertEllipsisCommand(TOwner owner) => new InsertEllipsisCommand(owner);
            /// <summary>
            /// Form-showing commands are constructed exactly like editing commands. The method runs
            /// the constructor and hands the object back, leaving it to the caller to decide when
            /// to execute it.
            /// </summary>
            internal RichEditCommand CreateShowSymbolFormCommand(TOwner owner) => new ShowSymbolFormCommand(owner);
            /// <summary>
            /// The font toggles, including superscript and subscript further down, are one type per
            /// attribute. There is no shared toggle taking an attribute parameter here.
            /// </summary>
            internal RichEditCommand CreateToggleFontBoldCommand(TOwner owner) => new ToggleFontBoldCommand(owner);
            internal RichEditCommand CreateToggleFontItalicCommand(TOwner owner) => new ToggleFontItalicCommand(owner);
            internal RichEditCommand CreateToggleFontUnderlineCommand(TOwner owner) => new ToggleFontUnderlineCommand(owner);
            internal RichEditCommand CreateToggleFontDoubleUnderlineCommand(TOwner owner) => new ToggleFontDoubleUnderlineCommand(owner);
            internal RichEditCommand CreateToggleFontStrikeoutCommand(TOwner owner) => new ToggleFontStrikeoutCommand(owner);
            internal RichEditCommand CreateToggleFontDoubleStrikeoutCommand(TOwner owner) => new ToggleFontDoubleStrikeoutCommand(owner);
            /// <summary>
            /// Increase/Decrease and Increment/Decrement font size are four distinct types. This
            /// class does not relate them, so any difference in how far each one changes the size
            /// lives in the command types.
            /// </summary>
            internal RichEditCommand CreateIncreaseFontSizeCommand(TOwner owner) => new IncreaseFontSizeCommand(owner);
            internal RichEditCommand CreateDecreaseFontSizeCommand(TOwner owner) => new DecreaseFontSizeCommand(owner);
            internal RichEditCommand CreateIncrementFontSizeCommand(TOwner owner) => new IncrementFontSizeCommand(owner);
            internal RichEditCommand CreateDecrementFontSizeCommand(TOwner owner) => new DecrementFontSizeCommand(owner);
            internal RichEditCommand CreateToggleFontSuperscriptCommand(TOwner owner) => new ToggleFontSuperscriptCommand(owner);
            internal RichEditCommand CreateToggleFontSubscriptCommand(TOwner owner) => new ToggleFontSubscriptCommand(owner);
            internal RichEditCommand CreateShowFontFormCommand(TOwner owner) => new ShowFontFormCommand(owner);
            internal RichEditCommand CreateShowParagraphFormCommand(TOwner owner) => new ShowParagraphFormCommand(owner);
            internal RichEditCommand CreateShowBookmarkFormCommand(TOwner owner) => new ShowBookmarkFormCommand(owner);
            /// <summary>
            /// The doubled "CreateCreate" in this name comes from joining the fixed "Create" prefix
            /// to a type name that itself starts with Create. The same happens for the hyperlink
            /// context-menu item, the empty document and the field factories below. Keep the
            /// doubling when searching for or renaming these members.
            /// </summary>
            internal RichEditCommand CreateCreateBookmarkContextMenuItemCommand(TOwner owner) => new CreateBookmarkContextMenuItemCommand(owner);
            internal RichEditCommand CreateCreateBookmarkCommand(TOwner owner) => new CreateBookmarkCommand(owner);
            internal RichEditCommand CreateShowHyperlinkFormCommand(TOwner owner) => new ShowHyperlinkFormCommand(owner);
            internal RichEditCommand CreateCreateHyperlinkContextMenuItemCommand(TOwner owner) => new CreateHyperlinkContextMenuItemCommand(owner);
            internal RichEditCommand CreateEditHyperlinkCommand(TOwner owner) => new EditHyperlinkCommand(owner);
            /// <summary>
            /// ShowRangeEditingPermissionsForm and CollapseOrExpandFormulaBar follow the same
            /// one-argument pattern even though they sit between the hyperlink and paragraph
            /// factories. Position in this list carries no meaning.
            /// </summary>
            internal RichEditCommand CreateShowRangeEditingPermissionsFormCommand(TOwner owner) => new ShowRangeEditingPermissionsFormCommand(owner);
            internal RichEditCommand CreateCollapseOrExpandFormulaBarCommand(TOwner owner) => new CollapseOrExpandFormulaBarCommand(owner);
            /// <summary>
            /// Direction and alignment toggles are one type per setting. Right-to-left and
            /// left-to-right are two separate commands rather than one command with a flag.
            /// </summary>
            internal RichEditCommand CreateToggleParagraphRightToLeftCommand(TOwner owner) => new ToggleParagraphRightToLeftCommand(owner);
            internal RichEditCommand CreateToggleParagraphLeftToRightCommand(TOwner owner) => new ToggleParagraphLeftToRightCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentLeftCommand(TOwner owner) => new ToggleParagraphAlignmentLeftCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentCenterCommand(TOwner owner) => new ToggleParagraphAlignmentCenterCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentRightCommand(TOwner owner) => new ToggleParagraphAlignmentRightCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentJustifyCommand(TOwner owner) => new ToggleParagraphAlignmentJustifyCommand(owner);
            /// <summary>
            /// Each spacing factory maps to its own type, so the spacing amount is fixed by the
            /// type chosen and never passed in from here.
            /// </summary>
            internal RichEditCommand CreateSetSingleParagraphSpacingCommand(TOwner owner) => new SetSingleParagraphSpacingCommand(owner);
            internal RichEditCommand CreateSetDoubleParagraphSpacingCommand(TOwner owner) => new SetDoubleParagraphSpacingCommand(owner);
            internal RichEditCommand CreateSetSesquialteralParagraphSpacingCommand(TOwner owner) => new SetSesquialteralParagraphSpacingCommand(owner);
            /// <summary>
            /// Forward and backward deletion by character and by word are four distinct types, each
            /// reached only through its own factory.
            /// </summary>
            internal RichEditCommand CreateDeleteCommand(TOwner owner) => new DeleteCommand(owner);
            internal RichEditCommand CreateBackSpaceKeyCommand(TOwner owner) => new BackSpaceKeyCommand(owner);
            internal RichEditCommand CreateDeleteWordCommand(TOwner owner) => new DeleteWordCommand(owner);
            internal RichEditCommand CreateDeleteWordBackCommand(TOwner owner) => new DeleteWordBackCommand(owner);
            /// <summary>
            /// Copy, paste and cut each get a fresh command per call, bound to the same owner that
            /// is passed in.
            /// </summary>
            internal RichEditCommand CreateCopySelectionCommand(TOwner owner) => new CopySelectionCommand(owner);
            internal RichEditCommand CreatePasteSelectionCommand(TOwner owner) => new PasteSelectionCommand(owner);
            internal RichEditCommand CreateCutSelectionCommand(TOwner owner) => new CutSelectionCommand(owner);
            internal RichEditCommand CreateIncrementNumerationFromParagraphCommand(TOwner owner) => new IncrementNumerationFromParagraphCommand(owner);
            internal RichEditCommand CreateDecrementNumerationFromParagraphCommand(TOwner owner) => new DecrementNumerationFromParagraphCommand(owner);
            /// <summary>
            /// The find and replace factories build six independent types. No search text or
            /// options pass through here; anything they need must come from the owner or the
            /// commands themselves.
            /// </summary>
            internal RichEditCommand CreateFindCommand(TOwner owner) => new FindCommand(owner);
            internal RichEditCommand CreateReplaceCommand(TOwner owner) => new ReplaceCommand(owner);
            internal RichEditCommand CreateFindAndSelectForwardCommand(TOwner owner) => new FindAndSelectForwardCommand(owner);
            internal RichEditCommand CreateFindAndSelectBackwardCommand(TOwner owner) => new FindAndSelectBackwardCommand(owner);
            internal RichEditCommand CreateReplaceForwardCommand(TOwner owner) => new ReplaceForwardCommand(owner);
            internal RichEditCommand CreateReplaceAllForwardCommand(TOwner owner) => new ReplaceAllForwardCommand(owner);
            /// <summary>
            /// TabKey, ShiftTabKey and InsertTab are three separate types, so key handling and
            /// plain tab insertion can change independently.
            /// </summary>
            internal RichEditCommand CreateTabKeyCommand(TOwner owner) => new TabKeyCommand(owner);
            internal RichEditCommand CreateShiftTabKeyCommand(TOwner owner) => new ShiftTabKeyCommand(owner);
            internal RichEditCommand CreateInsertTabCommand(TOwner owner) => new InsertTabCommand(owner);
            /// <summary>
            /// The document-level factories (empty document, load, save-as, print and preview) take
            /// only the owner. They receive no file name or printer from this class.
            /// </summary>
            internal RichEditCommand CreateCreateEmptyDocumentCommand(TOwner owner) => new CreateEmptyDocumentCommand(owner);
            internal RichEditCommand CreateLoadDocumentCommand(TOwner owner) => new LoadDocumentCommand(owner);
            internal RichEditCommand CreateSaveDocumentAsCommand(TOwner owner) => new SaveDocumentAsCommand(owner);
            internal RichEditCommand CreatePrintCommand(TOwner owner) => new PrintCommand(owner);
            internal RichEditCommand CreatePrintPreviewCommand(TOwner owner) => new PrintPreviewCommand(owner);
            internal RichEditCommand CreateIncrementIndentCommand(TOwner owner) => new IncrementIndentCommand(owner);
            internal RichEditCommand CreateDecrementIndentCommand(TOwner owner) => new DecrementIndentCommand(owner);
            /// <summary>
            /// Zoom and fit factories each construct a distinct type. No zoom factor is passed in,
            /// so every step size is set inside the command types.
            /// </summary>
            internal RichEditCommand CreateZoomInCommand(TOwner owner) => new ZoomInCommand(owner);
            internal RichEditCommand CreateZoomOutCommand(TOwner owner) => new ZoomOutCommand(owner);
            internal RichEditCommand CreateFitToPageCommand(TOwner owner) => new FitToPageCommand(owner);
            internal RichEditCommand CreateFitWidthCommand(TOwner owner) => new FitWidthCommand(owner);
            internal RichEditCommand CreateFitHeightCommand(TOwner owner) => new FitHeightCommand(owner);
            /// <summary>
            /// InsertPicture and InsertPictureInner are two different types with two factories.
            /// Changing one does not affect the other.
            /// </summary>
            internal RichEditCommand CreateInsertPictureCommand(TOwner owner) => new InsertPictureCommand(owner);
            internal RichEditCommand CreateInsertPictureInnerCommand(TOwner owner) => new InsertPictureInnerCommand(owner);
            internal RichEditCommand CreateToggleSimpleNumberingListCommand(TOwner owner) => new ToggleSimpleNumberingListCommand(owner);
            internal RichEditCommand CreateToggleMultiLevelListCommand(TOwner owner) => new ToggleMultiLevelListCommand(owner);
            internal RichEditCommand CreateToggleBulletedListCommand(TOwner owner) => new ToggleBulletedListCommand(owner);
            internal RichEditCommand CreateClearFormattingCommand(TOwner owner) => new ClearFormattingCommand(owner);
            internal RichEditCommand CreateToggleHiddenTextCommand(TOwner owner) => new ToggleHiddenTextCommand(owner);
            /// <summary>
            /// The field factories cover creating, updating, locking and viewing fields. Every one
            /// builds a separate type from the owner alone, including ToggleFieldLocked alongside
            /// the separate LockField and UnlockField.
            /// </summary>
            internal RichEditCommand CreateCreateFieldCommand(TOwner owner) => new CreateFieldCommand(owner);
            internal RichEditCommand CreateUpdateFieldCommand(TOwner owner) => new UpdateFieldCommand(owner);
            internal RichEditCommand CreateToggleFieldCodesCommand(TOwner owner) => new ToggleFieldCodesCommand(owner);
            internal RichEditCommand CreateToggleFieldLockedCommand(TOwner owner) => new ToggleFieldLockedCommand(owner);
            internal RichEditCommand CreateLockFieldCommand(TOwner owner) => new LockFieldCommand(owner);
            internal RichEditCommand CreateUnlockFieldCommand(TOwner owner) => new UnlockFieldCommand(owner);
            internal RichEditCommand CreateShowInsertMergeFieldFormCommand(TOwner owner) => new ShowInsertMergeFieldFormCommand(owner);
            internal RichEditCommand CreateToggleViewMergedDataCommand(TOwner owner) => new ToggleViewMergedDataCommand(owner);
            internal RichEditCommand CreateShowAllFieldCodesCommand(TOwner owner) => new ShowAllFieldCodesCommand(owner);
            internal RichEditCommand CreateShowAllFieldResultsCommand(TOwner owner) => new ShowAllFieldResultsCommand(owner);
            internal RichEditCommand CreateToggleAllFieldsCommand(TOwner owner) => new ToggleAllFieldsCommand(owner);
            /// <summary>
            /// The ChangeFontName, ChangeDoubleFontSize, ChangeFontSize and ChangeFormatting
            /// factories pass no value to apply. Any new name, size or formatting reaches the
            /// command some other way.
            /// </summary>
            internal RichEditCommand CreateChangeFontNameCommand(TOwner owner) => new ChangeFontNameCommand(owner);
            internal RichEditCommand CreateChangeDoubleFontSizeCommand(TOwner owner) => new ChangeDoubleFontSizeCommand(owner);
            internal RichEditCommand CreateChangeFontSizeCommand(TOwner owner) => new ChangeFontSizeCommand(owner);
            internal RichEditCommand CreateChangeFormattingCommand(TOwner owner) => new ChangeFormattingCommand(owner);
            /// <summary>
            /// The Rtl numbering-list form is its own type rather than a flag on
            /// ShowNumberingListForm, so each needs its own factory.
            /// </summary>
            internal RichEditCommand CreateShowNumberingListFormCommand(TOwner owner) => new ShowNumberingListFormCommand(owner);
            internal RichEditCommand CreateRtlShowNumberingListFormCommand(TOwner owner) => new RtlShowNumberingListFormCommand(owner);
            /// <summary>
            /// Each view switch is a separate command type. This class keeps no record of the
            /// current view.
            /// </summary>
            internal RichEditCommand CreateSwitchToDraftViewCommand(TOwner owner) => new SwitchToDraftViewCommand(owner);
            internal RichEditCommand CreateSwitchToPrintLayoutViewCommand(TOwner owner) => new SwitchToPrintLayoutViewCommand(owner);
            internal RichEditCommand CreateSwitchToSimpleViewCommand(TOwner owner) => new SwitchToSimpleViewCommand(owner);
            internal RichEditCommand CreateEnterKeyCommand(TOwner owner) => new EnterKeyCommand(owner);
            /// <summary>
            /// The header and footer factories (edit, close, go-to, link-to-previous and the
            /// different-first/odd-even toggles) all take just the owner. Any header or footer they
            /// act on is not selected here.
            /// </summary>
            internal RichEditCommand CreateEditPageHeaderCommand(TOwner owner) => new EditPageHeaderCommand(owner);
            internal RichEditCommand CreateEditPageFooterCommand(TOwner owner) => new EditPageFooterCommand(owner);
            internal RichEditCommand CreateClosePageHeaderFooterCommand(TOwner owner) => new ClosePageHeaderFooterCommand(owner);
            internal RichEditCommand CreateGoToPageHeaderCommand(TOwner owner) => new GoToPageHeaderCommand(owner);
            internal RichEditCommand CreateGoToPageFooterCommand(TOwner owner) => new GoToPageFooterCommand(owner);
            internal RichEditCommand CreateToggleHeaderFooterLinkToPreviousCommand(TOwner owner) => new ToggleHeaderFooterLinkToPreviousCommand(owner);
            internal RichEditCommand CreateGoToPreviousPageHeaderFooterCommand(TOwner owner) => new GoToPreviousPageHeaderFooterCommand(owner);
            internal RichEditCommand CreateGoToNextPageHeaderFooterCommand(TOwner owner) => new GoToNextPageHeaderFooterCommand(owner);
            internal RichEditCommand CreateToggleDifferentFirstPageCommand(TOwner owner) => new ToggleDifferentFirstPageCommand(owner);
            internal RichEditCommand CreateToggleDifferentOddAndEvenPagesCommand(TOwner owner) => new ToggleDifferentOddAndEvenPagesCommand(owner);
            /// <summary>
            /// The last two factories follow the same rule as the rest. A command added after them
            /// needs only a line of the same shape with the matching Create-prefixed name.
            /// </summary>
            internal RichEditCommand CreateChangeParagraphLineSpacingCommand(TOwner owner) => new ChangeParagraphLineSpacingCommand(owner);
            internal RichEditCommand CreateShowLineSpacingFormCommand(TOwner owner) => new ShowLineSpacingFormCommand(owner);
        }
    }
}
