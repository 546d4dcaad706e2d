/*
 * Declares lookups of a connection site's point and angle by site id.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
	public interface IConnectionSiteProvider {
		PointF CalculateConnectionSite(int connectionSiteId);
		int CalculateConnectionSiteAngle(int connectionSiteId);
	}
}
