/*
 * Supplies one factory method per rich-edit command type. Each method takes the owner control,
 * converts it to IRichEditControl and returns a newly built command typed as RichEditCommand. The
 * methods share no state and read no fields of the CommandCreators instance, so they can be called
 * in any order and any number of times. Each call yields a separate object. Because every method
 * has the same shape, taking a TOwner and returning a RichEditCommand, any of them can be bound to
 * a Func<TOwner, RichEditCommand> delegate. That lets a caller keep creators in a table and pick
 * one without naming the concrete command class.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Internal;
namespace CYMENEX.IxriVik.Services.Implementation {
    public abstract partial class CommandRepositoryHolderBase<TCommandRepository, TOwner> where TCommandRepository : class, new() where TOwner : class, IRichEditControl {
        private sealed partial class CommandCreators {
            /// <summary>
            /// Every creator follows this pattern. The owner is passed through unchanged, and the
            /// constraint TOwner : class, IRichEditControl makes the cast to IRichEditControl a
            /// reference conversion that cannot fail. A null owner stays null after the cast, and
            /// no argument check is made here, so null handling rests with the command's
            /// constructor. Spacing commands start the list: this line and the next create the two
            /// add-spacing commands, for before and after a paragraph.
            /// </summary>
            internal RichEditCommand CreateAddSpacingBeforeParagraphCommand(TOwner owner) => new AddSpacingBeforeParagraphCommand((IRichEditControl)owner);
            internal RichEditCommand CreateAddSpacingAfterParagraphCommand(TOwner owner) => new AddSpacingAfterParagraphCommand((IRichEditControl)owner);
            /// <summary>
            /// The remove-spacing creators mirror the two above with the same before/after split.
            /// Each returns its own command type, so swapping a before creator for an after one
            /// changes which class is built, not just a flag.
            /// </summary>
            internal RichEditCommand CreateRemoveSpacingBeforeParagraphCommand(TOwner owner) => new RemoveSpacingBeforeParagraphCommand((IRichEditControl)owner);
            internal RichEditCommand CreateRemoveSpacingAfterParagraphCommand(TOwner owner) => new RemoveSpacingAfterParagraphCommand((IRichEditControl)owner);
            /// <summary>
            /// Page orientation: portrait and landscape each have their own fixed command class.
            /// The section-orientation creator two lines down builds a third, separate type, and
            /// all three receive the same owner reference.
            /// </summary>
            internal RichEditCommand CreateSetPortraitPageOrientationCommand(TOwner owner) => new SetPortraitPageOrientationCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetLandscapePageOrientationCommand(TOwner owner) => new SetLandscapePageOrientationCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeSectionPageOrientationCommand(TOwner owner) => new ChangeSectionPageOrientationCommand((IRichEditControl)owner);
            /// <summary>
            /// Margins and paper kind each get a general section command here. The paper kind one
            /// also has a placeholder variant, which is a distinct class and must be created
            /// through its own method rather than by reusing the non-placeholder result.
            /// </summary>
            internal RichEditCommand CreateChangeSectionPageMarginsCommand(TOwner owner) => new ChangeSectionPageMarginsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeSectionPaperKindCommand(TOwner owner) => new ChangeSectionPaperKindCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeSectionPaperKindPlaceholderCommand(TOwner owner) => new ChangeSectionPaperKindPlaceholderCommand((IRichEditControl)owner);
            /// <summary>
            /// Four preset margin creators follow, normal, narrow, moderate and wide, with one
            /// class per preset. Adding a preset means adding a command class and a matching
            /// creator with the same TOwner-in, RichEditCommand-out shape.
            /// </summary>
            internal RichEditCommand CreateSetNormalSectionPageMarginsCommand(TOwner owner) => new SetNormalSectionPageMarginsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetNarrowSectionPageMarginsCommand(TOwner owner) => new SetNarrowSectionPageMarginsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetModerateSectionPageMarginsCommand(TOwner owner) => new SetModerateSectionPageMarginsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetWideSectionPageMarginsCommand(TOwner owner) => new SetWideSectionPageMarginsCommand((IRichEditControl)owner);
            /// <summary>
            /// Table insertion starts with three creators: the plain insert command, a menu command
            /// and an inner command, each its own type. Callers get a new instance every time, so
            /// any state one of them holds is not shared with another.
            /// </summary>
            internal RichEditCommand CreateInsertTableCommand(TOwner owner) => new InsertTableCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertTableElementMenuCommand(TOwner owner) => new InsertTableElementMenuCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertTableInnerCommand(TOwner owner) => new InsertTableInnerCommand((IRichEditControl)owner);
            /// <summary>
            /// Row insertion comes as a below/above pair; the column pair, left and right, appears
            /// further down and is built the same way.
            /// </summary>
            internal RichEditCommand CreateInsertTableRowBelowCommand(TOwner owner) => new InsertTableRowBelowCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertTableRowAboveCommand(TOwner owner) => new InsertTableRowAboveCommand((IRichEditControl)owner);
            /// <summary>
            /// The delete-rows menu command here is a different type from the
            /// DeleteTableRowsCommand created further down. The same menu and non-menu split recurs
            /// for columns, merging, the delete-cells form, the split-cells form and the table
            /// properties form.
            /// </summary>
            internal RichEditCommand CreateDeleteTableRowsMenuCommand(TOwner owner) => new DeleteTableRowsMenuCommand((IRichEditControl)owner);
            /// <summary>
            /// Merging has a menu command and a merge-cells command. Both are constructed from the
            /// owner alone; no cell range or other argument is passed in here.
            /// </summary>
            internal RichEditCommand CreateMergeTableElementMenuCommand(TOwner owner) => new MergeTableElementMenuCommand((IRichEditControl)owner);
            internal RichEditCommand CreateMergeTableCellsCommand(TOwner owner) => new MergeTableCellsCommand((IRichEditControl)owner);
            /// <summary>
            /// Page number and page count field insertion are separate command types; neither
            /// creator takes a field format or position.
            /// </summary>
            internal RichEditCommand CreateInsertPageNumberFieldCommand(TOwner owner) => new InsertPageNumberFieldCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertPageCountFieldCommand(TOwner owner) => new InsertPageCountFieldCommand((IRichEditControl)owner);
            /// <summary>
            /// Spell checking has a toggle for checking as you type and a command for a full check,
            /// both bound to the owner in the same way.
            /// </summary>
            internal RichEditCommand CreateToggleSpellCheckAsYouTypeCommand(TOwner owner) => new ToggleSpellCheckAsYouTypeCommand((IRichEditControl)owner);
            internal RichEditCommand CreateCheckSpellingCommand(TOwner owner) => new CheckSpellingCommand((IRichEditControl)owner);
            /// <summary>
            /// Data-record navigation creators are listed as next, previous, last, first. Their
            /// order in this class has no effect, since each method is independent and creates its
            /// command on demand.
            /// </summary>
            internal RichEditCommand CreateNextDataRecordCommand(TOwner owner) => new NextDataRecordCommand((IRichEditControl)owner);
            internal RichEditCommand CreatePreviousDataRecordCommand(TOwner owner) => new PreviousDataRecordCommand((IRichEditControl)owner);
            internal RichEditCommand CreateLastDataRecordCommand(TOwner owner) => new LastDataRecordCommand((IRichEditControl)owner);
            internal RichEditCommand CreateFirstDataRecordCommand(TOwner owner) => new FirstDataRecordCommand((IRichEditControl)owner);
            /// <summary>
            /// Mail-merge save-as comes first, then the two merge-field insertion creators, plain
            /// and placeholder. As elsewhere, the placeholder command is its own class.
            /// </summary>
            internal RichEditCommand CreateMailMergeSaveDocumentAsCommand(TOwner owner) => new MailMergeSaveDocumentAsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertMergeFieldCommand(TOwner owner) => new InsertMergeFieldCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertMergeFieldPlaceholderCommand(TOwner owner) => new InsertMergeFieldPlaceholderCommand((IRichEditControl)owner);
            /// <summary>
            /// Split table is a standalone command, separate from the split-cells form commands
            /// created further down.
            /// </summary>
            internal RichEditCommand CreateSplitTableCommand(TOwner owner) => new SplitTableCommand((IRichEditControl)owner);
            /// <summary>
            /// Eleven border creators run from here to the inside-vertical one. They are a
            /// placeholder, an all-borders toggle and a reset, then toggles for outside, inside,
            /// left, right, top, bottom, inside horizontal and inside vertical, each a separate
            /// class.
            /// </summary>
            internal RichEditCommand CreateChangeTableBordersPlaceholderCommand(TOwner owner) => new ChangeTableBordersPlaceholderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsAllBordersCommand(TOwner owner) => new ToggleTableCellsAllBordersCommand((IRichEditControl)owner);
            internal RichEditCommand CreateResetTableCellsBordersCommand(TOwner owner) => new ResetTableCellsBordersCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsOutsideBorderCommand(TOwner owner) => new ToggleTableCellsOutsideBorderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsInsideBorderCommand(TOwner owner) => new ToggleTableCellsInsideBorderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsLeftBorderCommand(TOwner owner) => new ToggleTableCellsLeftBorderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsRightBorderCommand(TOwner owner) => new ToggleTableCellsRightBorderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsTopBorderCommand(TOwner owner) => new ToggleTableCellsTopBorderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomBorderCommand(TOwner owner) => new ToggleTableCellsBottomBorderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsInsideHorizontalBorderCommand(TOwner owner) => new ToggleTableCellsInsideHorizontalBorderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsInsideVerticalBorderCommand(TOwner owner) => new ToggleTableCellsInsideVerticalBorderCommand((IRichEditControl)owner);
            /// <summary>
            /// Column insertion to the left and to the right, built like the row below/above pair.
            /// </summary>
            internal RichEditCommand CreateInsertTableColumnToTheLeftCommand(TOwner owner) => new InsertTableColumnToTheLeftCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertTableColumnToTheRightCommand(TOwner owner) => new InsertTableColumnToTheRightCommand((IRichEditControl)owner);
            /// <summary>
            /// Three font colour creators, for foreground, back colour and highlight colour, each a
            /// distinct command type.
            /// </summary>
            internal RichEditCommand CreateChangeFontColorCommand(TOwner owner) => new ChangeFontColorCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeFontBackColorCommand(TOwner owner) => new ChangeFontBackColorCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeFontHighlightColorCommand(TOwner owner) => new ChangeFontHighlightColorCommand((IRichEditControl)owner);
            /// <summary>
            /// The current border repository item has three settings, each with its own command:
            /// colour, line style and line thickness.
            /// </summary>
            internal RichEditCommand CreateChangeCurrentBorderRepositoryItemColorCommand(TOwner owner) => new ChangeCurrentBorderRepositoryItemColorCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeCurrentBorderRepositoryItemLineStyleCommand(TOwner owner) => new ChangeCurrentBorderRepositoryItemLineStyleCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeCurrentBorderRepositoryItemLineThicknessCommand(TOwner owner) => new ChangeCurrentBorderRepositoryItemLineThicknessCommand((IRichEditControl)owner);
            /// <summary>
            /// Cell shading and whole-table deletion are plain single-command creators.
            /// </summary>
            internal RichEditCommand CreateChangeTableCellsShadingCommand(TOwner owner) => new ChangeTableCellsShadingCommand((IRichEditControl)owner);
            internal RichEditCommand CreateDeleteTableCommand(TOwner owner) => new DeleteTableCommand((IRichEditControl)owner);
            /// <summary>
            /// The insert-cells form command; the delete-cells form and its menu variant are
            /// created by separate methods.
            /// </summary>
            internal RichEditCommand CreateShowInsertTableCellsFormCommand(TOwner owner) => new ShowInsertTableCellsFormCommand((IRichEditControl)owner);
            /// <summary>
            /// Zoom and go-to-page; a ZoomPercentCommand creator appears later as a separate type.
            /// </summary>
            internal RichEditCommand CreateZoomCommand(TOwner owner) => new ZoomCommand((IRichEditControl)owner);
            internal RichEditCommand CreateGoToPageCommand(TOwner owner) => new GoToPageCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowDeleteTableCellsFormCommand(TOwner owner) => new ShowDeleteTableCellsFormCommand((IRichEditControl)owner);
            /// <summary>
            /// Column and row deletion as non-menu commands, plus a delete-table placeholder; the
            /// menu variants are created by separate methods.
            /// </summary>
            internal RichEditCommand CreateDeleteTableColumnsCommand(TOwner owner) => new DeleteTableColumnsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateDeleteTableRowsCommand(TOwner owner) => new DeleteTableRowsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateDeleteTablePlaceholderCommand(TOwner owner) => new DeleteTablePlaceholderCommand((IRichEditControl)owner);
            /// <summary>
            /// Cell content alignment: this placeholder is followed by 27 toggles. They form a 3 by
            /// 3 grid, top, middle and bottom rows crossed with left, center and right, repeated
            /// three times: unrotated, Rotate90 and Rotate270. For example, the bottom-right
            /// Rotate270 toggle is the 27th and last.
            /// </summary>
            internal RichEditCommand CreateChangeTableCellsContentAlignmentPlaceholderCommand(TOwner owner) => new ChangeTableCellsContentAlignmentPlaceholderCommand((IRichEditControl)owner);
            /// <summary>
            /// First block of nine, unrotated: top row left, center and right, then the middle row,
            /// then the bottom row.
            /// </summary>
            internal RichEditCommand CreateToggleTableCellsTopLeftAlignmentCommand(TOwner owner) => new ToggleTableCellsTopLeftAlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsTopCenterAlignmentCommand(TOwner owner) => new ToggleTableCellsTopCenterAlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsTopRightAlignmentCommand(TOwner owner) => new ToggleTableCellsTopRightAlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleLeftAlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleLeftAlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleCenterAlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleCenterAlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleRightAlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleRightAlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomLeftAlignmentCommand(TOwner owner) => new ToggleTableCellsBottomLeftAlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomCenterAlignmentCommand(TOwner owner) => new ToggleTableCellsBottomCenterAlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomRightAlignmentCommand(TOwner owner) => new ToggleTableCellsBottomRightAlignmentCommand((IRichEditControl)owner);
            /// <summary>
            /// Second block of nine, the Rotate90 variants, in the same top-to-bottom,
            /// left-to-right order as the unrotated block.
            /// </summary>
            internal RichEditCommand CreateToggleTableCellsTopLeftRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsTopLeftRotate90AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsTopCenterRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsTopCenterRotate90AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsTopRightRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsTopRightRotate90AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleLeftRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleLeftRotate90AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleCenterRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleCenterRotate90AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleRightRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleRightRotate90AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomLeftRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsBottomLeftRotate90AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomCenterRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsBottomCenterRotate90AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomRightRotate90AlignmentCommand(TOwner owner) => new ToggleTableCellsBottomRightRotate90AlignmentCommand((IRichEditControl)owner);
            /// <summary>
            /// Third block of nine, the Rotate270 variants, again in the same order, so each grid
            /// position has exactly three toggle classes.
            /// </summary>
            internal RichEditCommand CreateToggleTableCellsTopLeftRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsTopLeftRotate270AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsTopCenterRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsTopCenterRotate270AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsTopRightRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsTopRightRotate270AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleLeftRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleLeftRotate270AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleCenterRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleCenterRotate270AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsMiddleRightRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsMiddleRightRotate270AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomLeftRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsBottomLeftRotate270AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomCenterRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsBottomCenterRotate270AlignmentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTableCellsBottomRightRotate270AlignmentCommand(TOwner owner) => new ToggleTableCellsBottomRightRotate270AlignmentCommand((IRichEditControl)owner);
            /// <summary>
            /// Six text direction creators: horizontal, vertical, rotate-all 90, rotate-all 270 and
            /// rotate-Asian 270, then a placeholder.
            /// </summary>
            internal RichEditCommand CreateChangeTableCellsHorizontalTextDirectionCommand(TOwner owner) => new ChangeTableCellsHorizontalTextDirectionCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeTableCellsVerticalTextDirectionCommand(TOwner owner) => new ChangeTableCellsVerticalTextDirectionCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeTableCellsRotateAll90TextDirectionCommand(TOwner owner) => new ChangeTableCellsRotateAll90TextDirectionCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeTableCellsRotateAll270TextDirectionCommand(TOwner owner) => new ChangeTableCellsRotateAll270TextDirectionCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeTableCellsRotateAsian270TextDirectionCommand(TOwner owner) => new ChangeTableCellsRotateAsian270TextDirectionCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeTableCellsTextDirectionPlaceholderCommand(TOwner owner) => new ChangeTableCellsTextDirectionPlaceholderCommand((IRichEditControl)owner);
            /// <summary>
            /// Context menu item variants exist here for only three of those directions:
            /// horizontal, rotate-all 90 and rotate-all 270. Each is a separate class from its
            /// non-menu counterpart.
            /// </summary>
            internal RichEditCommand CreateChangeTableCellsHorizontalTextDirectionContextMenuItemCommand(TOwner owner) => new ChangeTableCellsHorizontalTextDirectionContextMenuItemCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeTableCellsRotateAll90TextDirectionContextMenuItemCommand(TOwner owner) => new ChangeTableCellsRotateAll90TextDirectionContextMenuItemCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeTableCellsRotateAll270TextDirectionContextMenuItemCommand(TOwner owner) => new ChangeTableCellsRotateAll270TextDirectionContextMenuItemCommand((IRichEditControl)owner);
            /// <summary>
            /// Zoom percent, a distinct type from the plain ZoomCommand above.
            /// </summary>
            internal RichEditCommand CreateZoomPercentCommand(TOwner owner) => new ZoomPercentCommand((IRichEditControl)owner);
            /// <summary>
            /// The split-cells form and its menu variant, two separate classes.
            /// </summary>
            internal RichEditCommand CreateShowSplitTableCellsFormCommand(TOwner owner) => new ShowSplitTableCellsFormCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowSplitTableCellsFormMenuCommand(TOwner owner) => new ShowSplitTableCellsFormMenuCommand((IRichEditControl)owner);
            /// <summary>
            /// Section column layout: one, two and three column presets plus a placeholder, four
            /// creators of the same shape. The column count is fixed by the type, not passed as an
            /// argument.
            /// </summary>
            internal RichEditCommand CreateSetSectionOneColumnCommand(TOwner owner) => new SetSectionOneColumnCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetSectionTwoColumnsCommand(TOwner owner) => new SetSectionTwoColumnsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetSectionThreeColumnsCommand(TOwner owner) => new SetSectionThreeColumnsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetSectionColumnsPlaceholderCommand(TOwner owner) => new SetSectionColumnsPlaceholderCommand((IRichEditControl)owner);
            /// <summary>
            /// Selection of table columns, a cell and a row; whole-table selection and its
            /// placeholder come further down.
            /// </summary>
            internal RichEditCommand CreateSelectTableColumnsCommand(TOwner owner) => new SelectTableColumnsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSelectTableCellCommand(TOwner owner) => new SelectTableCellCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSelectTableRowCommand(TOwner owner) => new SelectTableRowCommand((IRichEditControl)owner);
            /// <summary>
            /// Document protection, encryption and unprotection are three separate commands. None
            /// of these creators takes a password or other argument; each receives only the owner.
            /// </summary>
            internal RichEditCommand CreateProtectDocumentCommand(TOwner owner) => new ProtectDocumentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateEncryptDocumentCommand(TOwner owner) => new EncryptDocumentCommand((IRichEditControl)owner);
            internal RichEditCommand CreateUnprotectDocumentCommand(TOwner owner) => new UnprotectDocumentCommand((IRichEditControl)owner);
            /// <summary>
            /// Text case: upper case, lower case, toggle and a placeholder.
            /// </summary>
            internal RichEditCommand CreateMakeTextUpperCaseCommand(TOwner owner) => new MakeTextUpperCaseCommand((IRichEditControl)owner);
            internal RichEditCommand CreateMakeTextLowerCaseCommand(TOwner owner) => new MakeTextLowerCaseCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleTextCaseCommand(TOwner owner) => new ToggleTextCaseCommand((IRichEditControl)owner);
            internal RichEditCommand CreateChangeTextCasePlaceholderCommand(TOwner owner) => new ChangeTextCasePlaceholderCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSelectTableCommand(TOwner owner) => new SelectTableCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSelectTablePlaceholderCommand(TOwner owner) => new SelectTablePlaceholderCommand((IRichEditControl)owner);
            /// <summary>
            /// Menu variants for the delete-cells form and for column deletion, paired with the
            /// non-menu creators above.
            /// </summary>
            internal RichEditCommand CreateShowDeleteTableCellsFormMenuCommand(TOwner owner) => new ShowDeleteTableCellsFormMenuCommand((IRichEditControl)owner);
            internal RichEditCommand CreateDeleteTableColumnsMenuCommand(TOwner owner) => new DeleteTableColumnsMenuCommand((IRichEditControl)owner);
            /// <summary>
            /// View toggles for table grid lines and for the horizontal and vertical rulers.
            /// </summary>
            internal RichEditCommand CreateToggleShowTableGridLinesCommand(TOwner owner) => new ToggleShowTableGridLinesCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleShowHorizontalRulerCommand(TOwner owner) => new ToggleShowHorizontalRulerCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleShowVerticalRulerCommand(TOwner owner) => new ToggleShowVerticalRulerCommand((IRichEditControl)owner);
            /// <summary>
            /// Line numbering: a general section change command, then presets for none, continuous,
            /// restart on new page and restart on new section.
            /// </summary>
            internal RichEditCommand CreateChangeSectionLineNumberingCommand(TOwner owner) => new ChangeSectionLineNumberingCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetSectionLineNumberingNoneCommand(TOwner owner) => new SetSectionLineNumberingNoneCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetSectionLineNumberingContinuousCommand(TOwner owner) => new SetSectionLineNumberingContinuousCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetSectionLineNumberingRestartNewPageCommand(TOwner owner) => new SetSectionLineNumberingRestartNewPageCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetSectionLineNumberingRestartNewSectionCommand(TOwner owner) => new SetSectionLineNumberingRestartNewSectionCommand((IRichEditControl)owner);
            /// <summary>
            /// Hyphenation: an options command, a form, document-wide none and automatic settings,
            /// and insertion of a hyphen or a non-breaking hyphen.
            /// </summary>
            internal RichEditCommand CreateChangeHyphenationOptionsCommand(TOwner owner) => new ChangeHyphenationOptionsCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowHyphenationFormCommand(TOwner owner) => new ShowHyphenationFormCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetHyphenateDocumentNoneCommand(TOwner owner) => new SetHyphenateDocumentNoneCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetHyphenateDocumentAutomaticCommand(TOwner owner) => new SetHyphenateDocumentAutomaticCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertHyphenCommand(TOwner owner) => new InsertHyphenCommand((IRichEditControl)owner);
            internal RichEditCommand CreateInsertNonBreakingHyphenCommand(TOwner owner) => new InsertNonBreakingHyphenCommand((IRichEditControl)owner);
            /// <summary>
            /// Per-paragraph toggles to suppress line numbers and to suppress hyphenation, each a
            /// separate class.
            /// </summary>
            internal RichEditCommand CreateToggleParagraphSuppressLineNumbersCommand(TOwner owner) => new ToggleParagraphSuppressLineNumbersCommand((IRichEditControl)owner);
            internal RichEditCommand CreateToggleParagraphSuppressHyphenationCommand(TOwner owner) => new ToggleParagraphSuppressHyphenationCommand((IRichEditControl)owner);
            /// <summary>
            /// Form commands for line numbering, page setup, columns setup, document properties,
            /// paste special, and table properties with its menu variant.
            /// </summary>
            internal RichEditCommand CreateShowLineNumberingFormCommand(TOwner owner) => new ShowLineNumberingFormCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowPageSetupFormCommand(TOwner owner) => new ShowPageSetupFormCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowColumnsSetupFormCommand(TOwner owner) => new ShowColumnsSetupFormCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowDocumentPropertiesFormCommand(TOwner owner) => new ShowDocumentPropertiesFormCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowPasteSpecialFormCommand(TOwner owner) => new ShowPasteSpecialFormCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowTablePropertiesFormCommand(TOwner owner) => new ShowTablePropertiesFormCommand((IRichEditControl)owner);
            internal RichEditCommand CreateShowTablePropertiesFormMenuCommand(TOwner owner) => new ShowTablePropertiesFormMenuCommand((IRichEditControl)owner);
            /// <summary>
            /// Outline level: increment and decrement, then body text and heading levels 1 to 4,
            /// seven creators in all. A heading level beyond 4 would need its own command class and
            /// creator, since the level is fixed by the type, not passed as an argument.
            /// </summary>
            internal RichEditCommand CreateIncrementParagraphOutlineLevelCommand(TOwner owner) => new IncrementParagraphOutlineLevelCommand((IRichEditControl)owner);
            internal RichEditCommand CreateDecrementParagraphOutlineLevelCommand(TOwner owner) => new DecrementParagraphOutlineLevelCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetParagraphBodyTextLevelCommand(TOwner owner) => new SetParagraphBodyTextLevelCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetParagraphHeading1LevelCommand(TOwner owner) => new SetParagraphHeading1LevelCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetParagraphHeading2LevelCommand(TOwner owner) => new SetParagraphHeading2LevelCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetParagraphHeading3LevelCommand(TOwner owner) => new SetParagraphHeading3LevelCommand((IRichEditControl)owner);
            internal RichEditCommand CreateSetParagraphHeading4LevelCommand(TOwner owner) => new SetParagraphHeading4LevelCommand((IRichEditControl)owner);
        }
    }
}
