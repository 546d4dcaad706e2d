using System;

namespace CYMENEX.SyvoRia.Model
{
    /// <summary>
    /// Represents a suggestion that allow to fix associated issue
    /// </summary>
    public abstract class ParserSuggestion
    {
        public abstract string TryApplyCorrection(String formula);
    }

    /// <summary>
    /// Represents a suggestion that close a bracket opening
    /// </summary>
    public class CloseBracketSuggestion : ParserSuggestion
    {
        private readonly int position;

        /// <summary>
        /// Creates and returns a new instance of <see cref="CloseBracketSuggestion"/>.
        /// </summary>
        /// <param name="position">Position to close the bracket</param>
        public CloseBracketSuggestion(int position)
        {
            this.position = position;
        }

        /// <summary>
        /// Position to close the bracket
        /// </summary>
        public int Position
        {
            get { return this.position; }
        }

        /// <summary>
        /// Tries to apply the correction to the formula
        /// </summary>
        /// <param name="formula">The original formula</param>
        /// <returns>The corrected formula</returns>
        public override string TryApplyCorrection(String formula)
        {
            // Returns null when the position lies past the end of the formula. A position equal to
            // the length is allowed and appends the bracket at the end, e.g. "SUM(A1" with
            // position 6 gives "SUM(A1)".
            if (formula.Length < this.position)
                return null;

            return formula.Insert(this.position, ")");
        }
    }

    /// <summary>
    /// Same correction as the base class. The separate type lets callers tell a bracket that closes
    /// a function call from any other bracket.
    /// </summary>
    public class FunctionCloseBracketSuggestion : CloseBracketSuggestion
    {
        public FunctionCloseBracketSuggestion(int position)
            : base(position)
        {
        }
    }
}
