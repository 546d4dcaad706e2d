/*
 * Adds a label child and qualitative scale options to the radar axis model. Update first recreates
 * the label model and rebuilds Children. It then calls the radar base Update, which recreates the
 * interlaced fill model and clears and refills Children again through the virtual AddChildren.
 * After that pass the label comes first, then the fill style, then the base children.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(RadarAxisX)),
    DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarAxisX")
    ]
    public class RadarAxisXModel : RadarAxisModel {
        protected new RadarAxisX Axis { get { return (RadarAxisX)base.Axis; } }

        RadarAxisXLabelModel labelModel;

        /// <summary>
        /// Overrides the base hook with this axis's own QualitativeScaleOptions.
        /// </summary>
        protected override QualitativeScaleOptions UserQualitativeScaleOptions {
            get { return Axis.QualitativeScaleOptions; }
        }

        protected internal override string ChartTreeImageKey { get { return "AxisX"; } }

        /// <summary>
        /// Hidden from the property grid; a plain stored value that is not taken from the axis.
        /// </summary>
        [Browsable(false)]
        public string Name { get; set; }

        [
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarAxisX.Label"),
        PropertyForOptions,
        AllocateToGroup("General", -1),
        LocalizableCategory(DesignerCategories.Elements)
        ]
        public RadarAxisXLabelModel Label { get { return labelModel; } }

        [
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarAxisX.QualitativeScaleOptions"),
        LocalizableCategory(DesignerCategories.Behavior)
        ]
        public QualitativeScaleOptionsModel QualitativeScaleOptions {
            get { return QualitativeScaleOptionsModel; }
        }

        protected internal RadarAxisXModel(RadarAxisX axis, CustomModelProvider customModelProvider)
            : base(axis, customModelProvider) {
            Update();
        }

        internal override void AddChildren() {
            if (labelModel != null)
                Children.Add(labelModel);
            base.AddChildren();
        }

        internal override void Update() {
            labelModel = CreateModelItem<RadarAxisXLabelModel>(Axis.Label);
            ClearChildren();
            AddChildren();
            base.Update();
        }

        /// <summary>
        /// Uses the fixed caption only when the base returns null.
        /// </summary>
        public override string ToString() {
            return base.ToString() ?? "Radar Axis X";
        }
    }
}
