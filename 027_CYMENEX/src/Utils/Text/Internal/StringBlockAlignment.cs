/*
 * Vertical alignment of a string block; Top is the default value.
 */
using System.Drawing.Text;
using CYMENEX.Drawing;
using CYMENEX.Drawing.TextFormatter;
using CYMENEX.Utils.Drawing;


namespace CYMENEX.Utils.Text.Internal
{
    public enum StringBlockAlignment {
        Top,
        Center,
        Bottom,
    }

}
