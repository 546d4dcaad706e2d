/*
 * Print ticket scopes for page, document and job, numbered 0 to 2.
 */
namespace CYMENEX.Pdf.Interop
{
    internal enum EPrintTicketScope
    {
        kPTPageScope = 0,
        kPTDocumentScope = 1,
        kPTJobScope = 2
    }
}
