/*
 * A fluent builder that collects every editor option into one RichEditSettings object and renders
 * it as HTML. The constructor creates that object and one sub-builder for each settings section,
 * handing each the matching part of Settings, so configure callbacks edit the shared object
 * directly. Simple setters write values straight into Settings, the On* methods store client-side
 * handler text, and Open records where the document comes from. WriteTo reads the settings only at
 * render time, so every configuring call must come before the builder is written to the page.
 */
using System;
using System.IO;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using CYMENEX.AspNetCore.Common.Builders;
using CYMENEX.AspNetCore.Office;
using CYMENEX.AspNetCore.RichEdit.Internal;

namespace CYMENEX.AspNetCore.RichEdit
{
    public class RichEditBuilder:IHtmlContent
    {
        /// <summary>
        /// Reused by each WriteTo call and cleared first, so rendering more than once does not
        /// repeat the markup.
        /// </summary>
        private readonly HtmlContentBuilder htmlContentBuilder = new HtmlContentBuilder();
        /// <summary>
        /// The PDF and printing builders are protected fields rather than get-only properties, so a
        /// derived class can assign them.
        /// </summary>
        protected PdfSettingsBuilder PdfSettingsBuilder;
        protected PrintingSettingsBuilder PrintingSettingsBuilder;

        protected IHtmlHelper HtmlHelper { get; }
        /// <summary>
        /// The one settings object that all sub-builders and setters write into and that
        /// RenderHelper serializes.
        /// </summary>
        protected RichEditSettings Settings { get; }
        protected RichEditRibbonSettingsBuilder RibbonSettingsBuilder { get; }
        protected FieldsSettingsBuilder FieldsSettingsBuilder { get; }
        protected RangePermissionsSettingsBuilder RangePermissionsSettingsBuilder { get; }
        protected AuthenticationSettingsBuilder AuthenticationSettingsBuilder { get; }
        protected BookmarksSettingsBuilder BookmarksSettingsBuilder { get; }
        protected AutoCorrectSettingsBuilder AutoCorrectSettingsBuilder { get; }
        protected ViewsSettingsBuilder ViewsSettingsBuilder { get; }
        protected MailMergeSettingsBuilder MailMergeSettingsBuilder { get; }
        protected FontsSettingsBuilder FontSettingsBuilder { get; }
        protected SearchSettingsBuilder SearchSettingsBuilder { get; }

        protected ConfirmOnLosingChangesBuilder ConfirmOnLosingChangesBuilder { get; }
        protected SpellCheckBuilder SpellCheckBuilder { get; }
        protected ContextMenuBuilder ContextMenuBuilder { get; }

        /// <summary>
        /// Leaves the name null. Without a later Name call, the div gets no id and the script looks
        /// up an element with an empty id.
        /// </summary>
        public RichEditBuilder(IHtmlHelper htmlHelper): this(htmlHelper, null)
        {
        }

        public RichEditBuilder(IHtmlHelper htmlHelper, string name)
        {
            HtmlHelper = htmlHelper;
            // Settings must exist before the sub-builders are created, because each one is handed
            // a section taken from it.
            Settings = new RichEditSettings()
            {
                Name = name
            };
            RibbonSettingsBuilder = new RichEditRibbonSettingsBuilder(Settings.Ribbon);
            FieldsSettingsBuilder = new FieldsSettingsBuilder(Settings.Fields);
            RangePermissionsSettingsBuilder = new RangePermissionsSettingsBuilder(Settings.RangePermissions);
            AuthenticationSettingsBuilder = new AuthenticationSettingsBuilder(Settings.Authentication);
            BookmarksSettingsBuilder = new BookmarksSettingsBuilder(Settings.Bookmarks);
            AutoCorrectSettingsBuilder = new AutoCorrectSettingsBuilder(Settings.AutoCorrect);
            // The views builder creates its own nested builders for the simple and print layout
            // sections at this point.
            ViewsSettingsBuilder = new ViewsSettingsBuilder(Settings.View);
            MailMergeSettingsBuilder = new MailMergeSettingsBuilder(Settings.MailMerge);
            // The font builder is given both the font section and the ribbon section.
            FontSettingsBuilder = new FontsSettingsBuilder(Settings.Fonts, Settings.Ribbon);
            PdfSettingsBuilder = new PdfSettingsBuilder(Settings.Pdf);
            SearchSettingsBuilder = new SearchSettingsBuilder(Settings.Search);
            PrintingSettingsBuilder = new PrintingSettingsBuilder(Settings.Printing);
            ConfirmOnLosingChangesBuilder = new ConfirmOnLosingChangesBuilder(Settings.ConfirmOnLosingChanges);
            SpellCheckBuilder = new SpellCheckBuilder(Settings.SpellCheck);
            ContextMenuBuilder = new ContextMenuBuilder(Settings.ContextMenu);
        }

