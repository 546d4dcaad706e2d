/*
 * Represents the formatter's final state, which reports that formatting is complete. Its finish
 * handlers for paragraph, section, line, page and column do no work: each one fails an assertion
 * in debug builds and returns Success.
 */
using CYMENEX.Data;
using System;
using System.Diagnostics;

namespace CYMENEX.IxriVik.Layout.Engine
{
    public class StateFinal : FormatterStartEndState
    {
        public StateFinal(LineFormatter formatter)
            : base(formatter)
        {
        }
        public override FormatterState Type { get { return FormatterState.Final; } }
        /// <summary>
        /// Always true, because no more content is formatted once this state is reached.
        /// </summary>
        public override bool FormattingComplete { get { return true; } }
        protected override FormatResult FinishParagraph()
        {
            // Debug.Assert(false) halts only debug builds; in release builds the call returns
            // Success without doing anything.
            Debug.Assert(false);
            return FormatResult.Success;
        }
        protected override FormatResult FinishSection()
        {
            Debug.Assert(false);
            return FormatResult.Success;
        }
        protected internal override FormatResult FinishLine(BoxInfo boxInfo)
        {
            Debug.Assert(false);
            return FormatResult.Success;
        }
        protected internal override FormatResult FinishPage(BoxInfo boxInfo)
        {
            Debug.Assert(false);
            return FormatResult.Success;
        }
        protected internal override FormatResult FinishColumn(BoxInfo boxInfo)
        {
            Debug.Assert(false);
            return FormatResult.Success;
        }
    }
}
