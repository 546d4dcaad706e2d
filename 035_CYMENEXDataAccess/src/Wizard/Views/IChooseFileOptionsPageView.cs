/*
 * File options contract built around ExcelSourceOptionsBase and a settable ExcelDocumentFormat,
 * initialized from an options object.
 */
using CYMENEX.DataAccess.Excel;
using System;
using System.Text;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseFileOptionsPageView
    {
        ExcelSourceOptionsBase SourceOptions { get; }
        ExcelDocumentFormat DocumentFormat { get; set; }
        void SetEncoding(Encoding encoding);
        void SetNewlineType(CsvNewlineType newlineType);
        void SetValueSeparator(char separator);
        /// <summary>
        /// The three Detect events pair by name with the three Set methods above, which take an
        /// Encoding, a CsvNewlineType and a single char.
        /// </summary>
        event EventHandler DetectEncoding;
        event EventHandler DetectNewlineType;
        event EventHandler DetectValueSeparator;
        void Initialize(ExcelSourceOptionsBase options);
    }
}