        /// <summary>
        /// The name becomes both the div id and the window property that holds the client instance.
        /// </summary>
        public RichEditBuilder Name(string name)
        {
            Settings.Name = name;
            return this;
        }

        public RichEditBuilder Width(string width)
        {
            Settings.Width = width;
            return this;
        }

        /// <summary>
        /// Integers are treated as pixels, so 600 becomes "600px". The string overload passes
        /// values such as "100%" through unchanged.
        /// </summary>
        public RichEditBuilder Width(int width)
        {
            Settings.Width = $"{width}px";
            return this;
        }

        public RichEditBuilder Height(string height)
        {
            Settings.Height = height;
            return this;
        }

        /// <summary>
        /// Uses the same pixel conversion as Width, so 400 becomes "400px".
        /// </summary>
        public RichEditBuilder Height(int height)
        {
            Settings.Height = $"{height}px";
            return this;
        }

        /// <summary>
        /// Written as the div's class attribute after HTML encoding; a null or empty value leaves
        /// the attribute out.
        /// </summary>
        public RichEditBuilder CssClassName(string cssClassName)
        {
            Settings.CssClassName = cssClassName;
            return this;
        }

        public RichEditBuilder ReadOnly(bool value)
        {
            Settings.ReadOnly = value;
            return this;
        }

        public RichEditBuilder Unit(Unit unit)
        {
            Settings.Unit = unit;
            return this;
        }
        
        /// <summary>
        /// The URL is stored as given, with no validation or encoding here.
        /// </summary>
        public RichEditBuilder ExportUrl(string url) {
            Settings.ExportUrl = url;
            return this;
        }

        /// <summary>
        /// Copied into a nonce attribute on the inline script tag so that a Content Security Policy
        /// can allow the script; an empty value leaves the attribute out.
        /// </summary>
        public RichEditBuilder Nonce(string nonce) {
            Settings.Nonce = nonce;
            return this;
        }

        /// <summary>
        /// The callback runs at once against the shared ribbon builder, so its changes reach
        /// Settings immediately and repeated calls edit the same settings; a null callback throws.
        /// </summary>
        public RichEditBuilder Ribbon(Action<RichEditRibbonSettingsBuilder> configure)
        {
            configure(RibbonSettingsBuilder);
            return this;
        }

        public RichEditBuilder Fields(Action<FieldsSettingsBuilder> configure)
        {
            configure(FieldsSettingsBuilder);
            return this;
        }

        public RichEditBuilder RangePermissions(Action<RangePermissionsSettingsBuilder> configure)
        {
            configure(RangePermissionsSettingsBuilder);
            return this;
        }

        public RichEditBuilder Authentication(Action<AuthenticationSettingsBuilder> configure)
        {
            configure(AuthenticationSettingsBuilder);
            return this;
        }

        public RichEditBuilder Bookmarks(Action<BookmarksSettingsBuilder> configure)
        {
            configure(BookmarksSettingsBuilder);
            return this;
        }

        public RichEditBuilder AutoCorrect(Action<AutoCorrectSettingsBuilder> configure)
        {
            configure(AutoCorrectSettingsBuilder);
            return this;
        }
      
        public RichEditBuilder Views(Action<ViewsSettingsBuilder> configure)
        {
            configure(ViewsSettingsBuilder);
            return this;
        }

