/*
 * Designer model for a RadarAxis that adds a polygon interlaced fill style child to the base axis
 * model. Update recreates that child from the axis and rebuilds Children, with the fill model
 * placed before the base class's children.
 */
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(RadarAxis))]
    public abstract class RadarAxisModel : AxisBaseModel {
        protected new RadarAxis Axis { get { return (RadarAxis)base.Axis; } }

        PolygonFillStyleModel interlacedFillStyleModel;

        [
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarAxis.InterlacedFillStyle"),
        LocalizableCategory(DesignerCategories.Appearance)
        ]
        public PolygonFillStyleModel InterlacedFillStyle {
            get { return interlacedFillStyleModel; }
        }

        /// <summary>
        /// Update is virtual, so for a derived model this call runs the derived override before the
        /// derived constructor body has executed.
        /// </summary>
        protected internal RadarAxisModel(RadarAxis axis, CustomModelProvider customModelProvider)
            : base(axis, customModelProvider) {
            Update();
        }

        internal override void AddChildren() {
            if (interlacedFillStyleModel != null)
                Children.Add(interlacedFillStyleModel);
            base.AddChildren();
        }

        internal override void Update() {
            interlacedFillStyleModel = CreateModelItem<PolygonFillStyleModel>(Axis.InterlacedFillStyle);
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
