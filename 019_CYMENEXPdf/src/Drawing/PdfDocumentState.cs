/*
 * Extends the base document state with the document's named destinations and a way to hide
 * commented markup annotations that fail a comment filter.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    public class PdfDocumentState : PdfDocumentStateBase
    {
        public IReadOnlyCollection<string> DestinationNames
        {
            get { return Document.Names.DestinationNames;}
        }
        public IDictionary<string, PdfDestination> NamedDestinations
        {
            get
            {
                return Document.Names.PageDestinations;
            }
        }
        public PdfDocumentState(PdfDocument document, IPdfPlatformServiceProvider serviceProvider)
            : base(document, serviceProvider)
        { }
        public void SetFilter(PdfCommentFilter filter)
        {
            for (int i = 0; i < PageCount; i++)
            {
                foreach(var annotation in this[i].AnnotationStates.OfType<IPdfMarkupAnnotationState>().Where(state => state.Comment!=null))
                {
                    // Hidden is recomputed each time, so a new filter can also show annotations
                    // again. Annotations with a null Comment are skipped and keep their current
                    // Hidden value.
                    annotation.Hidden = !filter.Check(annotation.Comment);
                }
            }
        }
    }
}
