/*
 * Assigns one fixed size to the actual size of each rectangular object it is applied to, replacing
 * whatever size the object had.
 */
using System.Drawing;
namespace CYMENEX.IxriVik.Model {
    public class RectangularObjectSizeModifier : RectangularObjectPropertyModifier<Size> {
        public RectangularObjectSizeModifier(Size newSize)
            : base(newSize) {
        }
        public override void ModifyRectangularObject(IRectangularObject rectangularObject, RunIndex runIndex) {
            rectangularObject.ActualSize = NewValue;
        }
    }
}
