/*
 * Code viewer for HTML templates that plugs HTML highlighter, autocomplete, syntax, folding and
 * comment handlers into the base editor. The base constructor has already created these handlers,
 * so this constructor can hook their events, and Dispose unhooks the same set. The viewer
 * re-raises the handlers' internal events as its own ClassValueClick, GenerateClass and
 * EditHtmlImages, with the viewer as sender. A HasEvents query tells the handlers which of those
 * three events currently have subscribers. The Set methods pass autocomplete lists through, and
 * GetClasses reads the classes the highlighter finds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.XtraEditors.SyntaxEditor;

namespace CYMENEX.XtraEditors.Internal {
    [ToolboxItem(false)]
    public sealed class HtmlCodeViewer : CodeViewerBase {
        public HtmlCodeViewer() {
            // The as-casts skip subscription when the created handler is not of the HTML type.
            var autocompleteHandler = editor.AutocompleteHandler as HtmlAutocompleteHandler;
            if(autocompleteHandler != null) {
                // One HasEvents handler serves both the autocomplete handler and the syntax
                // handler.
                autocompleteHandler.HasEvents += HtmlCodeViewer_HasEvents;
                autocompleteHandler.GenerateClass += HtmlCodeViewer_CreateClass;
                autocompleteHandler.EditHtmlImages += HtmlCodeViewer_EditHtmlImages;
            }
            var syntaxHandler = editor.SyntaxHandler as HtmlSyntaxHandler;
            if(syntaxHandler != null) {
                syntaxHandler.HasEvents += HtmlCodeViewer_HasEvents;
                syntaxHandler.ClassValueClick += HtmlCodeViewer_ClassValueClick;
            }
        }

        /// <summary>
        /// Removes exactly the handlers attached in the constructor, before base disposal, so the
        /// internal handlers stop calling back into this viewer.
        /// </summary>
        protected override void Dispose(bool disposing) {
            var autocompleteHandler = editor.AutocompleteHandler as HtmlAutocompleteHandler;
            if(autocompleteHandler != null) {
                autocompleteHandler.HasEvents -= HtmlCodeViewer_HasEvents;
                autocompleteHandler.GenerateClass -= HtmlCodeViewer_CreateClass;
                autocompleteHandler.EditHtmlImages -= HtmlCodeViewer_EditHtmlImages;
            }
            var syntaxHandler = editor.SyntaxHandler as HtmlSyntaxHandler;
            if(syntaxHandler != null) {
                syntaxHandler.HasEvents -= HtmlCodeViewer_HasEvents;
                syntaxHandler.ClassValueClick -= HtmlCodeViewer_ClassValueClick;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reports which public events have at least one subscriber. For example, if only
        /// ClassValueClick is subscribed, HasClassValueClick is true and the other two flags are
        /// false.
        /// </summary>
        void HtmlCodeViewer_HasEvents(object sender, HtmlSyntaxHasEventsEventArgs e) {
            e.HasEditHtmlImages = EditHtmlImages != null;
            e.HasClassValueClick = ClassValueClick != null;
            e.HasGenerateClass = GenerateClass != null;
        }

        public event HtmlSyntaxElementClickEventHandler ClassValueClick;
        /// <summary>
        /// Passes the handler's args on unchanged but replaces the sender with this viewer; nothing
        /// is raised when there are no subscribers.
        /// </summary>
        void HtmlCodeViewer_ClassValueClick(object sender, HtmlSyntaxElementClickEventArgs e) {
            if(ClassValueClick != null)
                ClassValueClick(this, e);
        }
        public event HtmlAutocompleteGenerateClassEventHandler GenerateClass;
        /// <summary>
        /// Bound to the autocomplete handler's GenerateClass event and re-raised as this viewer's
        /// GenerateClass.
        /// </summary>
        void HtmlCodeViewer_CreateClass(object sender, HtmlAutocompleteGenerateClassEventEventArgs e) {
            if(GenerateClass != null)
                GenerateClass(this, e);
        }
        public event EventHandler EditHtmlImages;
        void HtmlCodeViewer_EditHtmlImages(object sender, EventArgs e) {
            if(EditHtmlImages != null)
                EditHtmlImages(this, e);
        }

        internal override SyntaxHighlighterBase CreateHighlighter() {
            return new HtmlMarkupHighlighter(editor);
        }
        internal override AutocompleteHandlerBase CreateAutocompleteHandler() {
            return new HtmlAutocompleteHandler(editor);
        }
        internal override SyntaxHandler CreateSyntaxHandler() {
            return new HtmlSyntaxHandler(editor);
        }
        internal override SyntaxFoldingManagerBase CreateFoldingManager() {
            return new HtmlFoldingManager(editor);
        }
        internal override CommentHandler CreateCommentHandler() {
            return new HtmlCommentHandler(editor);
        }

        [DefaultValue("")]
        public string Template {
            get { return Text; }
            set { Text = value; }
        }
        
        /// <summary>
        /// Each Set method forwards to the HTML autocomplete handler and does nothing if the
        /// handler is of another type.
        /// </summary>
        public void SetAvailableStyles(IEnumerable<string> styles) {
            var autocompleteHandler = editor.AutocompleteHandler as HtmlAutocompleteHandler;
            if(autocompleteHandler != null)
                autocompleteHandler.SetAvailableStyles(styles);
        }

        public void SetAvailableFields(IEnumerable<string> fields) {
            var autocompleteHandler = editor.AutocompleteHandler as HtmlAutocompleteHandler;
            if(autocompleteHandler != null)
                autocompleteHandler.SetAvailableFields(fields);
        }

        public void SetAvailableRepositoryItems(IEnumerable<string> names) {
            var autocompleteHandler = editor.AutocompleteHandler as HtmlAutocompleteHandler;
            if(autocompleteHandler != null)
                autocompleteHandler.SetAvailableRepositoryItems(names);
        }

        public void SetAvailableHtmlImages(object htmlImages) {
            var autocompleteHandler = editor.AutocompleteHandler as HtmlAutocompleteHandler;
            if(autocompleteHandler != null)
                autocompleteHandler.SetAvailableImages(htmlImages);
        }
        /// <summary>
        /// Returns the classes the HTML highlighter extracts from the current text, or an empty
        /// dictionary when the highlighter is not an HtmlMarkupHighlighter.
        /// </summary>
        public Dictionary<string, List<int>> GetClasses() {
            var result = new Dictionary<string, List<int>>();
            var highlighter = editor.Highlighter as HtmlMarkupHighlighter;
            if(highlighter != null)
                return highlighter.GetClasses(editor.Text);
            return result;
        }
    }
}