        public RichEditBuilder MailMerge(Action<MailMergeSettingsBuilder> configure)
        {
            configure(MailMergeSettingsBuilder);
            return this;
        }

        public RichEditBuilder Fonts(Action<FontsSettingsBuilder> configure)
        {
            configure(FontSettingsBuilder);
            return this;
        }

        public RichEditBuilder Pdf(Action<PdfSettingsBuilder> configure)
        {
            configure(PdfSettingsBuilder);
            return this;
        }

        public RichEditBuilder Search(Action<SearchSettingsBuilder> configure)
        {
            configure(SearchSettingsBuilder);
            return this;
        }
        
        public RichEditBuilder Printing(Action<PrintingSettingsBuilder> configure)
        {
            configure(PrintingSettingsBuilder);
            return this;
        }

        public RichEditBuilder ConfirmOnLosingChanges(Action<ConfirmOnLosingChangesBuilder> configure) {
            configure(ConfirmOnLosingChangesBuilder);
            return this;
        }
        
        public RichEditBuilder SpellCheck(Action<SpellCheckBuilder> configure) {
            configure(SpellCheckBuilder);
            return this;
        }

        public RichEditBuilder ContextMenu(Action<ContextMenuBuilder> configure) {
            configure(ContextMenuBuilder);
            return this;
        }

        /// <summary>
        /// Each On* method stores a script expression, such as a function name or a function
        /// literal. At render time it is declared as a constant before the editor is created, so it
        /// must be valid script. A null or empty string emits no handler, and a later call replaces
        /// an earlier one.
        /// </summary>
        public RichEditBuilder OnDocumentLoaded(string callback)
        {
            Settings.Events.DocumentLoaded = callback;
            return this;
        }

        public RichEditBuilder OnDocumentFormatted(string callback)
        {
            Settings.Events.DocumentFormatted = callback;
            return this;
        }
        public RichEditBuilder OnDocumentChanged(string callback)
        {
            Settings.Events.DocumentChanged = callback;
            return this;
        }
        public RichEditBuilder OnActiveSubDocumentChanged(string callback)
        {
            Settings.Events.ActiveSubDocumentChanged = callback;
            return this;
        }
        public RichEditBuilder OnPointerDown(string callback)
        {
            Settings.Events.PointerDown = callback;
            return this;
        }
        public RichEditBuilder OnPointerUp(string callback)
        {
            Settings.Events.PointerUp = callback;
            return this;
        }
        public RichEditBuilder OnHyperlinkClick(string callback)
        {
            Settings.Events.HyperlinkClick = callback;
            return this;
        }
        public RichEditBuilder OnKeyDown(string callback)
        {
            Settings.Events.KeyDown = callback;
            return this;
        }
        public RichEditBuilder OnKeyUp(string callback)
        {
            Settings.Events.KeyUp = callback;
            return this;
        }
        public RichEditBuilder OnContentInserted(string callback)
        {
            Settings.Events.ContentInserted = callback;
            return this;
        }
        public RichEditBuilder OnContentRemoved(string callback)
        {
            Settings.Events.ContentRemoved = callback;
            return this;
        }
        public RichEditBuilder OnCharacterPropertiesChanged(string callback)
        {
            Settings.Events.CharacterPropertiesChanged = callback;
            return this;
        }
        public RichEditBuilder OnParagraphPropertiesChanged(string callback)
        {
            Settings.Events.ParagraphPropertiesChanged = callback;
            return this;
        }
        public RichEditBuilder OnAutoCorrect(string callback)
        {
            Settings.Events.AutoCorrect = callback;
            return this;
        }
        public RichEditBuilder OnSelectionChanged(string callback)
        {
            Settings.Events.SelectionChanged = callback;
            return this;
        }
        public RichEditBuilder OnGotFocus(string callback)
        {
            Settings.Events.GotFocus = callback;
            return this;
        }
        public RichEditBuilder OnLostFocus(string callback)
        {
            Settings.Events.LostFocus = callback;
            return this;
        }
        public RichEditBuilder OnSaving(string callback)
        {
            Settings.Events.Saving = callback;
            return this;
        }
        public RichEditBuilder OnSaved(string callback)
        {
            Settings.Events.Saved = callback;
            return this;
        }
        public RichEditBuilder OnPdfExporting(string callback)
        {
            Settings.Events.PdfExporting = callback;
            return this;
        }
        public RichEditBuilder OnPdfExported(string callback)
        {
            Settings.Events.PdfExported = callback;
            return this;
        }
        public RichEditBuilder OnCalculateDocumentVariable(string callback)
        {
            Settings.Events.CalculateDocumentVariable = callback;
            return this;
        }
        /// <summary>
        /// The asynchronous variant has its own property, so it can be set alongside the
        /// synchronous one.
        /// </summary>
        public RichEditBuilder OnCalculateDocumentVariableAsync(string callback)
        {
            Settings.Events.CalculateDocumentVariableAsync = callback;
            return this;
        }
        public RichEditBuilder OnCustomCommandExecuted(string callback)
        {
            Settings.Events.CustomCommandExecuted = callback;
            return this;
        }
        public RichEditBuilder OnContextMenuShowing(string callback)
        {
            Settings.Events.ContextMenuShowing = callback;
            return this;
        }
        public RichEditBuilder OnCommandStateChanged(string callback)
        {
            Settings.Events.CommandStateChanged = callback;
            return this;
        }
        /// <summary>
        /// Init is handled like the other events: its constant's name is placed in the options
        /// passed to the editor constructor.
        /// </summary>
        public RichEditBuilder OnInit(string callback)
        {
            Settings.Events.Init = callback;
            return this;
        }

