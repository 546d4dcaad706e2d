/*
 * Works out a drawing object's effective rotation and flip by composing its own transform with
 * those of every enclosing group. It also gives the effective angle in degrees and finds the
 * outermost group.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model
{
    public static class DrawingObjectExtensions
    {
        public static Transform2D GetActualTransform2D(this DrawingObject drawingObject)
        {
            // An ungrouped object gets back its own Transform2D instance, not a new one.
            if (drawingObject.ParentGroup == null)
                return drawingObject.Transform2D;

            Transform2D transform2D = drawingObject.Transform2D;
            int rotation = transform2D.Rotation;
            bool flipH = transform2D.FlipH;
            bool flipV = transform2D.FlipV;
            // The result carries only the composed rotation and flip flags. Nothing else from the
            // object's own transform is copied onto it.
            Transform2D transform2D1 = new Transform2D(drawingObject.DocumentModel);
            for (GroupShape groupShape = drawingObject.ParentGroup; groupShape != null; groupShape = groupShape.ParentGroup)
            {
                Transform2D transform2D2 = groupShape.GroupShapeProperties.Transform2D;
                bool flipH1 = transform2D2.FlipH;
                bool flipV1 = transform2D2.FlipV;
                // If a group is flipped on exactly one axis, it mirrors the child's rotation, so
                // the child's rotation is subtracted rather than added. For example, a group at
                // 500 with only FlipH set and a child at 200 gives 300.
                rotation = flipH1 ^ flipV1 ? transform2D2.Rotation - rotation : transform2D2.Rotation + rotation;
                flipH ^= flipH1;
                flipV ^= flipV1;
            }
            // This normalizes the rotation into [0, 21600000). For example, -100 becomes -100
            // after %, then 21599900.
            rotation = rotation % 21600000;
            if (rotation < 0)
                rotation += 21600000;
            transform2D1.SetRotationCore(rotation);
            transform2D1.SetFlipHCore(flipH);
            transform2D1.SetFlipVCore(flipV);
            return transform2D1;
        }

        public static float GetActualRotationAngleInDegrees(this DrawingObject drawingObject)
        {
            // For a grouped object, the parent group's GetResultAngle decides the angle.
            return drawingObject.ParentGroup == null ? drawingObject.Transform2D.GetRotationAngleInDegrees() : drawingObject.ParentGroup.GetResultAngle(drawingObject);
        }

        public static GroupShape GetRootParent(this IDrawingObject drawingObject)
        {
            GroupShape parentGroup;
            // The loop stops at the group whose ParentGroup is null. An ungrouped object returns
            // null.
            for (parentGroup = drawingObject.ParentGroup; parentGroup?.ParentGroup != null; parentGroup = parentGroup.ParentGroup)
            {
            }
            return parentGroup;
        }
    }
}
