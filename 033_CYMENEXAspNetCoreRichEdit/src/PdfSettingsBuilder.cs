using CYMENEX.AspNetCore.RichEdit.Internal;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the appearance options of the pdf (Portable Document Format files).
    /// </summary>
    public class PdfSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies pdf.
        /// </summary>
        protected PdfSettings Settings { get; private set; }

        /// <summary>
        /// The builder writes straight into the given settings instance.
        /// </summary>
        internal PdfSettingsBuilder(PdfSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Specifies where the PDF file is generated.
        /// </summary>
        /// <param name="exportUrl">A string value, is one of the following:
        /// <list type="bullet">
        /// <item>a relative URL to the folder in the application, or a complete URL</item>
        /// <item>the Base64 string beginning with PDF file versions 1.0 to 1.6  followed by a colon at the end(for example, JVBERi0x..IDQ1ClhYeA==:)</item>
        /// </list>
        /// </param>
        /// <returns>The same settings builder instance.</returns>
        public PdfSettingsBuilder ExportUrl(string exportUrl)
        {
            // The string is stored as given. Whether it is a URL or Base64 data with a trailing
            // colon is not checked here.
            Settings.ExportUrl = exportUrl;
            return this;
        }

        /// <summary>
        /// Specifies how images should be converted prior to inserting them into a PDF document.
        /// </summary>
        /// <param name="convertImageToCompatibleFormat">A string value, allows to specify one of the following values:
        ///<list type="bullet">
        /// <item> <description>Auto - images that are not supported by the pdfKit library are converted to PNG format, unless they contain transparency. In such a case, images are converted to the JPEG format.</description></item>
        /// <item> <description>Always - all images are converted, regardless of whether they are supported or not.</description></item>
        /// <item> <description>Never - no images are converted (as a consequence, they may not be displayed in the generated document).</description></item>
        /// </list>
        /// </param>
        /// <returns>The same settings builder instance.</returns>
        public PdfSettingsBuilder ConvertImageToCompatibleFormat(string convertImageToCompatibleFormat)
        {
            // Only Auto, Always and Never are described. Other strings are not rejected here.
            Settings.ConvertImageToCompatibleFormat = convertImageToCompatibleFormat;
            return this;
        }
    }

}
