using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	/// <summary>
	/// Declares a service that returns an image of a form control within given bounds.
	/// </summary>
	public interface IFormControlImageService {
		DXImage GetImage(FormControlBase formControl, Rectangle bounds);
	}
}
