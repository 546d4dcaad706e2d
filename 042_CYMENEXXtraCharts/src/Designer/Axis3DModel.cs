/*
 * Wraps an Axis3D for the designer with child models for its interlaced fill style and its label.
 * Update recreates both from the axis, clears Children and refills it with them ahead of the base
 * class's children, then lets the base refresh.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(Axis3D))]
    public abstract class Axis3DModel : AxisBaseModel {
        /// <summary>
        /// Recasts the base class's axis, so it throws InvalidCastException if that axis is not an
        /// Axis3D.
        /// </summary>
        protected new Axis3D Axis { get { return (Axis3D)base.Axis; } }

        /// <summary>
        /// Hidden from the property grid; a plain stored value that is not read from the axis.
        /// </summary>
        [Browsable(false)]
        public string Name { get; set; }

        RectangleFillStyle3DModel interlacedFillStyleModel;
        AxisLabel3DModel labelModel;

        [
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Axis3D.InterlacedFillStyle"),
        LocalizableCategory(DesignerCategories.Appearance)
        ]
        public RectangleFillStyle3DModel InterlacedFillStyle {
            get { return interlacedFillStyleModel; }
        }

        [
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Axis3D.Label"),
        PropertyForOptions,
        AllocateToGroup("General", -1),
        LocalizableCategory(DesignerCategories.Elements)
        ]
        public AxisLabel3DModel Label { get { return labelModel; } }

        protected internal Axis3DModel(Axis3D axis, CustomModelProvider customModelProvider)
            : base(axis, customModelProvider) {
            Update();
        }

        /// <summary>
        /// A model that CreateModelItem did not supply is skipped, so this level adds no null
        /// entries to Children.
        /// </summary>
        internal override void AddChildren() {
            if (interlacedFillStyleModel != null)
                Children.Add(interlacedFillStyleModel);
            if (labelModel != null)
                Children.Add(labelModel);
            base.AddChildren();
        }

        internal override void Update() {
            interlacedFillStyleModel = CreateModelItem<RectangleFillStyle3DModel>(Axis.InterlacedFillStyle);
            labelModel = CreateModelItem<AxisLabel3DModel>(Axis.Label);
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
