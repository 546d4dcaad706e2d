/*
 * Declares an abstract worksheet-function base whose constructor is protected, so only subclasses
 * can create instances.
 */
namespace CYMENEX.SyvoRia.Model {
	public abstract class InternalFunction : WorksheetFunctionBase {
		protected InternalFunction() { }
	}
}
