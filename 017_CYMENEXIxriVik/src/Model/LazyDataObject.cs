/*
 * Puts a document model on the clipboard as a data object that produces each format only when it
 * is asked for. The constructor fixes the advertised formats from DataFormatOptions. GetData
 * serves a format only if it is advertised and also has an exporter in ExportFormats. Each
 * exporter stores its first result in a field and returns that stored value on later calls. The
 * stored results are never cleared in this class, so after a format has been read, it does not
 * follow later edits to DocumentModel. SetData always raises an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Rtf;
using System.Runtime.InteropServices;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.Portable.Input;
using CYMENEX.Portable;
using CYMENEX.Office.Utils.Internal;
using CYMENEX.Office.Services;
using CYMENEX.Office.Services.Implementation;
namespace CYMENEX.IxriVik.Model{
    public class LazyDataObject : PortableDataObject {
	
	    #region fields
        /// <summary>
        /// A new GUID per process makes the private format name differ between processes. Its
        /// exporter hands out a GCHandle pointer, which only means something inside the process
        /// that allocated it.
        /// </summary>
        static Guid processGuid = Guid.NewGuid();
        static readonly string formatUniqueName = "LazyRichEdit" + processGuid;
        /// <summary>
        /// Static initializers run in textual order, so processGuid and formatUniqueName are
        /// already set when this dictionary takes the FormatUniqueName key. Moving this line above
        /// them would register that key as the base text alone.
        /// </summary>
        static readonly Dictionary<string, Func<LazyDataObject, object>> exportFormats = CreateExportFormatsDictionary();
        #endregion
        /// <summary>
        /// Replaceable hook for placing a data object on the clipboard; by default it forwards both
        /// arguments to PortableClipboard.SetDataObject.
        /// </summary>
        public static Action<PortableDataObject, bool> SetDataObject = (data, copy) => PortableClipboard.SetDataObject(data, copy);
        #region Properties

 		#region ExportFormats
		/// <summary>
		/// Virtual so a subclass can supply another map. The default returns the static dictionary,
		/// which every instance shares.
		/// </summary>
		public virtual Dictionary<string, Func<LazyDataObject, object>> ExportFormats {
			get { return exportFormats; }
		}
		#endregion
        
        #region ProcessGuid
        public static Guid ProcessGuid {
            get { return processGuid; }
        }
        #endregion


        #region DocumentModel
        protected DocumentModel DocumentModel {
            get;
            set;
        }
        #endregion
        #region LastParagraphRunSelected
        /// <summary>
        /// Defaults to true. RTF export passes its negation, and because the RTF text is stored
        /// after the first request, this must be set before that request.
        /// </summary>
        bool lastParagraphRunSelected = true;
        public bool LastParagraphRunSelected {
            get { return lastParagraphRunSelected; }
            set { lastParagraphRunSelected = value; }
        }
        #endregion

        #region AvailableFormats
        protected HashSet<string> AvailableFormats {
            get;
            set;
        }
        #endregion

        #region FormatUniqueName
        public static string FormatUniqueName { get { return formatUniqueName; } }
        #endregion
        #endregion

        #region CreateAvailableFormats
        /// <summary>
        /// The unique format, Silverlight XAML and the image-size list are always advertised. HTML,
        /// RTF and the three plain-text names are advertised only when their option allows copying.
        /// </summary>
        protected virtual HashSet<string> CreateAvailableFormats(DataFormatOptions dataFormatOptions) {
            HashSet<string> availableFormats = new HashSet<string>();
            availableFormats.Add(FormatUniqueName);
            if (dataFormatOptions.CanCopyHtml) { 
                availableFormats.Add(OfficeDataFormats.Html); 
            }
            if (dataFormatOptions.CanCopyRtf) { 
                availableFormats.Add(OfficeDataFormats.Rtf); 
            }
            availableFormats.Add(OfficeDataFormats.SilverlightXaml);
            availableFormats.Add(OfficeDataFormats.SuppressStoreImageSize);
            if (dataFormatOptions.CanCopyPlainText) {
                availableFormats.Add("System.String");
                availableFormats.Add(OfficeDataFormats.Text);
                availableFormats.Add(OfficeDataFormats.UnicodeText);
            }
            return availableFormats;
        }
        #endregion

        /// <summary>
        /// All three plain-text names share one exporter and therefore one stored string.
        /// </summary>
        protected internal static Dictionary<string, Func<LazyDataObject, object>> CreateExportFormatsDictionary() {
		    Dictionary<string, Func<LazyDataObject, object>> exportFormats = new Dictionary<string, Func<LazyDataObject, object>>();
            exportFormats.Add(OfficeDataFormats.UnicodeText, (obj) => obj.ExportToPlainText());
		    exportFormats.Add(OfficeDataFormats.Text, (obj) => obj.ExportToPlainText());
		    exportFormats.Add("System.String", (obj) => obj.ExportToPlainText());
            exportFormats.Add(OfficeDataFormats.SuppressStoreImageSize, (obj) => obj.ExportToSuppressStoreImageSizeCollection());
		    exportFormats.Add(OfficeDataFormats.Rtf, (obj) => obj.ExportToRtftext());
		    exportFormats.Add(OfficeDataFormats.SilverlightXaml, (obj) => obj.ExportToSilverlightXamlStream());
		    exportFormats.Add(OfficeDataFormats.Html, (obj) => obj.ExportToHtml());
		    exportFormats.Add(FormatUniqueName , (obj) => obj.ExportRichEditContent());
		    return exportFormats;
		}

        #region ExportToSuppressStoreImageSizeCollection
        object exportToSuppressStoreImageSizeCollection = null;
        /// <summary>
        /// For each inline picture in the active piece table whose image is flagged to suppress
        /// store, appends its scale as "width,height;". Each factor is multiplied by 65536 and
        /// rounded, so a scale of 0.5 by 1.0 gives "32768,65536;". With no such pictures the result
        /// is an empty string, which is still stored because only null triggers a rebuild.
        /// </summary>
        object ExportToSuppressStoreImageSizeCollection() {
            if (exportToSuppressStoreImageSizeCollection != null)
                 return exportToSuppressStoreImageSizeCollection;
             PieceTable pieceTable = DocumentModel.ActivePieceTable;
             TextRunCollection runs = pieceTable.Runs;
             var builder = new System.Text.StringBuilder();
             for (int i = 0; i < runs.Count; i++) {
                 InlinePictureRun run = runs[new RunIndex(i)] as InlinePictureRun;
                 if (run != null) {
                     if (InternalOfficeImageHelper.GetSuppressStore(run.Image)) {
                         System.Drawing.SizeF scale = ScalableObjectUtils.CalculateScale(run);
                         builder.Append(String.Format("{0},{1};", (Int32)Math.Round(scale.Width*65536), (Int32)Math.Round(scale.Height*65536)));
                     }
                 }
             }
             exportToSuppressStoreImageSizeCollection = builder.ToString();
             return exportToSuppressStoreImageSizeCollection;

        }
        #endregion

        #region ExportToSilverlightXamlStream
        MemoryStream exportToSilverlightXamlStream = null;
        readonly XamlDocumentExporterOptions optionsXaml = new XamlDocumentExporterOptions();
        /// <summary>
        /// Encodes the XAML text as UTF-8 into a memory stream kept in a field, so every request
        /// gets the same stream object.
        /// </summary>
        MemoryStream ExportToSilverlightXamlStream() {
            if (exportToSilverlightXamlStream != null)
                return exportToSilverlightXamlStream; 
             exportToSilverlightXamlStream = new MemoryStream();
             var xamlInBytes = Encoding.UTF8.GetBytes(DocumentModel.InternalAPI.GetDocumentXamlContent(optionsXaml, false));
             exportToSilverlightXamlStream.Write(xamlInBytes, 0, xamlInBytes.Length);
             return exportToSilverlightXamlStream;
        }
        #endregion

        #region ExportToPlainText
        string exportToPlainText = null; 
        readonly PlainTextDocumentExporterOptions optionsPlain = null;
		string ExportToPlainText() {
            if (exportToPlainText != null)
                return exportToPlainText;
            string result = DocumentModel.InternalAPI.GetDocumentPlainTextContent(optionsPlain, false, false);
            exportToPlainText = result.Replace('\u00A0', ' ');
            return exportToPlainText;
        }
        #endregion
        #region ExportToHtml
        string exportToHtml = null;
        readonly HtmlImageSourceType htmlImageSourceType;
        readonly string htmlImagePath;
        
         [ComVisible(true)]
        public class HtmlClipboardUriProvider : FileBasedUriProvider {
            public string HtmlImagePath { get; set; }
            public override string CreateImageUri(string rootUri, OfficeImage image, string relativeUri) {
                try {
                    return base.CreateImageUri(GetTempPath(), image, null);
                }
                catch {
                    return string.Empty;
                }
            }
            /// <summary>
            /// Uses HtmlImagePath when set, else an HtmlClipImage folder under the system temp
            /// path.
            /// </summary>
            private string GetTempPath() { 
                string path;
                if (String.IsNullOrEmpty(HtmlImagePath))
                {
                    path = System.IO.Path.GetTempPath() + @"HtmlClipImage\";
                }
                else
                    path = HtmlImagePath; 
                return path; 
            }
            private void DeleteOldImage(string tempPath) { }
        }
        
        /// <summary>
        /// For linked images, swaps in a UriProviderService for the duration of the export, then
        /// puts the previous service back. Other modes pass no URI provider. Both paths mark the
        /// HTML options for clipboard export.
        /// </summary>
        string ExportToHtml() {
            if (exportToHtml != null)
                return exportToHtml;
            if (htmlImageSourceType == HtmlImageSourceType.Linked)
            {
                IUriProviderService oldService = DocumentModel.ReplaceService<IUriProviderService>(new UriProviderService(false));
                exportToHtml = DocumentModel.InternalAPI.GetDocumentHtmlContent(new HtmlClipboardUriProvider() { HtmlImagePath = htmlImagePath }, new HtmlDocumentExporterOptions() { ExportToClipboard = true }, false);
                DocumentModel.ReplaceService<IUriProviderService>(oldService);
            }
            else
                exportToHtml = DocumentModel.InternalAPI.GetDocumentHtmlContent(null, new HtmlDocumentExporterOptions() { ExportToClipboard = true }, false);
            return exportToHtml;
        }
        #endregion

        #region ExportRichEditContent
        /// <summary>
        /// Returns null without a model. Otherwise it returns a pointer to a GCHandle on the model
        /// object itself, so a reader in the same process gets the live model rather than a
        /// serialized copy.
        /// </summary>
        object ExportRichEditContent() {
             if (DocumentModel != null)
                return GCHandle.ToIntPtr(GetHandleOfDataObject());
            return null;
        }


        [System.Security.SecuritySafeCritical]
        GCHandle GetHandleOfDataObject() {
            if (!handle.IsAllocated)
                handle = GCHandle.Alloc(DocumentModel);
            return handle;
        }
        #endregion 

        string exportToRtftext = null;
        readonly bool forceRaiseBeforeExport = false;
        readonly bool forceRaiseAfterExport = false;
        readonly bool keepFieldCodeViewState = true;
        /// <summary>
        /// Exports RTF with no final paragraph mark and passes the negation of
        /// LastParagraphRunSelected. Field-code view state is kept, and the before/after export
        /// flags are both false.
        /// </summary>
        string ExportToRtftext() {
            if (exportToRtftext != null)
                return exportToRtftext;
            var options = new RtfDocumentExporterOptions();
            options.ExportFinalParagraphMark = ExportFinalParagraphMark.Never; 
            exportToRtftext = DocumentModel.InternalAPI.GetDocumentRtfContent(options, !lastParagraphRunSelected, keepFieldCodeViewState, forceRaiseBeforeExport, forceRaiseAfterExport, false);
            return exportToRtftext;
        }

        /// <summary>
        /// An unlisted format returns null rather than throwing. A listed format with no entry in
        /// ExportFormats also yields null.
        /// </summary>
        public override object GetData(string format) {
            if (!AvailableFormats.Contains(format))
                return null;
            Func<LazyDataObject, object> convert;
            ExportFormats.TryGetValue(format, out convert);
            if (convert != null)
                return convert(this);
            return null;
        }

        /// <summary>
        /// Data cannot be stored into this object; both SetData overloads raise an internal
        /// exception.
        /// </summary>
        public override void SetData(object data) {
            Exceptions.ThrowInternalException();
        }

        public override void SetData(string format, object data) {
            Exceptions.ThrowInternalException();
        }

        /// <summary>
        /// autoConvert is ignored here and in the other overloads that take it.
        /// </summary>
        public override object GetData(string format, bool autoConvert) {
            return GetData(format);
        }

        public override string[] GetFormats() {
            return AvailableFormats.ToArray();
        }

        public override string[] GetFormats(bool autoConvert) {
            return GetFormats();
        }

        public override bool GetDataPresent(string format) {
            return GetDataPresentCore(format);
        }

        public override bool GetDataPresent(string format, bool autoConvert) {
            return GetDataPresentCore(format);
        }

        public bool GetDataPresentCore(string format) {
            if (AvailableFormats.Contains(format))
                return true;
            return false;
        }
        GCHandle handle;
        /// <summary>
        /// HTML image settings and the format set are read once. Later changes to dataFormatOptions
        /// do not reach this object.
        /// </summary>
        public LazyDataObject(DocumentModel documentModel, DataFormatOptions dataFormatOptions) {
            DocumentModel = documentModel;
            htmlImageSourceType = dataFormatOptions.HtmlImageSourceType;
            htmlImagePath = dataFormatOptions.HtmlImagePath;
            AvailableFormats = CreateAvailableFormats(dataFormatOptions);
        }
       
    }
}
