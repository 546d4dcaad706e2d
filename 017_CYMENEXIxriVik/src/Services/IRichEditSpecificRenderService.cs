/*
 * Renders a shape's text content layout into an image of the requested size.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Drawing;
namespace CYMENEX.IxriVik.Services {
    #region IRichEditSpecificRenderService
    public interface IRichEditSpecificRenderService {
        DXImage DrawShapeText(ModelShape shape, IShapeBoxTextContentLayout contentLayout, System.Drawing.Size imageSize);
    }
    #endregion
}
