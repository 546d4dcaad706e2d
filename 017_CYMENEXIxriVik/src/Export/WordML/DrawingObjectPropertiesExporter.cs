/*
 * Builds the VML style string for a drawing object's text-body and rotation settings, reading both
 * through a DrawingObjectPropertiesAccessor. It appends "mso-wrap-style:none;" when text wrapping
 * is off, a "v-text-anchor" entry when the anchor differs from plain "top", and a rotation entry
 * when the transform's rotation is nonzero. Each entry ends in ";", and the result is an empty
 * string when the object has no body properties and no transform, or when none of the settings
 * differ from these defaults.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
using System.Text;
namespace CYMENEX.IxriVik.Export.WordML {
    #region DrawingObjectPropertiesExporter
    public class DrawingObjectPropertiesExporter : DrawingObjectStyleExporterBase {
        public DrawingObjectPropertiesExporter(WordProcessingMLBaseExporter exporter, IDrawingObject drawingObject, bool isFallback) : base(exporter, drawingObject, isFallback) {
        }
        public override string Export() {
            StringBuilder stylePropertyValueBuilder = new StringBuilder();
            DrawingObjectPropertiesAccessor accessor = new DrawingObjectPropertiesAccessor(DrawingObject);
            DrawingTextBodyProperties bodyProperties = accessor.BodyProperties;
            if (bodyProperties != null) {
                if (bodyProperties.TextWrapping == DrawingTextWrappingType.None)
                    stylePropertyValueBuilder.Append("mso-wrap-style:none;");
                string textAnchor = GetTextAnchor(bodyProperties);
                // "top" is left out because it is the default, but "top-center" still differs and
                // is written.
                if (textAnchor != "top")
                    stylePropertyValueBuilder.Append("v-text-anchor:" + textAnchor + ";");
            }
            Transform2D transform = accessor.Transform2D;
            if (transform != null) {
                int rotationInModelUnits = transform.Rotation;
                if (rotationInModelUnits != 0) {
                    // A rotation that is an exact multiple of 60000 model units is written in
                    // degrees; any other value gets the "fd" suffix. For example, 120000 takes the
                    // degree branch and 90001 takes the fd branch.
                    if (rotationInModelUnits % 60000 == 0)
                        stylePropertyValueBuilder.Append("rotation:" + UnitConverter.ModelUnitsToDegree(rotationInModelUnits) + ";");
                    else
                        stylePropertyValueBuilder.Append("rotation:" + UnitConverter.ModelUnitsToFD(rotationInModelUnits) + "fd;");
                }
            }
            return stylePropertyValueBuilder.ToString();
        }
        /// <summary>
        /// Maps Anchor to the VML names top, middle and bottom, and falls back to "top" for any
        /// other value. AnchorCenter then adds "-center", so Center with AnchorCenter gives
        /// "middle-center".
        /// </summary>
        string GetTextAnchor(DrawingTextBodyProperties bodyProperties) {
            string vTextAnchor = string.Empty;
            switch (bodyProperties.Anchor) {
                case DrawingTextAnchoringType.Top:
                    vTextAnchor = "top";
                    break;
                case DrawingTextAnchoringType.Center:
                    vTextAnchor = "middle";
                    break;
                case DrawingTextAnchoringType.Bottom:
                    vTextAnchor = "bottom";
                    break;
                default:
                    vTextAnchor = "top";
                    break;
            }
            if (bodyProperties.AnchorCenter)
                vTextAnchor = vTextAnchor + "-center";
            return vTextAnchor;
        }
    }
    #endregion
}
