/*
 * Contract that computes tooltip information for a given point.
 */
using System.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Services {
	#region IToolTipService
	public interface IToolTipService {
		ToolTipControlInfo CalculateToolTipInfo(Point point);
	}
	#endregion
}
