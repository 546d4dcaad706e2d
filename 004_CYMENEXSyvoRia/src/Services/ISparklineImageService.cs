/*
 * Declares a service that returns an image of one sparkline in its group, within bounds, using a
 * layout unit converter.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface ISparklineImageService {
		DXImage GetImage(SparklineGroup sparklineGroup, ModelSparkline sparkline, Rectangle bounds, DocumentLayoutUnitConverter layoutUnitConverter);
	}
}
