/*
 * Declares a generic delegate that converts a source-typed value into a target-typed value.
 */
namespace CYMENEX.SyvoRia.Utils {
	public delegate TTargetType ConvertMethod<TSourceType, TTargetType>(TSourceType value);
}
