/*
 * Supplies an auto-color text service that assigns no CSS classes, returning empty names, and
 * reports black text whatever background color or darkness flag it receives.
 */
using System;
using System.Drawing;

namespace CYMENEX.IxriVik.Export.Html.NativeServices {
    public class DefaultHtmlAutoColorTextService : IHtmlAutoColorTextService {
        #region IHtmlAutoColorTextService Members
        public string DarkTextClassName { get { return String.Empty; } }
        public string LightTextClassName { get { return String.Empty; } }
        public string AutoColorTextClassName { get { return String.Empty; } }
        public Color GetActualTextColor(Color backColor, bool isDarkColor) {
            return Color.Black;
        }
        #endregion
    }
}
