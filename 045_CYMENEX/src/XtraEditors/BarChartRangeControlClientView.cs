using CYMENEX.Sparkline;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using System.ComponentModel;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Represents view settings for the  <see cref="NumericChartRangeControlClient"/> in the Bar Chart mode.
    /// </summary>
    public class BarChartRangeControlClientView : ChartRangeControlClientView
    {
        private const int defaultBarDistance = 10;

        /// <summary>
        /// The cast holds because every constructor passes a BarSparklineView to the base.
        /// </summary>
        internal new CYMENEX.Sparkline.BarSparklineView SparklineView
        {
            get
            {
                return (BarSparklineView)base.SparklineView;
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies the distance (in pixels) between individual bars in the numeric chart range control client.
        /// </summary>
        [XtraSerializableProperty]
        [DefaultValue(BarChartRangeControlClientView.defaultBarDistance), Description(""),
        DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.XtraEditors.BarChartRangeControlClientView.BarDistance")]
        public int BarDistance
        {
            get
            {
                return this.SparklineView.BarDistance;
            }
            set
            {
                // Changed is raised only on a real change, so assigning the current value notifies
                // nobody.
                if (this.SparklineView.BarDistance != value)
                {
                    this.SparklineView.BarDistance = value;
                    this.RaiseChanged();
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarChartRangeControlClientView"/> class with default settings.
        /// </summary>
        public BarChartRangeControlClientView() : this(new BarSparklineView()) { }

        protected BarChartRangeControlClientView(BarSparklineView view) : base(view)
        {
            // This must match the DefaultValue attribute, or the designer would treat a fresh
            // instance's value as modified.
            this.SparklineView.BarDistance = defaultBarDistance;
        }

        protected override ChartRangeControlClientView CreateInstance()
        {
            return new BarChartRangeControlClientView();
        }

        /// <summary>
        /// The clone comes from CreateInstance, so it is always a BarChartRangeControlClientView
        /// and the cast succeeds.
        /// </summary>
        protected override void Assign(ChartRangeControlClientView clone)
        {
            base.Assign(clone);
            var barClone = (BarChartRangeControlClientView)clone;
            barClone.BarDistance = this.BarDistance;
        }
    }
}
