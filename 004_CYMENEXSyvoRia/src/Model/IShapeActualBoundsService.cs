/*
 * Computes a shape's actual rectangle from given bounds, with separate overloads for plain shapes,
 * groups and pictures.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Model
{
    public interface IShapeActualBoundsService
    {
        Rectangle GetActualBounds(ModelShapeBase shape, Rectangle bounds);

        Rectangle GetActualBounds(GroupShape shape, Rectangle bounds);

        Rectangle GetActualBounds(Picture picture, Rectangle bounds);
    }
}
