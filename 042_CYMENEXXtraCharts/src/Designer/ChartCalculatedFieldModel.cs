/*
 * Exposes a ChartCalculatedField to the chart designer as an editable model. Each public property
 * reads its value straight from the wrapped field, and each setter hands the new value to
 * SetProperty under the property's name rather than writing to the field directly. The attributes
 * control each property's grid category, display-name resource, order in the options view and
 * editor. The explicit interface members forward to the wrapped field cast to that interface, so
 * callers using ICalculatedField or IChartCalculatedField see the field's own answers.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;
using System.Drawing.Design;
using CYMENEX.XtraReports.UI;
using CYMENEX.XtraReports.Native;
using CYMENEX.Charts.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(ChartCalculatedField))]
    [TypeConverter(typeof(CalculatedFieldTypeConverter))]
    public class ChartCalculatedFieldModel : ChartElementNamedModel, IChartCalculatedField, ICalculatedField {
        /// <summary>
        /// Casts the base ChartElement. This holds because the constructor always passes a
        /// ChartCalculatedField to the base.
        /// </summary>
        internal ChartCalculatedField CalculatedField { get { return (ChartCalculatedField)ChartElement; } }
        /// <summary>
        /// The third PropertyForOptions argument orders the options view: DisplayName 0, FieldType
        /// 1, DataMember 2, Expression 3.
        /// </summary>
        [LocalizableCategory(DesignerCategories.General), PropertyForOptions(-1, "General", 0), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartCalculatedField.DisplayName")]
        public string DisplayName { get { return CalculatedField.DisplayName; } set { SetProperty("DisplayName", value); } }
        [LocalizableCategory(DesignerCategories.Data), PropertyForOptions(-1, "General", 1), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartCalculatedField.FieldType")]
        public ChartCalculatedFieldType FieldType { get { return CalculatedField.FieldType; } set { SetProperty("FieldType", value); } }
        /// <summary>
        /// Unlike its neighbours, DataSource has no PropertyForOptions attribute. Its value is
        /// shown through ChartDataSourceConverter and picked with CalculatedFieldDataSourceEditor.
        /// </summary>
        [LocalizableCategory(DesignerCategories.Data), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartCalculatedField.DataSource")]
        [TypeConverter(typeof(ChartDataSourceConverter))]
        [Editor(typeof(CalculatedFieldDataSourceEditor), typeof(UITypeEditor))]
        public object DataSource { get { return CalculatedField.DataSource; } set { SetProperty("DataSource", value); } }
        [LocalizableCategory(DesignerCategories.Data), PropertyForOptions(-1, "General", 2), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartCalculatedField.DataMember")]
        [Editor(typeof(CalculatedFieldDataMemberModelEditor), typeof(UITypeEditor))]
        public string DataMember { get { return CalculatedField.DataMember; } set { SetProperty("DataMember", value); } }
        [LocalizableCategory(DesignerCategories.Data), PropertyForOptions(-1, "General", 3)]
        [Editor("CYMENEX.XtraCharts.Design.ChartCalculatedFieldExpressionEditor,CYMENEX.XtraCharts.Extensions", typeof(UITypeEditor))]
        [UseEditor(typeof(ChartCalculatedFieldExpressionEditorControl), typeof(ChartCalculatedFieldExpressionEditorControlAdapter))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartCalculatedField.Expression")]
        public string Expression { get { return CalculatedField.Expression; } set { SetProperty("Expression", value); } }

        protected internal ChartCalculatedFieldModel(ChartCalculatedField calculatedField, CustomModelProvider customModelProvider)
            : base(calculatedField, customModelProvider) {
        }

        /// <summary>
        /// Implemented explicitly because ICalculatedField.FieldType has type FieldType, while the
        /// public FieldType property has type ChartCalculatedFieldType. The two cannot share one
        /// member.
        /// </summary>
        FieldType ICalculatedField.FieldType
        {
            get
            {
                return ((ICalculatedField)CalculatedField).FieldType;
            }
        }
        object ICalculatedField.DataSource
        {
            get
            {
                return ((ICalculatedField)CalculatedField).DataSource;
            }
        }
        /// <summary>
        /// The owner data source and platform instance are read from the wrapped field, not from
        /// this model.
        /// </summary>
        object IChartCalculatedField.OwnerDataSource
        {
            get { return ((IChartCalculatedField)CalculatedField).OwnerDataSource; }
        }
        IChartCalculatedField IChartCalculatedField.PlatformInstance
        {
            get { return ((IChartCalculatedField)CalculatedField).PlatformInstance; }
        }
    }
}
