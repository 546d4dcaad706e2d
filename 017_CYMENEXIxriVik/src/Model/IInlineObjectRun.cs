/*
 * Declares measuring a run with an object measurer and creating its layout box.
 */
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout;
using System.Drawing;

namespace CYMENEX.IxriVik.Model {
	public interface IInlineObjectRun {
		Size MeasureRun(IObjectMeasurer measurer);
		Box CreateBox();
	}
}
