/*
 * Names the visualizer part hit at a point: an outer side, a center zone, a nested center zone, or
 * Nothing.
 */
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraBars.Docking {
	public enum VisualizerHitInfoType { Top, Bottom, Left, Right, CenterCenter, CenterTop, CenterBottom, CenterLeft, CenterRight,
	CenterNestedTop, CenterNestedBottom, CenterNestedLeft, CenterNestedRight, Nothing };
}
