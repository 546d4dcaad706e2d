/*
 * Configures the striped layout, whose one extra setting, the last stripe's minimum thickness, is
 * clamped into the range 0 to 1 before being stored. Each calculation builds a StripedAlgorithm
 * from Direction and that thickness.
 */
namespace CYMENEX.XtraTreeMap
{
    public class TreeMapStripedLayoutAlgorithm : TreeMapLayoutAlgorithmBase
    {
        double lastStripeMinThickness = 0.025;
        [System.ComponentModel.Description("Gets or sets the minimum thickness of the last strip.")]
        [CYMENEX.Utils.Serializing.XtraSerializableProperty]
        [System.ComponentModel.DefaultValue(0.025)]
        public double LastStripeMinThickness
        {
            get { return lastStripeMinThickness; }
            set
            {
                // Clamping happens before the comparison: 1.5 becomes 1 and -0.2 becomes 0, and
                // setting 1.5 when 1 is already stored changes nothing.
                double coercedValue = CoerceValue(value);
                if (lastStripeMinThickness != coercedValue)
                {
                    ApplyPropertyChanging();
                    lastStripeMinThickness = coercedValue;
                    RaiseLayoutAlgorithmChanged();
                }
            }
        }
        double CoerceValue(double value)
        {
            double minValue = 0d;
            double maxValue = 1d;
            if (value > maxValue)
                return maxValue;
            if (value < minValue)
                return minValue;
            return value;
        }
        protected override TreeMapElement CreateLayoutAlgorithm()
        {
            return new TreeMapStripedLayoutAlgorithm();
        }
        protected override CYMENEX.TreeMap.Native.LayoutAlgorithmBase GetLayoutAlgorithm()
        {
            return new CYMENEX.TreeMap.Native.StripedAlgorithm(Direction, LastStripeMinThickness);
        }
        public override void Assign(TreeMapElement obj)
        {
            base.Assign(obj);
            TreeMapStripedLayoutAlgorithm algorithm = obj as TreeMapStripedLayoutAlgorithm;
            // Copied through the setter, so the value is clamped again and a change raises
            // LayoutAlgorithmChanged.
            if (algorithm != null)
                LastStripeMinThickness = algorithm.LastStripeMinThickness;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            TreeMapStripedLayoutAlgorithm algorithm = obj as TreeMapStripedLayoutAlgorithm;
            // Thickness is compared exactly as a double, then base checks the type and Direction.
            return algorithm != null && algorithm.LastStripeMinThickness == LastStripeMinThickness && base.Equals(algorithm);
        }
    }
}
