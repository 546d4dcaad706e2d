/*
 * Builds editor command objects on demand. Each internal method takes the owning control, passes
 * it to the constructor of exactly one concrete command type, and returns the new object typed as
 * RichEditCommand. No method reads or writes any state of CommandFactories, so the methods can be
 * called in any order, any number of times, and each call yields a separate instance. Because
 * CommandFactories is a private nested class, only code inside CommandRepositoryHolderBase can
 * reach these methods. TOwner is the same IRichEditControl type that the enclosing generic class
 * was closed over.
 */
namespace CYMENEX.IxriVik.Services.Implementation
{
    using CYMENEX.IxriVik.Commands;
    using CYMENEX.IxriVik.Commands.Internal;
    using CYMENEX.IxriVik.Internal;

#nullable disable
    public abstract partial class CommandRepositoryHolderBase<TCommandRepository, TOwner> where TCommandRepository : class, new() where TOwner : class, IRichEditControl
    {
        private sealed partial class CommandFactories
        {
            /// <summary>
            /// Heading levels 5 through 9 each get their own factory and their own concrete type,
            /// five methods in all, rather than one type that takes the level as an argument. A new
            /// level needs both a type and a method here. Every factory name in this class is
            /// "Create" followed by the exact type name, so keep that pattern.
            /// </summary>
            internal RichEditCommand CreateSetParagraphHeading5LevelCommand(TOwner owner) => new SetParagraphHeading5LevelCommand(owner);
            internal RichEditCommand CreateSetParagraphHeading6LevelCommand(TOwner owner) => new SetParagraphHeading6LevelCommand(owner);
            /// <summary>
            /// The owner is forwarded unchanged and is not checked for null here. What happens with
            /// a null owner depends entirely on the command's constructor.
            /// </summary>
            internal RichEditCommand CreateSetParagraphHeading7LevelCommand(TOwner owner) => new SetParagraphHeading7LevelCommand(owner);
            internal RichEditCommand CreateSetParagraphHeading8LevelCommand(TOwner owner) => new SetParagraphHeading8LevelCommand(owner);
            internal RichEditCommand CreateSetParagraphHeading9LevelCommand(TOwner owner) => new SetParagraphHeading9LevelCommand(owner);
            /// <summary>
            /// Each factory calls only the constructor and no other member of the new object, so
            /// whatever the command does beyond construction happens only when a caller invokes it.
            /// </summary>
            internal RichEditCommand CreateAddParagraphsToTableOfContentsCommand(TOwner owner) => new AddParagraphsToTableOfContentsCommand(owner);
            /// <summary>
            /// The four table-of builders (contents, equations, figures, tables) are distinct types
            /// with identical construction. Choosing among them is up to the caller, not this
            /// class.
            /// </summary>
            internal RichEditCommand CreateInsertTableOfContentsCommand(TOwner owner) => new InsertTableOfContentsCommand(owner);
            internal RichEditCommand CreateInsertTableOfEquationsCommand(TOwner owner) => new InsertTableOfEquationsCommand(owner);
            internal RichEditCommand CreateInsertTableOfFiguresCommand(TOwner owner) => new InsertTableOfFiguresCommand(owner);
            internal RichEditCommand CreateInsertTableOfTablesCommand(TOwner owner) => new InsertTableOfTablesCommand(owner);
            /// <summary>
            /// The placeholder type for the table of figures is separate from
            /// InsertTableOfFiguresCommand, although both are built from the owner alone.
            /// </summary>
            internal RichEditCommand CreateInsertTableOfFiguresPlaceholderCommand(TOwner owner) => new InsertTableOfFiguresPlaceholderCommand(owner);
            /// <summary>
            /// There are three caption factories, for equations, figures and tables, plus
            /// InsertCaptionPlaceholderCommand just below, which is its own type.
            /// </summary>
            internal RichEditCommand CreateInsertEquationsCaptionCommand(TOwner owner) => new InsertEquationsCaptionCommand(owner);
            internal RichEditCommand CreateInsertFiguresCaptionCommand(TOwner owner) => new InsertFiguresCaptionCommand(owner);
            internal RichEditCommand CreateInsertTablesCaptionCommand(TOwner owner) => new InsertTablesCaptionCommand(owner);
            internal RichEditCommand CreateInsertCaptionPlaceholderCommand(TOwner owner) => new InsertCaptionPlaceholderCommand(owner);
            /// <summary>
            /// There are two update factories, for the table of contents and for the table of
            /// figures. No update factory exists here for equations or tables alone.
            /// </summary>
            internal RichEditCommand CreateUpdateTableOfContentsCommand(TOwner owner) => new UpdateTableOfContentsCommand(owner);
            internal RichEditCommand CreateUpdateTableOfFiguresCommand(TOwner owner) => new UpdateTableOfFiguresCommand(owner);
            /// <summary>
            /// Footnote and endnote factories come in matched pairs for insert, next and previous,
            /// six methods in all. Each pair differs only in the constructed type.
            /// </summary>
            internal RichEditCommand CreateInsertFootnoteCommand(TOwner owner) => new InsertFootnoteCommand(owner);
            internal RichEditCommand CreateInsertEndnoteCommand(TOwner owner) => new InsertEndnoteCommand(owner);
            internal RichEditCommand CreateNextFootnoteCommand(TOwner owner) => new NextFootnoteCommand(owner);
            internal RichEditCommand CreateNextEndnoteCommand(TOwner owner) => new NextEndnoteCommand(owner);
            internal RichEditCommand CreatePreviousFootnoteCommand(TOwner owner) => new PreviousFootnoteCommand(owner);
            internal RichEditCommand CreatePreviousEndnoteCommand(TOwner owner) => new PreviousEndnoteCommand(owner);
            /// <summary>
            /// ShowNotesCommand and ShowNoteCommand differ by a single letter but are different
            /// types. Check the name carefully when wiring a caller to either factory.
            /// </summary>
            internal RichEditCommand CreateShowNotesCommand(TOwner owner) => new ShowNotesCommand(owner);
            internal RichEditCommand CreateShowNoteCommand(TOwner owner) => new ShowNoteCommand(owner);
            internal RichEditCommand CreateConvertNoteCommand(TOwner owner) => new ConvertNoteCommand(owner);
            /// <summary>
            /// ShowNotesFormCommand and OpenShowNotesFormCommand are also distinct types, both
            /// built with nothing but the owner.
            /// </summary>
            internal RichEditCommand CreateShowNotesFormCommand(TOwner owner) => new ShowNotesFormCommand(owner);
            internal RichEditCommand CreateOpenShowNotesFormCommand(TOwner owner) => new OpenShowNotesFormCommand(owner);
            internal RichEditCommand CreateNoteOptionsCommand(TOwner owner) => new NoteOptionsCommand(owner);
            internal RichEditCommand CreateNotesNavigationCommand(TOwner owner) => new NotesNavigationCommand(owner);
            /// <summary>
            /// The table autofit group has a placeholder, contents, window and fixed-column-width
            /// factories. The menu variant of the placeholder is created further down and is yet
            /// another separate type.
            /// </summary>
            internal RichEditCommand CreateToggleTableAutoFitPlaceholderCommand(TOwner owner) => new ToggleTableAutoFitPlaceholderCommand(owner);
            internal RichEditCommand CreateToggleTableAutoFitContentsCommand(TOwner owner) => new ToggleTableAutoFitContentsCommand(owner);
            internal RichEditCommand CreateToggleTableAutoFitWindowCommand(TOwner owner) => new ToggleTableAutoFitWindowCommand(owner);
            internal RichEditCommand CreateToggleTableFixedColumnWidthCommand(TOwner owner) => new ToggleTableFixedColumnWidthCommand(owner);
            /// <summary>
            /// The field factories build the update and unlink commands. Neither receives a field
            /// or range here, only the owner.
            /// </summary>
            internal RichEditCommand CreateUpdateFieldsCommand(TOwner owner) => new UpdateFieldsCommand(owner);
            internal RichEditCommand CreateUnlinkFieldsCommand(TOwner owner) => new UnlinkFieldsCommand(owner);
            /// <summary>
            /// This menu variant is a different class from ToggleTableAutoFitPlaceholderCommand.
            /// Returning one in place of the other would still compile, because both come back as
            /// RichEditCommand.
            /// </summary>
            internal RichEditCommand CreateToggleTableAutoFitPlaceholderMenuCommand(TOwner owner) => new ToggleTableAutoFitPlaceholderMenuCommand(owner);
            /// <summary>
            /// There are seven wrap-type factories: square, behind, in front of, through, tight,
            /// top and bottom, and inline. Each names its mode in the type rather than passing it
            /// as a value.
            /// </summary>
            internal RichEditCommand CreateSetFloatingObjectSquareTextWrapTypeCommand(TOwner owner) => new SetFloatingObjectSquareTextWrapTypeCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectBehindTextWrapTypeCommand(TOwner owner) => new SetFloatingObjectBehindTextWrapTypeCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectInFrontOfTextWrapTypeCommand(TOwner owner) => new SetFloatingObjectInFrontOfTextWrapTypeCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectThroughTextWrapTypeCommand(TOwner owner) => new SetFloatingObjectThroughTextWrapTypeCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectTightTextWrapTypeCommand(TOwner owner) => new SetFloatingObjectTightTextWrapTypeCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectTopAndBottomTextWrapTypeCommand(TOwner owner) => new SetFloatingObjectTopAndBottomTextWrapTypeCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectInlineWithTextWrapTypeCommand(TOwner owner) => new SetFloatingObjectInlineWithTextWrapTypeCommand(owner);
            /// <summary>
            /// There are nine alignment factories, one for every pairing of Top, Middle or Bottom
            /// with Left, Center or Right. They are listed row by row from top-left to
            /// bottom-right.
            /// </summary>
            internal RichEditCommand CreateSetFloatingObjectTopLeftAlignmentCommand(TOwner owner) => new SetFloatingObjectTopLeftAlignmentCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectTopCenterAlignmentCommand(TOwner owner) => new SetFloatingObjectTopCenterAlignmentCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectTopRightAlignmentCommand(TOwner owner) => new SetFloatingObjectTopRightAlignmentCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectMiddleLeftAlignmentCommand(TOwner owner) => new SetFloatingObjectMiddleLeftAlignmentCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectMiddleCenterAlignmentCommand(TOwner owner) => new SetFloatingObjectMiddleCenterAlignmentCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectMiddleRightAlignmentCommand(TOwner owner) => new SetFloatingObjectMiddleRightAlignmentCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectBottomLeftAlignmentCommand(TOwner owner) => new SetFloatingObjectBottomLeftAlignmentCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectBottomCenterAlignmentCommand(TOwner owner) => new SetFloatingObjectBottomCenterAlignmentCommand(owner);
            internal RichEditCommand CreateSetFloatingObjectBottomRightAlignmentCommand(TOwner owner) => new SetFloatingObjectBottomRightAlignmentCommand(owner);
            /// <summary>
            /// The Change wrap-type and alignment factories sit beside the fixed-mode ones above.
            /// The wrap-type change also has a separate Menu type.
            /// </summary>
            internal RichEditCommand CreateChangeFloatingObjectTextWrapTypeCommand(TOwner owner) => new ChangeFloatingObjectTextWrapTypeCommand(owner);
            internal RichEditCommand CreateChangeFloatingObjectTextWrapTypeMenuCommand(TOwner owner) => new ChangeFloatingObjectTextWrapTypeMenuCommand(owner);
            internal RichEditCommand CreateChangeFloatingObjectAlignmentCommand(TOwner owner) => new ChangeFloatingObjectAlignmentCommand(owner);
            /// <summary>
            /// The bring-forward set has five factories (placeholder, menu, forward, to front, in
            /// front of text). It is mirrored by five send-backward factories below, where the
            /// placeholder and menu come last instead of first.
            /// </summary>
            internal RichEditCommand CreateFloatingObjectBringForwardPlaceholderCommand(TOwner owner) => new FloatingObjectBringForwardPlaceholderCommand(owner);
            internal RichEditCommand CreateFloatingObjectBringForwardMenuCommand(TOwner owner) => new FloatingObjectBringForwardMenuCommand(owner);
            internal RichEditCommand CreateFloatingObjectBringForwardCommand(TOwner owner) => new FloatingObjectBringForwardCommand(owner);
            internal RichEditCommand CreateFloatingObjectBringToFrontCommand(TOwner owner) => new FloatingObjectBringToFrontCommand(owner);
            internal RichEditCommand CreateFloatingObjectBringInFrontOfTextCommand(TOwner owner) => new FloatingObjectBringInFrontOfTextCommand(owner);
            /// <summary>
            /// Send backward, send to back and send behind text each construct their own type. None
            /// of them shares an instance with the bring-forward commands.
            /// </summary>
            internal RichEditCommand CreateFloatingObjectSendBackwardCommand(TOwner owner) => new FloatingObjectSendBackwardCommand(owner);
            internal RichEditCommand CreateFloatingObjectSendToBackCommand(TOwner owner) => new FloatingObjectSendToBackCommand(owner);
            internal RichEditCommand CreateFloatingObjectSendBehindTextCommand(TOwner owner) => new FloatingObjectSendBehindTextCommand(owner);
            internal RichEditCommand CreateFloatingObjectSendBackwardPlaceholderCommand(TOwner owner) => new FloatingObjectSendBackwardPlaceholderCommand(owner);
            internal RichEditCommand CreateFloatingObjectSendBackwardMenuCommand(TOwner owner) => new FloatingObjectSendBackwardMenuCommand(owner);
            /// <summary>
            /// SelectUpperLevelObjectCommand is built like every other command, from the owner
            /// only, without any current selection passed in.
            /// </summary>
            internal RichEditCommand CreateSelectUpperLevelObjectCommand(TOwner owner) => new SelectUpperLevelObjectCommand(owner);
            /// <summary>
            /// There are three floating-object appearance factories: fill color, outline color and
            /// outline width. The value to apply is not supplied at construction here.
            /// </summary>
            internal RichEditCommand CreateChangeFloatingObjectFillColorCommand(TOwner owner) => new ChangeFloatingObjectFillColorCommand(owner);
            internal RichEditCommand CreateChangeFloatingObjectOutlineColorCommand(TOwner owner) => new ChangeFloatingObjectOutlineColorCommand(owner);
            internal RichEditCommand CreateChangeFloatingObjectOutlineWidthCommand(TOwner owner) => new ChangeFloatingObjectOutlineWidthCommand(owner);
            /// <summary>
            /// The form-showing factories only construct the command. Any form appears, if at all,
            /// only through later use of the returned object.
            /// </summary>
            internal RichEditCommand CreateShowPageMarginsSetupFormCommand(TOwner owner) => new ShowPageMarginsSetupFormCommand(owner);
            internal RichEditCommand CreateShowPagePaperSetupFormCommand(TOwner owner) => new ShowPagePaperSetupFormCommand(owner);
            internal RichEditCommand CreateShowEditStyleFormCommand(TOwner owner) => new ShowEditStyleFormCommand(owner);
            /// <summary>
            /// The text box and floating picture insert factories take no content argument. Only
            /// the owner reaches the constructor.
            /// </summary>
            internal RichEditCommand CreateInsertTextBoxCommand(TOwner owner) => new InsertTextBoxCommand(owner);
            internal RichEditCommand CreateInsertFloatingObjectPictureCommand(TOwner owner) => new InsertFloatingObjectPictureCommand(owner);
            /// <summary>
            /// Paragraph back color and selection shading are two separate command types, even
            /// though both deal with background color.
            /// </summary>
            internal RichEditCommand CreateChangeParagraphBackColorCommand(TOwner owner) => new ChangeParagraphBackColorCommand(owner);
            internal RichEditCommand CreateChangeSelectionShadingCommand(TOwner owner) => new ChangeSelectionShadingCommand(owner);
            internal RichEditCommand CreateShowFloatingObjectLayoutOptionsFormCommand(TOwner owner) => new ShowFloatingObjectLayoutOptionsFormCommand(owner);
            internal RichEditCommand CreateShowTableOptionsFormCommand(TOwner owner) => new ShowTableOptionsFormCommand(owner);
            /// <summary>
            /// Page color and table style change factories follow the same one-line pattern. No
            /// value is fixed at creation.
            /// </summary>
            internal RichEditCommand CreateChangePageColorCommand(TOwner owner) => new ChangePageColorCommand(owner);
            internal RichEditCommand CreateChangeTableStyleCommand(TOwner owner) => new ChangeTableStyleCommand(owner);
            /// <summary>
            /// CapitalizeEachWordCaseCommand is one concrete case type. ChangeCaseCommand, further
            /// down, is created by its own factory.
            /// </summary>
            internal RichEditCommand CreateCapitalizeEachWordCaseCommand(TOwner owner) => new CapitalizeEachWordCaseCommand(owner);
            internal RichEditCommand CreateReplaceInnerCommand(TOwner owner) => new ReplaceInnerCommand(owner);
            /// <summary>
            /// The reviewing group covers view comments, show pane, toggle pane and reviewers, four
            /// types. Show and toggle are distinct classes.
            /// </summary>
            internal RichEditCommand CreateViewCommentsCommand(TOwner owner) => new ViewCommentsCommand(owner);
            internal RichEditCommand CreateShowReviewingPaneCommand(TOwner owner) => new ShowReviewingPaneCommand(owner);
            internal RichEditCommand CreateToggleReviewingPaneCommand(TOwner owner) => new ToggleReviewingPaneCommand(owner);
            internal RichEditCommand CreateReviewersCommand(TOwner owner) => new ReviewersCommand(owner);
            /// <summary>
            /// The New and DeleteOne comment commands each have a paired ContentMenu type. Use
            /// these names as they stand when looking up the types.
            /// </summary>
            internal RichEditCommand CreateNewCommentCommand(TOwner owner) => new NewCommentCommand(owner);
            internal RichEditCommand CreateNewCommentContentMenuCommand(TOwner owner) => new NewCommentContentMenuCommand(owner);
            internal RichEditCommand CreateDeleteOneCommentCommand(TOwner owner) => new DeleteOneCommentCommand(owner);
            internal RichEditCommand CreateDeleteOneCommentContentMenuCommand(TOwner owner) => new DeleteOneCommentContentMenuCommand(owner);
            /// <summary>
            /// Delete-all-shown, delete-all and DeleteCommentCommand are three separate types. A
            /// caller picks the scope by choosing the factory.
            /// </summary>
            internal RichEditCommand CreateDeleteAllCommentsShownCommand(TOwner owner) => new DeleteAllCommentsShownCommand(owner);
            internal RichEditCommand CreateDeleteAllCommentsCommand(TOwner owner) => new DeleteAllCommentsCommand(owner);
            internal RichEditCommand CreateDeleteCommentCommand(TOwner owner) => new DeleteCommentCommand(owner);
            /// <summary>
            /// The comment navigation factories build the previous and next types, a pair matching
            /// the note navigation pairs above.
            /// </summary>
            internal RichEditCommand CreatePreviousCommentCommand(TOwner owner) => new PreviousCommentCommand(owner);
            internal RichEditCommand CreateNextCommentCommand(TOwner owner) => new NextCommentCommand(owner);
            /// <summary>
            /// Overtype and insert text are separate command types. The text itself is not a
            /// constructor argument here.
            /// </summary>
            internal RichEditCommand CreateOvertypeTextCommand(TOwner owner) => new OvertypeTextCommand(owner);
            internal RichEditCommand CreateInsertTextCommand(TOwner owner) => new InsertTextCommand(owner);
            internal RichEditCommand CreateInsertSymbolCommand(TOwner owner) => new InsertSymbolCommand(owner);
            /// <summary>
            /// The hyperlink factories build the open command and the field-removal command, both
            /// from the owner only.
            /// </summary>
            internal RichEditCommand CreateOpenHyperlinkCommand(TOwner owner) => new OpenHyperlinkCommand(owner);
            internal RichEditCommand CreateRemoveHyperlinkFieldCommand(TOwner owner) => new RemoveHyperlinkFieldCommand(owner);
            /// <summary>
            /// The six table-style option toggles pair rows with columns: first, last and banded
            /// for each.
            /// </summary>
            internal RichEditCommand CreateToggleFirstRowCommand(TOwner owner) => new ToggleFirstRowCommand(owner);
            internal RichEditCommand CreateToggleLastRowCommand(TOwner owner) => new ToggleLastRowCommand(owner);
            internal RichEditCommand CreateToggleBandedRowsCommand(TOwner owner) => new ToggleBandedRowsCommand(owner);
            internal RichEditCommand CreateToggleFirstColumnCommand(TOwner owner) => new ToggleFirstColumnCommand(owner);
            internal RichEditCommand CreateToggleLastColumnCommand(TOwner owner) => new ToggleLastColumnCommand(owner);
            internal RichEditCommand CreateToggleBandedColumnsCommand(TOwner owner) => new ToggleBandedColumnsCommand(owner);
            /// <summary>
            /// There are five spelling-related factories, from repeated-word deletion through
            /// misspelling replacement. No word or suggestion is passed at construction.
            /// </summary>
            internal RichEditCommand CreateDeleteRepeatedWordCommand(TOwner owner) => new DeleteRepeatedWordCommand(owner);
            internal RichEditCommand CreateIgnoreMisspellingCommand(TOwner owner) => new IgnoreMisspellingCommand(owner);
            internal RichEditCommand CreateIgnoreAllMisspellingsCommand(TOwner owner) => new IgnoreAllMisspellingsCommand(owner);
            internal RichEditCommand CreateAddWordToDictionaryCommand(TOwner owner) => new AddWordToDictionaryCommand(owner);
            internal RichEditCommand CreateReplaceMisspellingCommand(TOwner owner) => new ReplaceMisspellingCommand(owner);
            /// <summary>
            /// The three CommandGroup types are returned as RichEditCommand like the plain
            /// commands, so each must convert to that type for these lines to compile.
            /// </summary>
            internal RichEditCommand CreateToolsFloatingPictureCommandGroup(TOwner owner) => new ToolsFloatingPictureCommandGroup(owner);
            internal RichEditCommand CreateToolsTableCommandGroup(TOwner owner) => new ToolsTableCommandGroup(owner);
            internal RichEditCommand CreateToolsHeaderFooterCommandGroup(TOwner owner) => new ToolsHeaderFooterCommandGroup(owner);
            internal RichEditCommand CreateChangeCaseCommand(TOwner owner) => new ChangeCaseCommand(owner);
            /// <summary>
            /// DeleteNonEmptySelectionCommand is constructed without checking the selection. Any
            /// emptiness rule belongs to the command itself.
            /// </summary>
            internal RichEditCommand CreateDeleteNonEmptySelectionCommand(TOwner owner) => new DeleteNonEmptySelectionCommand(owner);
            /// <summary>
            /// The IME undo and reset-merging factories share the same bare construction as every
            /// other method in this class.
            /// </summary>
            internal RichEditCommand CreateImeUndoCommand(TOwner owner) => new ImeUndoCommand(owner);
            internal RichEditCommand CreateResetMergingCommand(TOwner owner) => new ResetMergingCommand(owner);
            /// <summary>
            /// The inline picture resize and rotate factories are two separate types. No size or
            /// angle is supplied here.
            /// </summary>
            internal RichEditCommand CreateResizeInlinePictureCommand(TOwner owner) => new ResizeInlinePictureCommand(owner);
            internal RichEditCommand CreateRotateInlinePictureCommand(TOwner owner) => new RotateInlinePictureCommand(owner);
            internal RichEditCommand CreateShowTOCFormCommand(TOwner owner) => new ShowTOCFormCommand(owner);
            /// <summary>
            /// The language factories build change-language, show-language-form and no-proof
            /// commands as three separate types.
            /// </summary>
            internal RichEditCommand CreateChangeLanguageCommand(TOwner owner) => new ChangeLanguageCommand(owner);
            internal RichEditCommand CreateShowLanguageFormCommand(TOwner owner) => new ShowLanguageFormCommand(owner);
            internal RichEditCommand CreateChangeNoProofCommand(TOwner owner) => new ChangeNoProofCommand(owner);
            internal RichEditCommand CreateShowBorderShadingFormCommand(TOwner owner) => new ShowBorderShadingFormCommand(owner);
            /// <summary>
            /// There are four indent factories: decrement and increment for the paragraph left
            /// indent, and the same pair for numeration indent.
            /// </summary>
            internal RichEditCommand CreateDecrementParagraphLeftIndentCommand(TOwner owner) => new DecrementParagraphLeftIndentCommand(owner);
            internal RichEditCommand CreateIncrementParagraphLeftIndentCommand(TOwner owner) => new IncrementParagraphLeftIndentCommand(owner);
            internal RichEditCommand CreateDecrementNumerationParagraphIndentCommand(TOwner owner) => new DecrementNumerationParagraphIndentCommand(owner);
            internal RichEditCommand CreateIncrementNumerationParagraphIndentCommand(TOwner owner) => new IncrementNumerationParagraphIndentCommand(owner);
            /// <summary>
            /// There are three drag factories: copy, move and copy external. Each is a distinct
            /// type with no dragged data passed in.
            /// </summary>
            internal RichEditCommand CreateDragCopyContentCommand(TOwner owner) => new DragCopyContentCommand(owner);
            internal RichEditCommand CreateDragMoveContentCommand(TOwner owner) => new DragMoveContentCommand(owner);
            internal RichEditCommand CreateDragCopyExternalContentCommand(TOwner owner) => new DragCopyExternalContentCommand(owner);
            /// <summary>
            /// The table style factories cover new, show form and delete, each a separate class
            /// built from the owner.
            /// </summary>
            internal RichEditCommand CreateNewTableStyleCommand(TOwner owner) => new NewTableStyleCommand(owner);
            internal RichEditCommand CreateShowTableStyleFormCommand(TOwner owner) => new ShowTableStyleFormCommand(owner);
            internal RichEditCommand CreateDeleteTableStyleCommand(TOwner owner) => new DeleteTableStyleCommand(owner);
            /// <summary>
            /// There are five Rtl-prefixed factories for indents and list toggles. Each constructs
            /// its own Rtl type.
            /// </summary>
            internal RichEditCommand CreateRtlIncrementIndentCommand(TOwner owner) => new RtlIncrementIndentCommand(owner);
            internal RichEditCommand CreateRtlDecrementIndentCommand(TOwner owner) => new RtlDecrementIndentCommand(owner);
            internal RichEditCommand CreateRtlToggleSimpleNumberingListCommand(TOwner owner) => new RtlToggleSimpleNumberingListCommand(owner);
            internal RichEditCommand CreateRtlToggleMultiLevelListCommand(TOwner owner) => new RtlToggleMultiLevelListCommand(owner);
            internal RichEditCommand CreateRtlToggleBulletedListCommand(TOwner owner) => new RtlToggleBulletedListCommand(owner);
            /// <summary>
            /// There are seven paragraph alignment factories, from the Arabic justify group through
            /// Thai distribute. The group type and the plain Arabic justify type are distinct.
            /// </summary>
            internal RichEditCommand CreateToggleParagraphAlignmentArabicJustifyGroupCommand(TOwner owner) => new ToggleParagraphAlignmentArabicJustifyGroupCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentArabicJustifyCommand(TOwner owner) => new ToggleParagraphAlignmentArabicJustifyCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentJustifyLowCommand(TOwner owner) => new ToggleParagraphAlignmentJustifyLowCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentJustifyMediumCommand(TOwner owner) => new ToggleParagraphAlignmentJustifyMediumCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentJustifyHighCommand(TOwner owner) => new ToggleParagraphAlignmentJustifyHighCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentDistributeCommand(TOwner owner) => new ToggleParagraphAlignmentDistributeCommand(owner);
            internal RichEditCommand CreateToggleParagraphAlignmentThaiDistributeCommand(TOwner owner) => new ToggleParagraphAlignmentThaiDistributeCommand(owner);
            /// <summary>
            /// This pair uses the abbreviation Prev, unlike the Previous used for notes and
            /// comments. Match the exact type name when calling.
            /// </summary>
            internal RichEditCommand CreateNextChangeCommand(TOwner owner) => new NextChangeCommand(owner);
            internal RichEditCommand CreatePrevChangeCommand(TOwner owner) => new PrevChangeCommand(owner);
            /// <summary>
            /// There are four accept factories: accept and move to next, accept current, accept
            /// all, and accept all shown. A caller chooses the scope only by which factory it
            /// calls.
            /// </summary>
            internal RichEditCommand CreateAcceptAndMoveToNextChangeCommand(TOwner owner) => new AcceptAndMoveToNextChangeCommand(owner);
            internal RichEditCommand CreateAcceptCurrentChangeCommand(TOwner owner) => new AcceptCurrentChangeCommand(owner);
            internal RichEditCommand CreateAcceptAllChangesCommand(TOwner owner) => new AcceptAllChangesCommand(owner);
            internal RichEditCommand CreateAcceptAllChangesShownCommand(TOwner owner) => new AcceptAllChangesShownCommand(owner);
        }
    }
}
