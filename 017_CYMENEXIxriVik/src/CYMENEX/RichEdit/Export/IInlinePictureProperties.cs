/*
 * Extends picture properties for inline pictures with a fill color and an aspect-ratio lock.
 */
using System.Drawing;

namespace CYMENEX.RichEdit.Export {
    public interface IInlinePictureProperties : IPictureProperties {
        Color FillColor { get; set; }
        bool LockAspectRatio { get; set; }
    }
}
