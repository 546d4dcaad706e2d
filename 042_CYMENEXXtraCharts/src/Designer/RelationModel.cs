/*
 * Presents a chart relation and its two series points as designer models. The constructor wraps
 * the parent point once and keeps that wrapper. Update replaces the child wrapper with one for the
 * relation's current child point, then rebuilds the model's children. RelationSeriesPointModel
 * reads the point's argument and first two values from the point on every access.
 */
namespace CYMENEX.XtraCharts.Designer {
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Designer.Native;
    using System.ComponentModel;

    [ModelOf(typeof(Relation))]
    public class RelationModel : ChartElementModel
    {
        private readonly RelationSeriesPointModel parentPointModel;
        private RelationSeriesPointModel childPointModel;

        protected Relation Relation { get { return (Relation)ChartElement; } }	

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Relation.ChildPoint")]
        public RelationSeriesPointModel ChildPoint
        {
            get { return childPointModel; }
            // A null value passes null; otherwise the underlying SeriesPoint, not the wrapper,
            // goes to SetProperty.
            set { SetProperty("ChildPoint", value != null ? value.SeriesPointModel : null); }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Relation.ParentPoint")]
        public RelationSeriesPointModel ParentPoint
        {
            get { return parentPointModel; }
        }
        protected internal RelationModel(Relation relation, CustomModelProvider customModelProvider)
            : base(relation, customModelProvider)
        {
            parentPointModel = new RelationSeriesPointModel(relation.ParentPoint);
            // Creates the first child wrapper; without this call, ChildPoint would return null
            // until Update ran.
            Update();
        }
        internal override void Update()
        {
            // Each call creates a new wrapper, so an earlier ChildPoint instance still refers to
            // the previous point.
            childPointModel = new RelationSeriesPointModel(Relation.ChildPoint);
            this.ClearChildren();
            this.AddChildren();
            base.Update();
        }
    }
    public class RelationSeriesPointModel
    {
        private readonly SeriesPoint innerPoint;

        [Browsable(false)]
        public SeriesPoint SeriesPointModel { get { return innerPoint; } }
        public string Argument { get { return innerPoint.Argument; } }
        /// <summary>
        /// Indices 0 and 1 select the point's first and second values.
        /// </summary>
        public string Value1 { get { return innerPoint.GetValueString(0); } }
        public string Value2 { get { return innerPoint.GetValueString(1); } }
        protected internal RelationSeriesPointModel(SeriesPoint seriesPoint)
        {
            innerPoint = seriesPoint;
        }
        public override string ToString()
        {
            return innerPoint.ToString();
        }
    }
}
