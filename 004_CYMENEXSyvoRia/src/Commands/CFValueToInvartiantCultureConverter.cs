/*
 * Turns a conditional-formatting value into text written in the invariant culture. Values typed as
 * Formula, or starting with "=", are parsed relative to the sheet's active cell and rebuilt under
 * the invariant culture. Any other value is read as a number and reprinted the same way, and so is
 * a formula whose parse returns null. Text that does not convert to a number comes back as a
 * quoted formula string. Each step pushes state onto the shared WorkbookDataContext and pops it in
 * a finally block.
 */
using System;
using CYMENEX.SyvoRia.Model;
using System.Globalization;

namespace CYMENEX.SyvoRia.Commands
{
    public static class CFValueToInvartiantCultureConverter
    {
        public static string Convert(string value, ConditionalFormattingValueObjectType valueType, Worksheet activeSheet)
        {
            WorkbookDataContext context = activeSheet.DataContext;
            // Either test is enough, so a Num value written as "=A1" is still handled as a
            // formula.
            bool isFormula = valueType == ConditionalFormattingValueObjectType.Formula || value.StartsWith("=", StringComparison.Ordinal);
            if (isFormula)
            {
                CellPosition activeCell = activeSheet.Selection.ActiveCell;
                ParsedExpression expression = CreateParsedExpression(value, context, activeCell);
                if (expression != null)
                    return BuildExpressionString(expression, context, activeCell);
            }
            // A formula whose parse returned null falls through to here and is handled as plain
            // text.
            return ConvertNumeric(value, activeSheet.DataContext);
        }

        public static ParsedExpression CreateParsedExpression(string value, WorkbookDataContext context, CellPosition activeCell)
        {
            ParsedExpression expression = new ParsedExpression();
            context.PushCurrentCell(activeCell);
            try
            {
                return context.ParseExpression(value, OperandDataType.Default, false);
            }
            finally
            {
                context.PopCurrentCell();
            }
        }

        private static string BuildExpressionString(ParsedExpression expression, WorkbookDataContext context, CellPosition activeCell)
        {
            context.PushCulture(CultureInfo.InvariantCulture);
            context.PushCurrentCell(activeCell);
            try
            {
                return "=" + expression.BuildExpressionString(context);
            }
            finally
            {
                // Pops run in reverse order of the pushes, which leaves the context as it was
                // before the call.
                context.PopCurrentCell();
                context.PopCulture();
            }
        }

        private static string ConvertNumeric(string value, WorkbookDataContext context)
        {
            // The string is read before the invariant culture is pushed, so it is parsed under the
            // context's current culture and only printed in the invariant one.
            VariantValue numValue = VariantValue.ConvertStringToDoubleCore(value, context, false);
            if (!numValue.IsNumeric)
                return "=\"" + value + "\"";

            context.PushCulture(CultureInfo.InvariantCulture);
            try
            {
                string str = numValue.ToText(context).InlineTextValue;
                return str;
            }
            finally
            {
                context.PopCulture();
            }
        }
    }
}
