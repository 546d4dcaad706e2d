/*
 * Turns a variable-length set of shading color components into a Color.
 */
using System.Drawing;

namespace CYMENEX.Pdf.Drawing
{
    public interface IShadingColorConverter
    {
        Color Convert(params double[] colorComponents);
    }
}
