/*
 * Designer model for a grid pane layout. Direction and AutoLayoutMode pass straight through to the
 * wrapped GridPaneLayout. Its row and column definition collections are each wrapped once in a
 * LayoutDefinitionCollectionModel and edited through a collection editor. Update refreshes both
 * collection models first, then clears and rebuilds this model's children so that the row model
 * and then the column model come before whatever the base adds.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
    [
    ModelOf(typeof(GridPaneLayout)),
    TypeConverter(typeof(CYMENEX.XtraCharts.Design.GridPaneLayoutTypeConverter)),
    DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.GridPaneLayout")
    ]
    public class GridPaneLayoutModel : ChartElementModel {
        /// <summary>
        /// Assigned only in the constructor and readonly, so RowDefinitions and ColumnDefinitions
        /// return the same instances across every update.
        /// </summary>
        readonly LayoutDefinitionCollectionModel rowDefinitionsCollectionModel;
        readonly LayoutDefinitionCollectionModel columnDefinitionsCollectionModel;

        protected GridPaneLayout GridPaneLayout {
            get { return (GridPaneLayout)ChartElement; }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.GridPaneLayout.Direction"),
        LocalizableCategory(DesignerCategories.Behavior)
        ]
        public PaneLayoutDirection Direction {
            get { return GridPaneLayout.Direction; }
            set { SetProperty("Direction", value); }
        }
        [
        PropertyForOptions,
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.GridPaneLayout.AutoLayoutMode"),
        LocalizableCategory(DesignerCategories.Behavior)
        ]
        public PaneAutoLayoutMode AutoLayoutMode {
            get { return GridPaneLayout.AutoLayoutMode; }
            set { SetProperty("AutoLayoutMode", value); }
        }
        [
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.GridPaneLayout.RowDefinitions"),
        LocalizableCategory(DesignerCategories.Elements)
        ]
        [System.ComponentModel.Editor(typeof(LayoutDefinitionModelCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public LayoutDefinitionCollectionModel RowDefinitions {
            get { return rowDefinitionsCollectionModel; }
        }
        [
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.GridPaneLayout.ColumnDefinitions"),
        LocalizableCategory(DesignerCategories.Elements)
        ]
        [System.ComponentModel.Editor(typeof(LayoutDefinitionModelCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public LayoutDefinitionCollectionModel ColumnDefinitions {
            get { return columnDefinitionsCollectionModel; }
        }

        protected internal GridPaneLayoutModel(GridPaneLayout gridPaneLayout, CustomModelProvider customModelProvider)
            : base(gridPaneLayout, customModelProvider) {
            // Both collection models must be assigned before the Update call below, because Update
            // and AddChildren dereference them.
            rowDefinitionsCollectionModel = CreateModelItem<LayoutDefinitionCollectionModel>(this.GridPaneLayout.RowDefinitions);
            columnDefinitionsCollectionModel = CreateModelItem<LayoutDefinitionCollectionModel>(this.GridPaneLayout.ColumnDefinitions);
            Update();
        }
        internal override void AddChildren() {
            // Called right after ClearChildren in Update, so each rebuild adds the two collection
            // models ahead of the base class's children.
            Children.Add(rowDefinitionsCollectionModel);
            Children.Add(columnDefinitionsCollectionModel);
            base.AddChildren();
        }
        internal override void Update() {
            // The collection models are refreshed before they are re-added as children and before
            // base.Update runs.
            rowDefinitionsCollectionModel.Update();
            columnDefinitionsCollectionModel.Update();
            ClearChildren();
            AddChildren();
            base.Update();
        }
    }
}
