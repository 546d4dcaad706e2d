using System.Drawing;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Html;
using CYMENEX.IxriVik.Export.OpenXml;

namespace CYMENEX.IxriVik.Export.Html.NativeServices {
    #region IHtmlAutoColorTextService
    /// <summary>
    /// The text color is resolved from the background color plus an isDarkColor flag that the
    /// caller passes in. AutoColorTextClassName is read-only.
    /// </summary>
    public interface IHtmlAutoColorTextService {
        /// <summary>
        /// Gets the class name of text with automatic color.
        /// </summary>
        /// <value>The name of the auto colored text class.</value>
        string AutoColorTextClassName { get; }
        /// <summary>
        /// Gets the color of the actual text.
        /// </summary>
        /// <param name="backColor">Color of the back.</param>
        /// <param name="isDarkColor">if set to <c>true</c> [is dark color].</param>
        Color GetActualTextColor(Color backColor, bool isDarkColor);
    }
    #endregion
}
