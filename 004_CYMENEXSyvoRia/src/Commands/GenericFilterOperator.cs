/*
 * Lists comparison operators a filter can use, with None as the zero default.
 */
namespace CYMENEX.SyvoRia.Commands {
	#region GenericFilterOperator
	public enum GenericFilterOperator {
		None,
		Equals,
		DoesNotEqual,
		Greater,
		GreaterOrEqual,
		Less,
		LessOrEqual,
		BeginsWith,
		DoesNotBeginWith,
		EndsWith,
		DoesNotEndWith,
		Contains,
		DoesNotContain
	}
	#endregion
}
