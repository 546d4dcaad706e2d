/*
 * Value holder with a settable value, a change flag and a Refresh method.
 */
namespace CYMENEX.Pdf.Drawing.Printing
{
    public interface IPdfValueWrapper<T>
    {
        T Value { get; set; }
        bool IsChanged { get; }

        void Refresh();
    }
}
