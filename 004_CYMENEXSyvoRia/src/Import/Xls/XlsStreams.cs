namespace CYMENEX.SyvoRia.Import.Xls {
    /// <summary>
    /// Standard stream and storage names inside a legacy workbook compound file. Lookups match
    /// these names exactly.
    /// </summary>
    public static class XlsStreams {
        public static readonly string WorkbookStreamName = "Workbook";
        public static readonly string BookStreamName = "Book";
        public static readonly string XmlStreamName = "XML";
        public static readonly string VbaProjectRootStorageName = "_VBA_PROJECT_CUR" + @"\";

        /// <summary>
        /// The leading U+0005 character is part of the stream name and must be kept for the lookup
        /// to match.
        /// </summary>
        public static readonly string SummaryStreamName = "\u0005SummaryInformation";
        public static readonly string DocSummaryStreamName = "\u0005DocumentSummaryInformation";
        public static readonly string CustomXMlStreamName = "MsoDataStore";
        public static readonly string ControlStreamName = "Ctls";
    }
}