        /// <summary>
        /// The document name is the file-name part of the path, so docs/report.docx gives
        /// report.docx; the format is not changed.
        /// </summary>
        public RichEditBuilder Open(string filePath)
        {
            Settings.Document.FilePath = filePath;
            Settings.Document.Name = Path.GetFileName(filePath);
            return this;
        }
        /// <summary>
        /// Same as the single-argument form, but it also sets the format explicitly.
        /// </summary>
        public RichEditBuilder Open(string filePath, DocumentFormat format)
        {
            Settings.Document.FilePath = filePath;
            Settings.Document.Name = Path.GetFileName(filePath);
            Settings.Document.Format = format;
            return this;
        }
        /// <summary>
        /// The accessor is stored here, not called. documentName defaults to null and overwrites
        /// any name set earlier.
        /// </summary>
        public RichEditBuilder Open(Func<Stream> contentAccessorByStream, DocumentFormat format, string documentName = null)
        {
            Settings.Document.ContentAccessorByStream = contentAccessorByStream;
            Settings.Document.Format = format;
            Settings.Document.Name = documentName;
            return this;
        }
        /// <summary>
        /// Works like the stream overload but stores an accessor that returns a byte array.
        /// </summary>
        public RichEditBuilder Open(Func<byte[]> contentAccessorByBytes, DocumentFormat format, string documentName = null)
        {
            Settings.Document.ContentAccessorByBytes = contentAccessorByBytes;
            Settings.Document.Format = format;
            Settings.Document.Name = documentName;
            return this;
        }

        /// <summary>
        /// The div is written first and the script second, because the script looks the div up by
        /// id when it runs, so the element must already be in the page.
        /// </summary>
        public void WriteTo(TextWriter writer, HtmlEncoder encoder)
        {
            // Clearing discards the output of any earlier WriteTo, so the markup appears only
            // once.
            htmlContentBuilder.Clear();
            string html = RenderHelper.GenerateHtmlElement(Settings);
            // Rendering the script changes Settings.Events, replacing the handler text with the
            // generated constant names.
            string jsObj = RenderHelper.GetScriptElement(Settings);

            htmlContentBuilder.AppendHtmlLine(html);
            htmlContentBuilder.AppendHtmlLine(jsObj);

            // Both parts were added as HTML, so they are written without being encoded again.
            htmlContentBuilder.WriteTo(writer, encoder);
        }
    }
}
