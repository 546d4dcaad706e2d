/*
 * Pairs an overall PDF conversion status with the list of issues found; both are fixed at
 * construction, which only this assembly can call.
 */
using System.Collections.Generic;

namespace CYMENEX.Pdf
{
    public class PdfConversionReport
    {
        internal PdfConversionReport(PdfConversionStatus conversionStatus, IReadOnlyList<PdfConversionIssue> issues)
        {
            ConversionStatus = conversionStatus;
            Issues = issues;
        }

        public PdfConversionStatus ConversionStatus { get; }

        public IReadOnlyList<PdfConversionIssue> Issues { get; }
    }
}
