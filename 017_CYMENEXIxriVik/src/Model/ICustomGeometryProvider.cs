/*
 * Declares a provider returning custom geometry calculated for a given Size.
 */
using System.Drawing;

namespace CYMENEX.IxriVik.Model {
	public interface ICustomGeometryProvider {
		Office.Drawing.ModelShapeCustomGeometry GetCalculatedGeometry(Size size);
	}
}
