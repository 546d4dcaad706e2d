/*
 * Takes model error info and returns how the error was handled.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IErrorHandler {
		ErrorHandlingResult HandleError(IModelErrorInfo errorInfo);
	}
}
