/*
 * Base for read-only code viewers, each wrapping one SyntaxEdit docked to fill the control. The
 * constructor configures the editor, then asks the subclass for a highlighter and for
 * autocomplete, syntax, comment and folding handlers through the Create methods. Those overrides
 * therefore run before any subclass constructor body and can rely only on the editor field. Public
 * members mostly forward to the editor, and edits come back out as CodeChanged. Scroll-bar
 * annotation colors for errors and search results come from the skin's Danger and Warning fill
 * colors through a small nested lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Html;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Annotations;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.SyntaxEditor;

namespace CYMENEX.XtraEditors.Internal {
    [ToolboxItem(false)]
    public abstract class CodeViewerBase : XtraUserControl {
        protected readonly SyntaxEdit editor;
        private readonly AnnotationsStyle style;

        /// <summary>
        /// Called from the base constructor, so an override runs before its own class's constructor
        /// body; only the editor field is guaranteed to be assigned by then.
        /// </summary>
        internal abstract SyntaxHighlighterBase CreateHighlighter();
        internal abstract AutocompleteHandlerBase CreateAutocompleteHandler();
        /// <summary>
        /// Returning the default null leaves the editor without a syntax handler, or without a
        /// folding manager, unless a subclass overrides the method.
        /// </summary>
        internal virtual SyntaxHandler CreateSyntaxHandler() { return null; }
        internal virtual SyntaxFoldingManagerBase CreateFoldingManager() { return null; }
        internal abstract CommentHandler CreateCommentHandler();

        public CodeViewerBase() {
            EnableIXtraResizeableControlInterfaceProxy = false;
            editor = new SyntaxEdit();
            // Property changes are wrapped in BeginInit/EndInit so they are applied as one batch.
            editor.Properties.BeginInit();
            editor.Properties.AcceptsTab = true;
            editor.Properties.ReadOnly = true;
            editor.Properties.UseReadOnlyAppearance = false;
            editor.Properties.UseAdvancedMode = DefaultBoolean.True;
            editor.Properties.EndInit();
            // Handlers are created only after the editor exists, because each override passes the
            // editor field to the handler it builds.
            editor.Highlighter = CreateHighlighter();
            editor.AutocompleteHandler = CreateAutocompleteHandler();
            editor.SyntaxHandler = CreateSyntaxHandler();
            editor.CommentHandler = CreateCommentHandler();
            editor.FoldingManager = CreateFoldingManager();
            editor.Dock = DockStyle.Fill;
            editor.Parent = this;
            // Places the caret at the start with an empty selection.
            editor.Select(0, 0);
            editor.Properties.ScrollAnnotationsOptions.ShowErrors = DefaultBoolean.True;

            editor.EditValueChanged += OnEditValueChanged;
            editor.ScrollAnnotationsStyle += Editor_ScrollAnnotationsStyle;
            style = new AnnotationsStyle();
            style.ErrorsColor = CYMENEX.LookAndFeel.DXSkinColors.FillColors.Danger;
            style.SearchResultsColor = CYMENEX.LookAndFeel.DXSkinColors.FillColors.Warning;
        }
        /// <summary>
        /// Replaces the proposed color only for kinds that have an entry; any other kind reads as
        /// Color.Empty, and the editor keeps its own color.
        /// </summary>
        void Editor_ScrollAnnotationsStyle(object sender, SyntaxScrollAnnotationsStyleEventArgs e) {
            var color = style.GetColor(e.Kind);
            if(!color.IsEmpty)
                e.Color = color;
        }
        /// <summary>
        /// Detaches the two editor events that the constructor attached, so the editor stops
        /// calling back into this control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if(disposing) {
                editor.EditValueChanged -= OnEditValueChanged;
                editor.ScrollAnnotationsStyle -= Editor_ScrollAnnotationsStyle;
            }
        }
        /// <summary>
        /// Re-raises editor changes as CodeChanged with this viewer as sender and empty args, so
        /// listeners never see the inner editor.
        /// </summary>
        void OnEditValueChanged(object sender, EventArgs e) {
            if(CodeChanged != null)
                CodeChanged(this, EventArgs.Empty);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text {
            get { return editor.Text; }
            // After the text is replaced, the folding state and document state are reset and
            // highlighting restarts, so all three are rebuilt for the new text instead of carrying
            // over from the old one.
            set {
                editor.Text = value;
                editor.FoldingManager.ResetState();
                editor.ResetDocument();
                editor.StartHighlightUpdate();
            }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly {
            get { return editor.ReadOnly; }
            set { editor.ReadOnly = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BorderStyles BorderStyle {
            get { return editor.BorderStyle; }
            set { editor.BorderStyle = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(ScrollBars.Vertical)]
        public virtual ScrollBars ScrollBars {
            get { return editor.Properties.ScrollBars; }
            set { editor.Properties.ScrollBars = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean ShowLineNumbers {
            get { return editor.ShowLineNumbers; }
            set { editor.ShowLineNumbers = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean ShowIndentGuides {
            get { return editor.ShowIndentGuides; }
            set { editor.ShowIndentGuides = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean AllowCodeFolding {
            get { return editor.AllowCodeFolding; }
            set { editor.AllowCodeFolding = value; }
        }
        public void Undo() {
            editor.Undo();
        }
        public void Redo() {
            editor.Redo();
        }
        /// <summary>
        /// The highlighter receives the errors and marks them; with no highlighter the call does
        /// nothing. ResetErrors clears them by passing null.
        /// </summary>
        public void SetErrors(IEnumerable<DxHtmlException> errors) {
            var h = editor.Highlighter;
            if (h != null)
                h.SetErrors(errors);
        }
        public void ResetErrors() {
            var h = editor.Highlighter;
            if (h != null)
                h.SetErrors(null);
        }
        public void SetHotTrackPosition(int position) {
            editor.HotTrackPosition = position;
        }
        public void NavigateToPosition(int position) {
            editor.SetCaretPosition(position, true);
        }
        /// <summary>
        /// Moves the caret to the end of the current text first, so the paste lands after
        /// everything already there; with 10 characters, for example, the caret goes to position
        /// 10.
        /// </summary>
        public void Append(string text) {
            editor.SetCaretPosition(editor.Text.Length, false);

            editor.InnerEditorPaste(text);
        }
        public event EventHandler CodeChanged;
        /// <summary>
        /// Maps each annotation kind to an override color. Only kinds that were assigned have an
        /// entry, so a kind that was never set reads as Color.Empty.
        /// </summary>
        sealed class AnnotationsStyle {
            readonly Dictionary<ScrollAnnotationKind, Color> colors = new Dictionary<ScrollAnnotationKind, Color>();

            public Color ErrorsColor {
                get { return GetColor(ScrollAnnotationKind.Errors); }
                // Assigning again overwrites the earlier color for that kind.
                set { colors[ScrollAnnotationKind.Errors] = value; }
            }
            public Color SearchResultsColor {
                get { return GetColor(ScrollAnnotationKind.SearchResults); }
                set { colors[ScrollAnnotationKind.SearchResults] = value; }
            }
            public Color GetColor(ScrollAnnotationKind kind) {
                Color result;
                if(!colors.TryGetValue(kind, out result))
                    return Color.Empty;
                return result;
            }
        }
    }
}
