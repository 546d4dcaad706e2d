/*
 * Declares a service that returns an image of a chart for given integer bounds.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface IChartImageService {
		DXImage GetImage(IChartBase chart, Rectangle bounds);
	}
}
