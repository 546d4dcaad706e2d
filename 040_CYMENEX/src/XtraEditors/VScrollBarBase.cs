/*
 * Fixes a touch-aware scroll bar's orientation to vertical, so the base sizing logic treats Width
 * as the thickness.
 */
using System.ComponentModel;

namespace CYMENEX.XtraEditors
{
    public abstract class VScrollBarBase : ScrollTouchBase
    {
        [Description("Gets the value indicating whether the scroll bar is horizontal or vertical.")]
        public override ScrollBarType ScrollBarType
        {
            get
            {
                return XtraEditors.ScrollBarType.Vertical;
            }
        }
    }
}
