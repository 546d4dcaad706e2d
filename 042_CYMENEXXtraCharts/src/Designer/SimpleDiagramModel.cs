/*
 * Wraps a SimpleDiagram for the chart designer. Its plain settings are read straight from the
 * diagram and written back through SetProperty under their own names. Margins, selection options
 * and drill-down options are exposed as child model objects held in fields. Update builds those
 * fields and refills the Children list from them, and the constructor runs it, so the three
 * getters have values once construction ends.
 */
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(SimpleDiagram))]
    [System.ComponentModel.TypeConverter(typeof(CYMENEX.XtraCharts.Design.SimpleDiagramTypeConverter))]
    [System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram")]
    public class SimpleDiagramModel : DiagramModel {
        RectangleIndentsModel marginsModel;
        SelectionOptionsModel selectionOptionsModel;
        DrillDownOptionsModel drillDownOptionsModel;

        /// <summary>
        /// Hides the base Diagram with a typed view. The cast relies on the base still holding the
        /// SimpleDiagram passed to the constructor.
        /// </summary>
        protected new SimpleDiagram Diagram {
            get { return (SimpleDiagram)base.Diagram; }
        }
        protected internal override string ChartTreeText {
            get {
                return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_SimpleDiagram);
            }
        }
        protected internal override string ChartTreeImageKey {
            get { return "SimpleDiagram2D"; }
        }

        [
        LocalizableCategory(DesignerCategories.Layout),
        System.ComponentModel.TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),
        System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram.EqualPieSize")
        ]
        public bool EqualPieSize {
            get { return Diagram.EqualPieSize; }
            // The getter reads the live diagram value, while the setter hands the new value to
            // SetProperty under the string name "EqualPieSize". The two properties below follow
            // the same pattern.
            set { SetProperty("EqualPieSize", value); }
        }
        [
        PropertyForOptions,
        LocalizableCategory(DesignerCategories.Behavior),
        System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram.LayoutDirection")
        ]
        public LayoutDirection LayoutDirection {
            get { return Diagram.LayoutDirection; }
            set { SetProperty("LayoutDirection", value); }
        }
        [
        PropertyForOptions,
        LocalizableCategory(DesignerCategories.Misc),
        System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram.Dimension")
        ]
        public int Dimension {
            get { return Diagram.Dimension; }
            set { SetProperty("Dimension", value); }
        }
        [
        LocalizableCategory(DesignerCategories.Appearance),
        System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram.Margins")
        ]
        public RectangleIndentsModel Margins {
            // Returns the model created by the latest Update, not a wrapper made on each read.
            get { return marginsModel; }
        }
        [
        LocalizableCategory(DesignerCategories.Behavior),
        System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram.SelectionOptions")
        ]
        public SelectionOptionsModel SelectionOptions {
            get { return selectionOptionsModel; }
        }
        [
        LocalizableCategory(DesignerCategories.Behavior),
        System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SimpleDiagram.DrillDownOptions")
        ]
        public DrillDownOptionsModel DrillDownOptions {
            get { return drillDownOptionsModel; }
        }

        protected internal SimpleDiagramModel(SimpleDiagram diagram, CustomModelProvider customModelProvider)
            : base(diagram, customModelProvider) {
            // Runs Update during construction, which is what assigns the child model fields behind
            // Margins, SelectionOptions and DrillDownOptions.
            Update();
        }
        /// <summary>
        /// Adds child models in a fixed order (margins, selection, drill-down) and skips any field
        /// that is null. The base class adds its own children after these.
        /// </summary>
        internal override void AddChildren() {
            if(marginsModel != null)
                Children.Add(marginsModel);
            if(selectionOptionsModel != null)
                Children.Add(selectionOptionsModel);
            if(drillDownOptionsModel != null)
                Children.Add(drillDownOptionsModel);
            base.AddChildren();
        }
        internal override void Update() {
            // Creates new models over the diagram's current sub-objects and replaces whatever
            // models the fields held before.
            this.marginsModel = CreateModelItem<RectangleIndentsModel>(Diagram.Margins);
            this.selectionOptionsModel = CreateModelItem<SelectionOptionsModel>(Diagram.SelectionOptions);
            this.drillDownOptionsModel = CreateModelItem<DrillDownOptionsModel>(Diagram.DrillDownOptions);
            // The list is cleared before it is refilled, so a repeated Update rebuilds Children
            // from the new models. The base update runs last, once the children are in place.
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
