/*
 * Shows a tooltip made of key/value string pairs at a point, and hides it again.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.DataAccess.Native.ExpressionEditor
{
    public interface IToolTipProvider
    {
        void ShowTooltip(IEnumerable<KeyValuePair<string, string>> text, Point position);
        void HideTooltip();
    }
}
