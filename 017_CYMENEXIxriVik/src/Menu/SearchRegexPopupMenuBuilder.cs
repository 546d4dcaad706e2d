/*
 * Builds popup menus for a rich edit control: two regex helper menus whose items insert pattern
 * fragments through an edit adapter, and submenus whose header comes from a command. The regex
 * builders wrap each fragment and caption in an InsertRegexItemCommand bound to the control and
 * the stored adapter, then pass it to the base AddMenuItem. RichEditSubmenuBuilder lets the base
 * create the menu, then asks a command for the menu's id, caption and visibility. The table-insert
 * builder is one such submenu, filled with five table commands taken from the inner control.
 */
namespace CYMENEX.IxriVik.Menu
{
    #region SearchRegexPopupMenuBuilder
    /// <summary>
    /// Menu for the search field: each item pairs a localized caption id with the literal regex
    /// text it inserts.
    /// </summary>
    public class SearchRegexPopupMenuBuilder : RichEditMenuBuilder
    {
        /// <summary>
        /// Target that every inserted fragment goes to; set once in the constructor and shared by
        /// all items this builder creates.
        /// </summary>
        readonly CYMENEX.IxriVik.Commands.Internal.IButtonEditAdapter edit;
        public SearchRegexPopupMenuBuilder(IRichEditControl control, 
            CYMENEX.Utils.Menu.IMenuBuilderUIFactory<CYMENEX.IxriVik.Commands.RichEditCommand, CYMENEX.IxriVik.Commands.RichEditCommandId> uiFactory, 
            CYMENEX.IxriVik.Commands.Internal.IButtonEditAdapter edit)
            : base(control, uiFactory)
        {
            // Rejecting null here means no InsertRegexItemCommand is ever built without a target.
            CYMENEX.Utils.Guard.ArgumentNotNull(edit, "edit");
            this.edit = edit;
        }
        /// <summary>
        /// Adds fifteen items in four groups. Setting BeginGroup on the returned item starts a new
        /// group at "^", "[ ]" and "\w".
        /// </summary>
        public override void PopulatePopupMenu(CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> menu)
        {
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_AnySingleCharacter, ".");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_ZeroOrMore, "*");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_OneOrMore, "+");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_BeginningOfLine, "^").BeginGroup = true;
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_EndOfLine, "$");
            // Beginning and end of word both insert the same "\b", since a word boundary matches
            // on either side of a word; only their captions differ.
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_BeginningOfWord, "\\b");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_EndOfWord, "\\b");
            // The bracket and parenthesis items insert their text exactly as written here, spaces
            // included.
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_AnyOneCharacterInTheSet, "[ ]").BeginGroup = true;
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_AnyOneCharacterNotInTheSet, "[^]");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_Or, "|");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_EscapeSpecialCharacter, "\\");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_TagExpression, "( )");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_WordCharacter, "\\w").BeginGroup = true;
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_SpaceOrTab, "\\s");
            AddMenuItem(menu, CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_Integer, "\\d");
        }
        /// <summary>
        /// Returns the created item so PopulatePopupMenu can set BeginGroup on it; virtual so a
        /// subclass can change how items are built.
        /// </summary>
        protected internal virtual CYMENEX.Utils.Menu.IDXMenuItem<CYMENEX.IxriVik.Commands.RichEditCommandId> AddMenuItem(CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> menu, CYMENEX.IxriVik.Localization.IxriVikStringId captionStringId, string insertStr)
        {
            CYMENEX.IxriVik.Commands.Internal.InsertRegexItemCommand command = new CYMENEX.IxriVik.Commands.Internal.InsertRegexItemCommand(this.Control, edit, captionStringId, insertStr);
            return AddMenuItem(menu, command);
        }
    }
    #endregion
    #region ReplaceRegexPopupMenuBuilder
    /// <summary>
    /// Menu for the replace field: its items insert references to numbered captured groups rather
    /// than pattern syntax.
    /// </summary>
    public class ReplaceRegexPopupMenuBuilder : RichEditMenuBuilder
    {
        readonly CYMENEX.IxriVik.Commands.Internal.IButtonEditAdapter edit;
        public ReplaceRegexPopupMenuBuilder(IRichEditControl control, 
            CYMENEX.Utils.Menu.IMenuBuilderUIFactory<CYMENEX.IxriVik.Commands.RichEditCommand, CYMENEX.IxriVik.Commands.RichEditCommandId> uiFactory, 
            CYMENEX.IxriVik.Commands.Internal.IButtonEditAdapter edit)
            : base(control, uiFactory)
        {
            CYMENEX.Utils.Guard.ArgumentNotNull(edit, "edit");
            this.edit = edit;
        }
        public override void PopulatePopupMenu(CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> menu)
        {
            // Runs for i = 1 to 9, giving nine items; group 0 is not offered. For i = 3 the
            // localized caption is formatted with 3 and the item inserts "$3".
            for (int i = 1; i < 10; i++)
            {
                string caption = string.Format(CYMENEX.IxriVik.Localization.IxriVikLocalizer.GetString(CYMENEX.IxriVik.Localization.IxriVikStringId.FindAndReplaceForm_TaggedExpression), i);
                AddMenuItem(menu, caption, string.Format("${0}", i));
            }
        }
        /// <summary>
        /// Unlike the search builder's overload, this takes a caption that is already formatted,
        /// because each caption embeds its group number.
        /// </summary>
        protected internal virtual CYMENEX.Utils.Menu.IDXMenuItem<CYMENEX.IxriVik.Commands.RichEditCommandId> AddMenuItem(CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> menu, string caption, string insertStr)
        {
            CYMENEX.IxriVik.Commands.Internal.InsertRegexItemCommand command = new CYMENEX.IxriVik.Commands.Internal.InsertRegexItemCommand(this.Control, edit, caption, insertStr);
            return AddMenuItem(menu, command);
        }
    }
    #endregion
    #region RichEditSubmenuBuilder
    /// <summary>
    /// Base for submenus whose own id, caption and visibility mirror a single command, chosen by
    /// CommandId.
    /// </summary>
    public abstract class RichEditSubmenuBuilder : RichEditMenuBuilder
    {
        /// <summary>
        /// Id that Control.CreateCommand is asked for first; CreateSpecificCommand is only the
        /// fallback.
        /// </summary>
        protected abstract CYMENEX.IxriVik.Commands.RichEditCommandId CommandId { get; }
        protected abstract CYMENEX.IxriVik.Commands.RichEditCommand CreateSpecificCommand();
        protected RichEditSubmenuBuilder(IRichEditControl control, CYMENEX.Utils.Menu.IMenuBuilderUIFactory<CYMENEX.IxriVik.Commands.RichEditCommand, CYMENEX.IxriVik.Commands.RichEditCommandId> uiFactory)
            : base(control, uiFactory)
        {
        }
        public override CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> CreatePopupMenu()
        {
            CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> menu = base.CreatePopupMenu();
            // The base may return no menu; state is applied only to a menu that exists.
            if (menu != null)
                UpdateMenuState(menu);
            return menu;
        }
        public override CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> CreateSubMenu()
        {
            // Same as CreatePopupMenu, so a submenu is labelled and shown or hidden the same way
            // as a top-level popup.
            CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> menu = base.CreateSubMenu();
            if (menu != null)
                UpdateMenuState(menu);
            return menu;
        }
        protected internal CYMENEX.IxriVik.Commands.RichEditCommand CreateCommand()
        {
            // The "as" cast yields null when the control returns nothing or a command of another
            // type, and then the subclass's own command is used.
            CYMENEX.IxriVik.Commands.RichEditCommand command = this.Control.CreateCommand(CommandId) as CYMENEX.IxriVik.Commands.RichEditCommand;
            return command ?? CreateSpecificCommand();
        }
        /// <summary>
        /// Builds a fresh command on each call, lets it fill a default UI state, then copies only
        /// id, caption and Visible onto the menu; the state's other fields are not copied.
        /// </summary>
        void UpdateMenuState(CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> menu)
        {
            CYMENEX.IxriVik.Commands.RichEditCommand command = CreateCommand();
            CYMENEX.Utils.Commands.ICommandUIState state = command.CreateDefaultCommandUIState();
            command.UpdateUIState(state);
            menu.Id = command.Id;
            menu.Caption = command.MenuCaption;
            menu.Visible = state.Visible;
        }
    }
    public class RichEditTableInsertSubmenuBuilder : RichEditSubmenuBuilder
    {
        public RichEditTableInsertSubmenuBuilder(IRichEditControl control, CYMENEX.Utils.Menu.IMenuBuilderUIFactory<CYMENEX.IxriVik.Commands.RichEditCommand, CYMENEX.IxriVik.Commands.RichEditCommandId> uiFactory)
            : base(control, uiFactory)
        {
        }
        /// <summary>
        /// The id looked up first when labelling this submenu; InsertTableElementMenuCommand is
        /// built only if the control returns no RichEditCommand for it.
        /// </summary>
        protected override CYMENEX.IxriVik.Commands.RichEditCommandId CommandId { get { return CYMENEX.IxriVik.Commands.RichEditCommandId.InsertTableElement; } }
        protected override CYMENEX.IxriVik.Commands.RichEditCommand CreateSpecificCommand()
        {
            return new CYMENEX.IxriVik.Commands.InsertTableElementMenuCommand(this.Control);
        }
        /// <summary>
        /// Adds five items: columns left and right, rows above and below, then the insert-cells
        /// form. Their commands come from the inner control, not from Control.CreateCommand as
        /// CreateCommand does.
        /// </summary>
        public override void PopulatePopupMenu(CYMENEX.Utils.Menu.IDXPopupMenu<CYMENEX.IxriVik.Commands.RichEditCommandId> menu)
        {
            CYMENEX.IxriVik.Internal.InnerRichEditControl innerControl = this.Control.InnerControl;
            AddMenuItem(menu, innerControl.CreateCommand(CYMENEX.IxriVik.Commands.RichEditCommandId.InsertTableColumnToTheLeft));
            AddMenuItem(menu, innerControl.CreateCommand(CYMENEX.IxriVik.Commands.RichEditCommandId.InsertTableColumnToTheRight));
            AddMenuItem(menu, innerControl.CreateCommand(CYMENEX.IxriVik.Commands.RichEditCommandId.InsertTableRowAbove));
            AddMenuItem(menu, innerControl.CreateCommand(CYMENEX.IxriVik.Commands.RichEditCommandId.InsertTableRowBelow));
            AddMenuItem(menu, innerControl.CreateCommand(CYMENEX.IxriVik.Commands.RichEditCommandId.ShowInsertTableCellsForm));
        }
    }
    #endregion
}
