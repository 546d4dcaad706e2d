/*
 * Produces a new Transform2D for binary export, either copied from an existing transform or built
 * from container extent and offset plus a drawing object's flips and rotation. The second overload
 * builds its transform and then passes it through the first, so both paths share the flip
 * adjustment of rotation and the closing CheckRotationAndSwapBox call.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Internal {
    public static class BinaryDrawingObjectExportHelper {
        public static Transform2D GetOriginalTransform(Transform2D sourceTransform) {
            if (sourceTransform == null)
                return null;
            // Values are copied into a fresh instance, so the source transform is only read, never
            // changed; a null source yields null.
            Transform2D result = new Transform2D(sourceTransform.DocumentModel);
            result.SetCxCore(sourceTransform.Cx);
            result.SetCyCore(sourceTransform.Cy);
            result.SetFlipHCore(sourceTransform.FlipH);
            result.SetFlipVCore(sourceTransform.FlipV);
            result.SetOffsetXCore(sourceTransform.OffsetX);
            result.SetOffsetYCore(sourceTransform.OffsetY);
            result.SetRotationCore(sourceTransform.Rotation);

            var rotation = result.Rotation;
            // Each set flip replaces the angle with 21600000 minus it, so two flips cancel:
            // 5400000 with FlipH alone becomes 16200000, and with both flips it returns to
            // 5400000. A zero angle is skipped and stays 0.
            if (rotation != 0) {
                if (result.FlipH) 
                    rotation = 21600000 - rotation; // Rotation should be positive
                if (result.FlipV)
                    rotation = 21600000 - rotation; // Rotation should be positive
                result.SetRotationCore(rotation);
            }
            result.CheckRotationAndSwapBox();
            return result;
        }

        /// <summary>
        /// Extent and offsets come from the container as floats; flips and rotation are copied only
        /// when the object has a Transform2D, otherwise they keep the new instance's defaults.
        /// </summary>
        public static Transform2D GetOriginalTransform(DrawingObjectContainerProperties containerProperties, IDrawingObject drawingObject) {
            Transform2D result = new Transform2D(containerProperties.DocumentModel);
            result.SetCxCore((float)containerProperties.ExtentWidth);
            result.SetCyCore((float)containerProperties.ExtentHeight);
            result.SetOffsetXCore((float)containerProperties.HorizontalOffset);
            result.SetOffsetYCore((float)containerProperties.VerticalOffset);
            DrawingObjectPropertiesAccessor accessor = new DrawingObjectPropertiesAccessor(drawingObject);
            if (accessor.Transform2D != null) {
                result.SetFlipHCore(accessor.Transform2D.FlipH);
                result.SetFlipVCore(accessor.Transform2D.FlipV);
                result.SetRotationCore(accessor.Transform2D.Rotation);
            }
            return GetOriginalTransform(result);
        }
    }
}
