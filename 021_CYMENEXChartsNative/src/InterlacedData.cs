/*
 * Holds an immutable pair of near and far positions, set once by the constructor and exposed
 * read-only.
 */
namespace CYMENEX.Charts.Native
{
    public struct InterlacedData
    {
        private readonly double near;
        private readonly double far;

        public double Near
        {
            get { return near; }
        }

        public double Far
        {
            get { return far; }
        }

        public InterlacedData(double near, double far) { this.near = near; this.far = far; }
    }
}
