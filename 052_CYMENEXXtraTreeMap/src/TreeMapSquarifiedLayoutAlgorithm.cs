/*
 * Selects the squarified layout: each calculation builds a new SquarifiedAlgorithm from Direction,
 * and cloning yields a new instance of this class.
 */
namespace CYMENEX.XtraTreeMap
{
    public class TreeMapSquarifiedLayoutAlgorithm : TreeMapLayoutAlgorithmBase
    {
        protected override TreeMapElement CreateLayoutAlgorithm()
        {
            return new TreeMapSquarifiedLayoutAlgorithm();
        }
        protected override CYMENEX.TreeMap.Native.LayoutAlgorithmBase GetLayoutAlgorithm()
        {
            return new CYMENEX.TreeMap.Native.SquarifiedAlgorithm(Direction);
        }
    }
}
