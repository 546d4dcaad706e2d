/*
 * Defines a document model for printing that turns off automatic document property updates,
 * header/footer and section capabilities, RTF theme export and floating tables. It also makes the
 * printing provider the source for URI streams. Every CreateNew overload yields the same kind of
 * model at the screen DPI with this model's theme use copied over. Export models copy several
 * layout, theme and RTF settings from the source model. The provider maps a URI to a path and
 * fetches it through the web provider only if the static-resource access settings accept it.
 */
using CYMENEX.Office;
using CYMENEX.Office.Services;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.Security.Resources;
using CYMENEX.Utils;
using CYMENEX.Utils.Url;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.XtraPrinting.Native.RichText {
    public class SimpleDocumentModel : DocumentModel {
        public SimpleDocumentModel(DocumentFormatsDependencies documentFormatsDependencies)
            : this(documentFormatsDependencies, DocumentModelDpi.DpiX, DocumentModelDpi.DpiY) {
        }
        public SimpleDocumentModel(DocumentFormatsDependencies documentFormatsDependencies, float dpiX,
            float dpiY)
            : base(documentFormatsDependencies, dpiX, dpiY) {
            // Each constructor call reapplies these settings, so every model made through
            // CreateNew carries the same restrictions.
            BehaviorOptions.DocumentPropertiesAutoUpdate = false;
            DocumentCapabilities.HeadersFooters = DocumentCapability.Disabled;
            DocumentCapabilities.Sections = DocumentCapability.Disabled;
            DocumentExportOptions.Rtf.ExportTheme = false;
            LayoutEngineOptions.FloatingTables = false;
            RegisterUriStreamService();
        }
        void RegisterUriStreamService() {
            var streamService = GetService<IUriStreamService>();
            var service = streamService as UriStreamService;
            // Clears the providers only when the service is a UriStreamService, which leaves the
            // printing provider as its sole provider; any other implementation keeps its providers
            // and gains this one.
            service?.Providers.Clear();
            streamService.RegisterProvider(new PrintingUriStreamProvider());
        }
        public override DocumentModel CreateNew() {
            // Uses this model's ScreenDpiX/ScreenDpiY rather than the DocumentModelDpi defaults
            // that the one-argument constructor takes.
            var result = new SimpleDocumentModel(DocumentFormatsDependencies, ScreenDpiX, ScreenDpiY);
            result.CopyUseTheme(this);
            return result;
        }
        /// <summary>
        /// The flag is ignored and the call falls back to the parameterless CreateNew.
        /// </summary>
        public override DocumentModel CreateNew(bool modelForTextExport) {
            return this.CreateNew();
        }
        public override DocumentModel CreateNew(bool addDefaultLists, bool changeDefaultTableStyle) {
            // Both flags are ignored, so no default lists or table style change are applied here.
            return this.CreateNew();
        }
        public override DocumentModel CreateDocumentModelForExport(System.Action<DocumentModel> initializeEmptyDocumentModel) {
            DocumentModel model = base.CreateDocumentModelForExport(initializeEmptyDocumentModel);
            // After the base method builds the model, these lines copy the layout unit, theme font
            // use, the associated-font RTF option, theme keeping on clear, the track-changes
            // capability and the behavior theme-font option from this model.
            model.LayoutUnit = LayoutUnit;
            model.UseThemeFonts = UseThemeFonts;
            model.DocumentExportOptions.Rtf.WriteAssociatedFonts = DocumentExportOptions.Rtf.WriteAssociatedFonts;
            model.KeepCurrentThemeOnDocumentClear = KeepCurrentThemeOnDocumentClear;
            model.DocumentCapabilities.TrackChanges = DocumentCapabilities.TrackChanges;
            model.BehaviorOptions.UseThemeFonts = BehaviorOptions.UseThemeFonts;
            return model;
        }
    }
    class PrintingUriStreamProvider : IUriStreamProvider {
        readonly WebUriStreamProvider coreProvider = new WebUriStreamProvider();
        /// <summary>
        /// Returns a stream only when the mapped path gives a URI allowed by the static-resource
        /// access settings. Otherwise returns null. The stream is then fetched with the mapped
        /// uri, the same one that was checked.
        /// </summary>
        public System.IO.Stream GetStream(string uri) {
            string mappedUri = UrlResolver.Instance.MapPath(uri, string.Empty);
            // The same mapped URI is both checked and fetched; a rejected URI yields null rather
            // than an exception.
            return UriCreator.CreateUri(mappedUri, AccessSettings.StaticResources) != null ? this.coreProvider.GetStream(mappedUri) : null;
        }
    }
}
