/*
 * Visitor with one overload per error info type, each returning an ErrorHandlingResult; a new
 * error info class needs a matching overload here.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IErrorInfoVisitor (interface)
	public interface IErrorInfoVisitor {
		ErrorHandlingResult Visit(ModelErrorInfo info);
		ErrorHandlingResult Visit(ClarificationErrorInfo info);
		ErrorHandlingResult Visit(ModelErrorInfoWithArgs info);
		ErrorHandlingResult Visit(ProtectedRangeErrorInfo info);
		ErrorHandlingResult Visit(ReadonlyObjectErrorInfo info);
		ErrorHandlingResult Visit(DataBindingErrorInfo info);
	}
	#endregion
}
