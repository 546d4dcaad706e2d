/*
 * Contract hidden from IntelliSense by EditorBrowsableState.Never, for bar items to set up their
 * properties and refresh their default images, with a flag telling whether SVG images are allowed.
 */
using System.ComponentModel;

namespace CYMENEX.XtraDiagram.Bars.Native
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IBarItemInitializePropertiesInternal
    {
        void InitializeProperties();
        void UpdateDefaultImages(bool isSvgAllowed);
    }
}
