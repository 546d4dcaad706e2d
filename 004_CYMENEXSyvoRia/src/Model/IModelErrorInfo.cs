/*
 * Error description that carries a type and accepts a visitor, which returns an
 * ErrorHandlingResult.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IModelErrorInfo
	public interface IModelErrorInfo {
		ModelErrorType ErrorType { get; }
		ErrorHandlingResult Visit(IErrorInfoVisitor visitor);
	}
	#endregion
}
