/*
 * Declares a visitor with thirty Visit overloads, one per math element class. They run from OMath
 * and OMathPara through accents, bars, boxes, delimiters, fractions, functions, limits, matrices,
 * n-ary operators, radicals and scripts. An overload added here must then be implemented by every
 * implementing visitor, or those classes stop compiling.
 */
namespace CYMENEX.IxriVik.Model {
	#region IMathObjectVisitor
	public interface IMathObjectVisitor {
		void Visit(OMath oMath);
		void Visit(OMathPara oMathPara);
		void Visit(Accent accent);
		void Visit(BarObject bar);
		void Visit(BorderBox borderBox);
		void Visit(BoxObject boxObject);
		void Visit(Delimiter delimiter);
		void Visit(Degree degree);
		void Visit(BaseArgumentObject argument);
		void Visit(EquationArray arrayObject);
		void Visit(Fraction fraction);
		void Visit(Denominator denominator);
		void Visit(Numenator numenator);
		void Visit(Function function);
		void Visit(FunctionName functionName);
		void Visit(GroupCharacter groupCharacter);
		void Visit(Limit limit);
		void Visit(LowerLimit lowerLimit);
		void Visit(UpperLimit upperLimit);
		void Visit(MatrixObject matrix);
		void Visit(MatrixRowObject matrix);
		void Visit(NAry nAry);
		void Visit(PhantomFunction phantom);
		void Visit(Radical radical);
		void Visit(SubscriptPart subscriptPart);
		void Visit(SuperscriptPart superscriptPart);
		void Visit(PreSubSuperscript preSubSuperscript);
		void Visit(Subscript subscript);
		void Visit(SubSuperscript subSuperscript);
		void Visit(Superscript superscript);
	}
	#endregion
}
