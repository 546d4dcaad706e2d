/*
 * Lists the orders by which comments can be sorted and grouped.
 */
namespace CYMENEX.Pdf;

public enum PdfCommentSortMode {
    Page,
    Author,
    Date,
    Checked,
    Type
}
