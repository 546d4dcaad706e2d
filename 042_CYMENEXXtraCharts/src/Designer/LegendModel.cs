/*
 * Presents a chart legend to the designer as editable properties. Each getter except DockTarget
 * reads straight from the wrapped legend, and each setter hands the property name and new value to
 * SetProperty. DockTarget instead returns a model cached by Update, which looks up the model that
 * already exists for the legend's dock target element.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(Legend)), HasOptionsControl]
    [TypeConverter(typeof(CYMENEX.XtraCharts.Design.LegendTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Legend")]
    public class LegendModel : LegendBaseModel {
        /// <summary>
        /// Cached designer model for the legend's dock target, written only by Update.
        /// </summary>
        ChartElementModel dockTargetModel;

        internal override bool HasOptionsControl { get { return true; } }
        
        /// <summary>
        /// Returns the cached model rather than reading the legend. A value set through SetProperty
        /// is reflected here only once Update has refreshed the field.
        /// </summary>
        [LocalizableCategory(DesignerCategories.Behavior)]
        [Editor(typeof(DockTargetModelUITypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(DockTargetModelTypeConverter))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Legend.DockTarget")]
        public ChartElementModel DockTarget { get { return dockTargetModel; } set { SetProperty("DockTarget", value); } }
        
        [PropertyForOptions]
        [LocalizableCategory(DesignerCategories.Behavior)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Legend.MarkerMode")]
        public LegendMarkerMode MarkerMode { get { return Legend.MarkerMode; } set { SetProperty("MarkerMode", value); } }

        [LocalizableCategory(DesignerCategories.Behavior)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Legend.CrosshairContentOffset")]
        public int CrosshairContentOffset { get { return Legend.CrosshairContentOffset; } set { SetProperty("CrosshairContentOffset", value); } }

        [LocalizableCategory(DesignerCategories.Behavior)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Legend.MaxCrosshairContentWidth")]
        public int MaxCrosshairContentWidth { get { return Legend.MaxCrosshairContentWidth; } set { SetProperty("MaxCrosshairContentWidth", value); } }

        [LocalizableCategory(DesignerCategories.Behavior)]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Legend.MaxCrosshairContentHeight")]
        public int MaxCrosshairContentHeight { get { return Legend.MaxCrosshairContentHeight; } set { SetProperty("MaxCrosshairContentHeight", value); } }

        protected internal LegendModel(Legend legend, CustomModelProvider customModelProvider)
            : base(legend, customModelProvider) {
        }
        /// <summary>
        /// Runs the base update first, then resolves the legend's current dock target to its
        /// existing model and caches it for DockTarget.
        /// </summary>
        internal override void Update() {
            base.Update();
            this.dockTargetModel = FindExistingModel<ChartElementModel>(Legend.DockTarget);
        }
    }
}
