/*
 * Base designer model for 2D XY series views. Update rebuilds child models for the shadow, first
 * point, last point and empty point options. It also looks up the pane and axis models the view
 * points to in the parent chart model, then refreshes the child list. Pane, axis and point
 * properties write back through SetProperty by name. ProcessMessage turns incoming pane and axis
 * models into their underlying chart elements before they are set.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using System.ComponentModel;
    using System.Drawing.Design;
    using CYMENEX.Data;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.XtraCharts.Localization;

    [ModelOf(typeof(XYDiagramSeriesViewBase))]
    public abstract class XYDiagramSeriesViewBaseModel : XYDiagram2DSeriesViewBaseModel
    {
        /// <summary>
        /// All seven fields stay null until Update runs. Shadow is created on every Update, while
        /// the pane and axis fields are filled only when a parent chart model is found.
        /// </summary>
        ShadowModel shadowModel;
        XYDiagramPaneBaseModel paneModel;
        AxisXBaseModel axisXModel;
        AxisYBaseModel axisYModel;
        SidePointModel firstPointModel;
        SidePointModel lastPointModel;
        EmptyPointOptionsModel emptyPointOptionsModel;

        /// <summary>
        /// Returns the same model as EmptyPointOptions. It gives subclasses a protected way to
        /// reach it.
        /// </summary>
        protected EmptyPointOptionsModel ActualEmptyPointOptionsModel { get => EmptyPointOptions; }
        protected XYDiagramSeriesViewBase SeriesView { get => (XYDiagramSeriesViewBase)base.SeriesView; }

        [DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.XYDiagramSeriesViewBase.Shadow")]
        public ShadowModel Shadow { get => shadowModel; }

        /// <summary>
        /// The editor type is named by a string with an assembly name, so it is resolved at run
        /// time rather than at compile time.
        /// </summary>
        [Editor("CYMENEX.XtraCharts.Designer.Native.PaneModelUITypeEditor,CYMENEX.XtraCharts.Wizard, Culture=neutral", typeof(UITypeEditor))]
        [PropertyForOptions("Layout", 1)]
        [UseAsSimpleProperty]
        [DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.XYDiagramSeriesViewBase.Pane")]        
        public XYDiagramPaneBaseModel Pane
        {
            get
            {
                return paneModel;
            }
            set
            {
                // The getter returns a model, but ProcessMessage passes the unwrapped pane element
                // to SetProperty. Callers that set this property directly go straight to
                // SetProperty.
                SetProperty("Pane", value);
            }
        }
        [Editor("CYMENEX.XtraCharts.Designer.Native.AxisXModelUITypeEditor,CYMENEX.XtraCharts.Wizard, Culture=neutral", typeof(UITypeEditor))]
        [PropertyForOptions("Layout", 1)]
        [UseAsSimpleProperty]
        [DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.XYDiagramSeriesViewBase.AxisX")]        
        [TypeConverter(typeof(AxisTypeConverter))]
        public AxisXBaseModel AxisX
        {
            get
            {
                return axisXModel;
            }
            set
            {
                SetProperty("AxisX", value);
            }
        }
        [Editor("CYMENEX.XtraCharts.Designer.Native.AxisYModelUITypeEditor,CYMENEX.XtraCharts.Wizard, Culture=neutral", typeof(UITypeEditor))]
        [PropertyForOptions("Layout", 1)]
        [UseAsSimpleProperty]
        [DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.XYDiagramSeriesViewBase.AxisY")]        
        [TypeConverter(typeof(AxisTypeConverter))]
        public AxisYBaseModel AxisY
        {
            get
            {
                return axisYModel;
            }
            set
            {
                SetProperty("AxisY", value);
            }
        }
        [DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.XYDiagramSeriesViewBase.FirstPoint")]
        public SidePointModel FirstPoint
        {
            get
            {
                return firstPointModel;
            }
            set
            {
                SetProperty("FirstPoint", value);
            }
        }
        [DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.XYDiagramSeriesViewBase.LastPoint")]
        public SidePointModel LastPoint
        {
            get
            {
                return lastPointModel;
            }
            set
            {
                SetProperty("LastPoint", value);
            }
        }
        [DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.XYDiagramSeriesViewBase.EmptyPointOptions")]
        public EmptyPointOptionsModel EmptyPointOptions { get => emptyPointOptionsModel; }

        protected internal XYDiagramSeriesViewBaseModel(XYDiagramSeriesViewBase seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider)
        {
        }

        /// <summary>
        /// Virtual so subclasses can supply their own empty point options model. Update calls it
        /// after the side point models are built.
        /// </summary>
        protected virtual EmptyPointOptionsModel CreateEmptyPointOptionsModel()
        {
            return CreateModelItem<EmptyPointOptionsModel>(SeriesView.EmptyPointOptions);
        }
        /// <summary>
        /// Adds only the models this class created. Pane and axes are left out because they are
        /// existing models looked up from the chart. Null checks skip children that have not been
        /// built yet.
        /// </summary>
        internal override void AddChildren()
        {
            if (shadowModel != null)
            {
                Children.Add(shadowModel);
            }
            if (firstPointModel != null)
            {
                Children.Add(firstPointModel);
            }
            if (lastPointModel != null)
            {
                Children.Add(lastPointModel);
            }
            if (emptyPointOptionsModel != null)
            {
                Children.Add(emptyPointOptionsModel);
            }
            // Runs after this class's own children, so they come first in the list.
            base.AddChildren();
        }
        internal override void Update()
        {
            // Created before the parent check, so the shadow model is refreshed even when no chart
            // model is found.
            shadowModel = CreateModelItem<ShadowModel>(SeriesView.Shadow);

            ChartModel parentChart = FindParent<ChartModel>();
            // Without a parent chart, Update stops here. The pane, axis, point and empty point
            // models keep their earlier values, the children are not rebuilt, and base.Update is
            // skipped.
            if (parentChart == null)
                return;
            // A null reference on the view clears the cached model. This keeps a pane or axis that
            // was removed from being shown. The lookup result is cast, so it must be the expected
            // model type.
            if (SeriesView.Pane != null)
                paneModel = (XYDiagramPaneBaseModel)parentChart.FindElementModel(SeriesView.Pane);
            else
                paneModel = null;
            if (SeriesView.AxisX != null)
                axisXModel = (AxisXBaseModel)parentChart.FindElementModel(SeriesView.AxisX);
            else
                axisXModel = null;
            if (SeriesView.AxisY != null)
                axisYModel = (AxisYBaseModel)parentChart.FindElementModel(SeriesView.AxisY);
            else
                axisYModel = null;

            firstPointModel = CreateModelItem<SidePointModel>(SeriesView.FirstPoint);
            lastPointModel = CreateModelItem<SidePointModel>(SeriesView.LastPoint);
            // Goes through the virtual factory so subclass overrides take effect.
            emptyPointOptionsModel = CreateEmptyPointOptionsModel();

            // The models must be rebuilt before this point, because AddChildren reads the fields
            // just assigned above. Clearing first keeps the old children from being duplicated.
            ClearChildren();
            AddChildren();
            base.Update();
        }
        internal override void ProcessMessage(ViewMessage message)
        {
            if (message.Name == "Pane")
            {
                // The message carries a pane model. Its Pane element, not the model itself, is
                // what gets passed to SetProperty.
                SetProperty(message.Name, ((XYDiagramPaneBaseModel)message.Value).Pane);
            }
            else if (message.Name == "AxisX")
            {
                // Casts the message value to the X axis model and then to Axis2DModel to reach the
                // Axis element. Both casts throw if the value is of another type.
                SetProperty(message.Name, ((Axis2DModel)(AxisXBaseModel)message.Value).Axis);
            }
            else if (message.Name == "AxisY")
            {
                SetProperty(message.Name, ((Axis2DModel)(AxisYBaseModel)message.Value).Axis);
            }
            else
            {
                // Names other than these three fall through to the base handler unchanged.
                base.ProcessMessage(message);
            }
        }
    }
}
