/*
 * Abstract designer-model base for annotation shape positions. It exposes the wrapped chart
 * element as an AnnotationShapePosition for derived models and adds no properties or children of
 * its own.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Data.DataSourceSchema;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.Utils.Design;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.Utils.Serializing.Helpers;
    [
    GenerateHeritableProperties,
    ModelOf(typeof(CYMENEX.XtraCharts.AnnotationShapePosition)),
    TypeConverter(typeof(LocalizableExpandableObjectTypeConverter))
    ]
    public abstract class AnnotationShapePositionModel : ChartElementModel {
        protected CYMENEX.XtraCharts.AnnotationShapePosition ShapePosition {
            // The cast throws InvalidCastException if the wrapped element is another type.
            get { return (CYMENEX.XtraCharts.AnnotationShapePosition)ChartElement; }
        }
        protected internal AnnotationShapePositionModel(CYMENEX.XtraCharts.AnnotationShapePosition shapePosition, CustomModelProvider customModelProvider) : base(shapePosition, customModelProvider) {
        }
    }
}
