/*
 * Holds small value types: a drawing object paired with its anchor points, and a two-coordinate
 * point in doubles.
 */
namespace CYMENEX.SyvoRia.Model
{
    public struct DrawingObjectActualInfo
    {
        /// <summary>
        /// Chaining to this() initializes the auto-property backing fields before they are
        /// assigned.
        /// </summary>
        public DrawingObjectActualInfo(IDrawingObject drawing, AnchorPointPair achorPoints) : this()
        {
            this.DrawingObject = drawing;
            this.AnchorPoints = achorPoints;
        }

        public IDrawingObject DrawingObject { get; private set; }

        public AnchorPointPair AnchorPoints { get; private set; }
    }

    public struct PointD
    {
        public double X { get; set; }

        public double Y { get; set; }

        public PointD(double x, double y) : this()
        {
            this.X = x;
            this.Y = y;
        }
    }
}
