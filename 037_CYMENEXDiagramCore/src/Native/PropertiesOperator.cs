
namespace CYMENEX.Diagram.Core.Native {
	/// <summary>
	/// Combines property conditions with And or Or.
	/// </summary>
	public enum PropertiesOperator {
		And,
		Or
	}
}
