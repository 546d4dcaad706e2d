/*
 * Hot zones hit-test a point on a page at a given dpi and zoom and accept visitors; round zones
 * add a center and a radius.
 */
namespace CYMENEX.IxriVik.Layout {
	#region IHotZone
	public interface IHotZone {
		bool HitTest(System.Drawing.Point point, int pageIndex, float dpi, float zoomFactor);
		void Accept(IHotZoneVisitor visitor);
	}
	#endregion
	#region IRoundHotZone
	public interface IRoundHotZone : IHotZone {
		System.Drawing.PointF Center { get; }
		float Radius { get; }
	}
	#endregion
}
