/*
 * Exposes a box plot series view to the chart designer as an editable model. Scalar properties
 * read straight from the wrapped view and pass edits to SetProperty under the property's name.
 * Border, fill, animation and mean-line style are wrapped in child models held in fields. Update
 * rebuilds all of those child models from the view's current objects, then clears and refills the
 * child list. The cached models and Children therefore reflect the view only as of the last Update
 * call.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Designer.Native;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;

    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnBoxPlot", "BoxPlotSeriesView")]
    [TypeConverter(typeof(BoxPlotSeriesViewTypeConverter))]
    [GroupPrefix("View: ")]
    [ModelOf(typeof(BoxPlotSeriesView))]
    public class BoxPlotSeriesViewModel : ColorEachSupportSeriesViewBaseModel
    {
        /// <summary>
        /// Casts the base view back to the box plot type; the cast throws InvalidCastException if
        /// the base holds any other view type.
        /// </summary>
        protected BoxPlotSeriesView SeriesView { get { return (BoxPlotSeriesView)base.SeriesView; } }
        internal override CYMENEX.XtraCharts.Localization.ChartStringId LocalizationStringId { get { return CYMENEX.XtraCharts.Localization.ChartStringId.SvnBoxPlot; } }

        /// <summary>
        /// Child models cached from the view; each one is replaced on every Update and stays null
        /// until Update assigns it.
        /// </summary>
        InsideRectangularBorderModel borderModel;
        RectangleFillStyleModel fillStyleModel;

        BoxPlotAnimationBaseModel animationModel;
        XYSeriesAnimationBaseModel meanLineAnimationModel;
        LineStyleModel lineStyleModel;

        /// <summary>
        /// Like the other scalar properties here, the getter reads the view live, while the setter
        /// does not touch the view itself but hands SetProperty the property name as a string
        /// literal, so keep that literal in step when renaming.
        /// </summary>
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.MeanLineVisible")]
        [TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter))]
        [PropertyForOptions("Appearance")]
        public bool MeanLineVisible { get { return SeriesView.MeanLineVisible; } set { SetProperty("MeanLineVisible", value); } }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.BoxWidth")]
        [PropertyForOptions("Appearance")]
        public double BoxWidth { get { return SeriesView.BoxWidth; } set { SetProperty("BoxWidth", value); } }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.Transparency")]
        public byte Transparency { get { return SeriesView.Transparency; } set { SetProperty("Transparency", value); } }

        [PropertyForOptions]
        [AllocateToGroup("Border")]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.Border")]
        public RectangularBorderModel Border { get { return borderModel; } }

        [PropertyForOptions]
        [AllocateToGroup("Appearance")]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.FillStyle")]
        public RectangleFillStyleModel FillStyle { get { return fillStyleModel; } }

        /// <summary>
        /// The getter returns the cached model rather than the view's animation, so after a set it
        /// shows the new value only once Update has rebuilt animationModel.
        /// </summary>
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.Animation")]
        [Editor(typeof(BoxPlotAnimationModelPickerEditor), typeof(UITypeEditor))]
        public BoxPlotAnimationBaseModel Animation { get { return animationModel; } set { SetProperty("Animation", value); } }
        
        /// <summary>
        /// Same caching as Animation: the getter reflects a set only after the next Update.
        /// </summary>
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.MeanLineAnimation")]
        [Editor(typeof(XYSeriesAnimationModelPickerEditor), typeof(UITypeEditor))]
        public XYSeriesAnimationBaseModel MeanLineAnimation { get { return meanLineAnimationModel; } set { SetProperty("MeanLineAnimation", value); } }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.MeanLineStyle")]
        public LineStyleModel MeanLineStyle { get { return lineStyleModel; } }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.CapWidthPercentage")]
        public double CapWidthPercentage { get { return SeriesView.CapWidthPercentage; } set { SetProperty("CapWidthPercentage", value); } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.LineThickness")]
        [PropertyForOptions("Appearance")]
        public int LineThickness { get { return SeriesView.LineThickness; } set { SetProperty("LineThickness", value); } }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.BoxDistance")]
        public double BoxDistance { get { return SeriesView.BoxDistance; } set { SetProperty("BoxDistance", value); } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.BoxDistanceFixed")]
        public int BoxDistanceFixed { get { return SeriesView.BoxDistanceFixed; } set { SetProperty("BoxDistanceFixed", value); } }
        [TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.EqualBoxWidth")]
        public bool EqualBoxWidth { get { return SeriesView.EqualBoxWidth; } set { SetProperty("EqualBoxWidth", value); } }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.OutlierMarkerSize")]
        [PropertyForOptions("Appearance")]
        public int OutlierMarkerSize { get { return SeriesView.OutlierMarkerSize; } set { SetProperty("OutlierMarkerSize", value); } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.OutlierMarkerKind")]
        [PropertyForOptions("Appearance")]
        public MarkerKind OutlierMarkerKind { get { return SeriesView.OutlierMarkerKind; } set { SetProperty("OutlierMarkerKind", value); } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.MeanMarkerSize")]
        [PropertyForOptions("Appearance")]
        public int MeanMarkerSize { get { return SeriesView.MeanMarkerSize; } set { SetProperty("MeanMarkerSize", value); } }
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.MeanMarkerKind")]
        [PropertyForOptions("Appearance")]
        public MarkerKind MeanMarkerKind { get { return SeriesView.MeanMarkerKind; } set { SetProperty("MeanMarkerKind", value); } }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSeriesView.MeanAndMedianColor")]
        public Color MeanAndMedianColor { get { return SeriesView.MeanAndMedianColor; } set { SetProperty("MeanAndMedianColor", value); } }
        
        /// <summary>
        /// This constructor builds no child models itself; they are created by Update.
        /// </summary>
        protected internal BoxPlotSeriesViewModel(BoxPlotSeriesView seriesView, CustomModelProvider customModelProvider)
            : base(seriesView, customModelProvider)
        {
        }
        /// <summary>
        /// Adds the border, fill-style and box animation models, each only when non-null, ahead of
        /// anything the base adds; it reads the fields, so Update must have filled them first.
        /// </summary>
        internal override void AddChildren()
        {
            if (borderModel != null)
                Children.Add(borderModel);
            if (fillStyleModel != null)
                Children.Add(fillStyleModel);
            if (animationModel != null)
                Children.Add(animationModel);
            base.AddChildren();
        }
        internal override void Update()
        {
            // The hard cast requires the view's Border to be an InsideRectangularBorder; any other
            // border type throws InvalidCastException here.
            borderModel = CreateModelItem<InsideRectangularBorderModel>((InsideRectangularBorder)SeriesView.Border);
            fillStyleModel = CreateModelItem<RectangleFillStyleModel>(SeriesView.FillStyle);

            // This is the only place the cached animation fields pick up the view's current
            // animation objects.
            animationModel = CreateModelItem<BoxPlotAnimationBaseModel>(SeriesView.Animation);
            meanLineAnimationModel = CreateModelItem<XYSeriesAnimationBaseModel>(SeriesView.MeanLineAnimation);
            lineStyleModel = CreateModelItem<LineStyleModel>(SeriesView.MeanLineStyle);

            // Every field above was just replaced, so clearing first keeps the list from holding
            // both the previous and the new models; AddChildren must come after the assignments
            // because it reads them.
            ClearChildren();
            AddChildren();
            base.Update();
        }

    }
}
