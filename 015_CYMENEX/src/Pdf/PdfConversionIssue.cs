/*
 * Holds an immutable severity and message describing one PDF conversion problem; only this
 * assembly can create instances.
 */
namespace CYMENEX.Pdf
{
    public class PdfConversionIssue
    {
        internal PdfConversionIssue(PdfConversionIssueSeverity severity, string message)
        {
            Severity = severity;
            Message = message;
        }

        public PdfConversionIssueSeverity Severity { get; }
        public string Message { get; }
    }
}
