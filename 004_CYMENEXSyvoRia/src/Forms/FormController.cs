/*
 * Abstract base requiring every subclass to supply a parameterless ApplyChanges method.
 */
namespace CYMENEX.SyvoRia.Forms {
	public abstract class FormController {
		public abstract void ApplyChanges();
	}
}
