/*
 * Designer model for an image annotation. It exposes the size mode, which is read straight from
 * the annotation and written through SetProperty by name. It also exposes the image as a child
 * model that Update rebuilds and the constructor runs once.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.Data.DataSourceSchema;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.Utils.Serializing.Helpers;
    [
    ModelOf(typeof(CYMENEX.XtraCharts.ImageAnnotation)),
    TypeConverter(typeof(ImageAnnotationTypeConverter))
    ]
    public class ImageAnnotationModel : AnnotationModel {
        ChartImageModel imageModel;
        protected internal override string ChartTreeImageKey {
            // Returned as the tree-image key for every image annotation model.
            get { return "ImageAnnotation"; }
        }
        protected ImageAnnotation Annotation { 
            get { return (ImageAnnotation)base.Annotation; } 
        }
        [
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ImageAnnotation.SizeMode")
        ]
        public ChartImageSizeMode SizeMode {
            get { return Annotation.SizeMode; }
            set { SetProperty("SizeMode", value); }
        }
        [
        LocalizableCategory(DesignerCategories.Behavior),
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ImageAnnotation.Image")
        ]
        public ChartImageModel Image { get { return imageModel; } }
        protected internal ImageAnnotationModel(ImageAnnotation annotation, CustomModelProvider customModelProvider) : base(annotation, customModelProvider) {
            Update();
        }
        internal override void AddChildren() {
            if(imageModel != null)
                Children.Add(imageModel);
            base.AddChildren();
        }
        internal override void Update() {
            // Unlike the anchor-point model, this builds the child model with no container check,
            // each time Update runs.
            imageModel = CreateModelItem<ChartImageModel>(Annotation.Image);
            // Children are cleared and re-added after the field is set, so the tree holds the new
            // image model; base.Update runs last.
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
