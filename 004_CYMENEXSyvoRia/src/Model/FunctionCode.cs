/*
 * Implements the worksheet function CODE, which returns the first byte produced when the first
 * character of its text argument is encoded with a writable clone of DXEncoding.Default. The
 * argument is converted to text through GetText from the base class, and errors at either step are
 * passed through unchanged. The parameter list is built once by PrepareParameters and shared by
 * every instance.
 */
namespace CYMENEX.SyvoRia.Model {
    using System.Collections.Generic;
    using CYMENEX.SyvoRia.Localization;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.SyvoRia.Utils;
    public class FunctionCode : WorksheetFunctionTextArgumentBase {
        #region Fields
        /// <summary>
        /// Built once in the static initializer, so all FunctionCode instances return the same
        /// collection from Parameters.
        /// </summary>
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();
        #endregion
        #region Public properties
        public override string Name { get { return "CODE"; } }
        public override int Code { get { return 121; } }
        public override FunctionParameterCollection Parameters { get { return functionParameters; } }
        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
        #endregion
        /// <summary>
        /// Empty text yields ErrorInvalidValueInFunction. For "Abc", only 'A' is encoded, and its
        /// first byte is returned as a double.
        /// </summary>
        protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
            VariantValue arg1 = arguments[0];
            if (arg1.IsError)
                return arg1;
            VariantValue text = GetText(context, arg1);
            if (text.IsError)
                return text;
            string textValue = text.GetTextValue(context.StringTable);
            if (string.IsNullOrEmpty(textValue))
                return VariantValue.ErrorInvalidValueInFunction;
            string ch = new string(textValue[0], 1);
            // Encoding.Clone gives a writable copy, so the fallbacks can be set without touching
            // the shared Default instance. With replacement fallbacks, a character the encoding
            // cannot represent becomes replacement bytes rather than throwing.
            System.Text.Encoding encoding = (System.Text.Encoding)CYMENEX.Utils.DXEncoding.Default.Clone();
            encoding.EncoderFallback = System.Text.EncoderFallback.ReplacementFallback;
            encoding.DecoderFallback = System.Text.DecoderFallback.ReplacementFallback;
            byte[] buffer = encoding.GetBytes(ch);
            if (buffer.Length == 0)
                return VariantValue.ErrorInvalidValueInFunction;
            // Only the lead byte is returned, so the result is always in 0..255, even for a
            // character that encodes to several bytes.
            return (double)buffer[0];
        }
        /// <summary>
        /// Declares a single Value parameter, flagged DoNotDereferenceEmptyValueAsZero.
        /// </summary>
        static FunctionParameterCollection PrepareParameters() {
            FunctionParameterCollection parameters = new FunctionParameterCollection();
            parameters.Add(new FunctionParameter(OperandDataType.Value, FunctionParameterOption.DoNotDereferenceEmptyValueAsZero));
            return parameters;
        }
    }
}
