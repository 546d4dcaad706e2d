/*
 * Declares a math token exposing only its read-only MathTokenType.
 */
namespace CYMENEX.IxriVik.Model {
	#region IMathToken
	public interface IMathToken {
		MathTokenType Type { get; }
	}
	#endregion
}
