/*
 * View models for the markup annotation properties form. The base has editable color, opacity,
 * author, subject and comment, and read-only type, name and dates. Subtypes add an icon name for
 * text annotations or a markup type for text markup, and all of them raise property change
 * notifications.
 */
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.Pdf.ViewModel
{
    public interface IPdfMarkupAnnotationPropertiesFormViewModel : INotifyPropertyChanged
    {
        PdfAnnotationType AnnotationType { get; }

        Color Color { get; set; }

        int Opacity { get; set; }

        string Author { get; set; }

        string Subject { get; set; }

        string Comment { get; set; }

        string Name { get; }

        System.DateTimeOffset? ModificationDate { get; }
        System.DateTimeOffset? CreationDate { get; }
    }

    public interface IPdfTextAnnotationPropertiesFormViewModel : IPdfMarkupAnnotationPropertiesFormViewModel, INotifyPropertyChanged
    {
        string IconName { get; set; }
    }

    public interface IPdfTextMarkupAnnotationPropertiesFormViewModel : IPdfMarkupAnnotationPropertiesFormViewModel, INotifyPropertyChanged
    {
        PdfTextMarkupAnnotationType MarkupType { get; set; }
    }
}
