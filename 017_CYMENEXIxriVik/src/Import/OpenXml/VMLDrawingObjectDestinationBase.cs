/*
 * Abstract base for destinations that import a VML drawing object element. One static handler
 * table, shared by every subclass, sends a "wrap" child to a VMLWrapDestination and a "binData"
 * child to a WordMLPictureDataDestination. The wrap handler gets the current destination from the
 * importer's stack with PeekDestination and passes it to the new VMLWrapDestination. Subclasses
 * implement the wrap type and side properties and supply the container properties. IsInlineShape
 * decides between inline and floating placement from the shape's CSS "position" value.
 */
using System.Xml;
using CYMENEX.Office.Destination;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Utils;
using CYMENEX.Printing.Base;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Import.Html;
using CYMENEX.IxriVik.Import.WordML;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
   public abstract class VMLDrawingObjectDestinationBase : ElementDestination {
      /// <summary>
      /// Built once when the type is initialized; the ElementHandlerTable property returns this
      /// same instance for every destination object.
      /// </summary>
      readonly static ElementHandlerTable handlerTable = CreateElementHandlerTable();

      protected static ElementHandlerTable CreateElementHandlerTable() {
         ElementHandlerTable result = new ElementHandlerTable();
         result.Add("wrap", OnWrap);
         result.Add("binData", OnBinData);
         return result;
      }
      static Destination OnWrap(WordProcessingMLBaseImporter importer, XmlReader reader) {
         return new VMLWrapDestination(importer, GetThis(importer));
      }
      static Destination OnBinData(WordProcessingMLBaseImporter importer, XmlReader reader) {
         return new WordMLPictureDataDestination(importer);
      }
      /// <summary>
      /// The cast throws InvalidCastException if the destination on top of the importer's stack is
      /// not a VMLDrawingObjectDestinationBase.
      /// </summary>
      static VMLDrawingObjectDestinationBase GetThis(WordProcessingMLBaseImporter importer) {
         return (VMLDrawingObjectDestinationBase)importer.PeekDestination();
      }
      protected VMLDrawingObjectDestinationBase(WordProcessingMLBaseImporter importer)
         : base(importer) {
      }
      protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
      
      public abstract DrawingObjectTextWrapType? TextWrapType { get; set; }
      public abstract DrawingObjectTextWrapSide TextWrapSide { get; set; }
      public abstract DrawingObjectContainerProperties ContainerProperties { get; }

      /// <summary>
      /// A shape with no "position" key counts as inline, and so does any value other than exactly
      /// "absolute", such as "relative".
      /// </summary>
      protected bool IsInlineShape(OfficeVmlShape vmlShape) {
         string position;
         if (!vmlShape.ShapeStyleProperties.TryGetValue("position", out position))
            return true;
         return position != "absolute";
      }
   }
}
