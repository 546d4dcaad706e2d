/*
 * Declares a visitor with one Visit overload for each of six connection parameter kinds, so each
 * kind is handled in its own method.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IConnectionParameterVisitor {
		void Visit(ConnectionParameterPrompt prompt);
		void Visit(ConnectionParameterBoolean booleanParameter);
		void Visit(ConnectionParameterInteger integerParameter);
		void Visit(ConnectionParameterDouble doubleParameter);
		void Visit(ConnectionParameterString stringParameter);
		void Visit(ConnectionParameterFormula prompt);
	}
}
