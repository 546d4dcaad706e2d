/*
 * Imports a VML line by plugging line-specific parts into VMLShapeDestination through overrides:
 * the ConnectLine preset, a VMLLineAttributeImportHelper, a WordVMLLine model shape and a
 * VMLLineStyleImportHelper. The line's style helper does not read size and position from the CSS
 * style. Instead it takes the offset and size that the attribute helper reports and stores them,
 * rounded to whole numbers, as the container's extent and offsets. All other style handling comes
 * from the VMLStyleImportHelper base.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.IxriVik.Import.Html;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
   public class VMLLineDestination : VMLShapeDestination {
      public VMLLineDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase vmlContainerDestinationBase)
         : base(importer, vmlContainerDestinationBase) {
      }

      protected override ShapePreset ShapePreset { get { return ShapePreset.ConnectLine; } }

      protected override VMLAttributeImportHelper CreateVMLAttributeImportHelper() {
         return new VMLLineAttributeImportHelper(VmlShape, ContainerProperties, DrawingObjectProperties, ShapeTypeTable, ShapePreset);
      }

      protected override WordVMLShape CreateVMLShapeCore(DocumentModel documentModel) {
         return new WordVMLLine(documentModel);
      }

      protected override VMLStyleImportHelper CreateShapeVMLStyleImportHelper() {
         // Both values come from the attribute helper, not from the CSS style, so
         // VMLLineStyleImportHelper has the geometry ready before any Apply method runs.
         PointF offet = VMLAttributeImportHelper.GetOffset();
         SizeF size = VMLAttributeImportHelper.GetSize();
         return new VMLLineStyleImportHelper(offet, size);
      }
   }

   public class VMLLineStyleImportHelper : VMLStyleImportHelper {
      readonly PointF offset;
      readonly SizeF size;
      public VMLLineStyleImportHelper(PointF offset, SizeF size) {
         this.offset = offset;
         this.size = size;
      }
      /// <summary>
      /// The "width" and "height" style keys are ignored here; the extent always comes from the
      /// size passed to the constructor.
      /// </summary>
      protected override void ApplyExtent(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         containerProperties.ExtentWidth = GetRoundedValue(size.Width);
         containerProperties.ExtentHeight = GetRoundedValue(size.Height);
      }
      /// <summary>
      /// The "left", "top" and margin keys are ignored; the offsets come from the constructor's
      /// point.
      /// </summary>
      protected override void ApplyOffsets(VmlShapeStyleProperties shapeStyleProperties, DrawingObjectContainerProperties containerProperties) {
         containerProperties.HorizontalOffset = GetRoundedValue(offset.X);
         containerProperties.VerticalOffset = GetRoundedValue(offset.Y);
      }
      /// <summary>
      /// Math.Round with no mode rounds halves to the even neighbour, so 2.5 gives 2 and 3.5 gives
      /// 4, before the cast to int.
      /// </summary>
      int GetRoundedValue(float value) {
         return (int)Math.Round(value);
      }
   }
}
