/*
 * Gives a smart tag client its bounds: a rectangle at the fixed offset (-5, -8) with the owner
 * control's size, or Rectangle.Empty when the component does not map to a Control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils
{
    public class ControlBoundsProvider : ISmartTagClientBoundsProvider
    {
        protected virtual Point OffsetLocation { get { return new Point(-5, -8); } }
        #region ISmartTagClientBoundsProvider Members
        public virtual Rectangle GetBounds(IComponent component)
        {
            Control control = GetOwnerControl(component);
            if (control != null)
                return new Rectangle(OffsetLocation, control.Bounds.Size);
            else
                return Rectangle.Empty;
        }
        #endregion
        /// <summary>
        /// Derived providers can override this to map a component to a different owner control.
        /// </summary>
        public virtual Control GetOwnerControl(IComponent component)
        {
            return component as Control;
        }
    }
}
