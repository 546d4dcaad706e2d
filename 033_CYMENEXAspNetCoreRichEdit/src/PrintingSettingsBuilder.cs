using CYMENEX.AspNetCore.RichEdit.Internal;
using System;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the appearance options of the RichEdit printing.
    /// </summary>
    public class PrintingSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit printing.
        /// </summary>
        protected PrintSettings Settings { get; private set; }

        /// <summary>
        /// The builder writes straight into the given settings instance.
        /// </summary>
        internal PrintingSettingsBuilder(PrintSettings settings)
        {
            this.Settings = settings;
        }

        /// <summary>
        /// Specifies whether the document should be printed in html or pdf format.
        /// </summary>
        /// <param name="mode">A <see cref="PrintMode"/> enumeration value specifies whether the document should be printed in html or pdf format.</param>
        /// <returns>The same settings builder instance.</returns>
        public PrintingSettingsBuilder Mode(PrintMode mode)
        {
            Settings.Mode = mode;
            return this;
        }

        /// <summary>
        /// Specifies whether to close the print window with an HTML preview before printing. 
        /// This setting doesn't impact the final printing process.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the HTML preview should be closed before printing.
        /// <list type="bullet">
        ///<item> <description>true -  the print window with HTML preview is closed before printing.</description></item>
        ///<item> <description>false - the print window with HTML preview is closed after the document is printed.</description></item>
        ///</list>
        /// </param>
        /// <returns>The same settings builder instance.</returns>
        public PrintingSettingsBuilder ClosePrintDialogWithHtmlPreview(bool value)
        {
            // This only affects the HTML preview window, as the summary above notes.
            Settings.ClosePrintDialogWithHtmlPreview = value;
            return this;
        }
    }
}
