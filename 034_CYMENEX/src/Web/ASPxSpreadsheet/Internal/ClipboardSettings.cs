using System;
using CYMENEX.SyvoRia.Utils;


namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    // <summary>
    // A helper class used internally by web spreadsheet processing algorithms
    // for managing properties connected with clipboard data provider.
    // </summary>

    public static class ClipboardSettings {
        /// <summary>
        /// These are process-wide statics shared by every request, so a change applies to all
        /// documents at once.
        /// </summary>
        public static TimeSpan TimeToLive {
            get { return timeToLive; }
            set { timeToLive = value; }
        }

        public static ClipboardMode Mode { 
            get { return mode;}
            set { mode = value; }
        }

        public static string Format {
            get { return format;}
            set { format = value; }
        }

        /// <summary>
        /// Defaults: local buffers expire five minutes after their last write or read, copied data
        /// is routed through the server store, and cells are serialized as Biff8.
        /// </summary>
        static TimeSpan timeToLive = TimeSpan.FromMinutes(5);
        static ClipboardMode mode = ClipboardMode.SpreadsheetClipboardStorage;
        static string format = SpreadsheetDataFormats.Biff8; 
    }
}
