/*
 * Defines spreadsheet worksheet functions, mostly statistical, that plug into shared base classes
 * which resolve arguments and call the overrides here. Most classes declare a name, a numeric code
 * and a parameter list, then either compute a value in EvaluateCore or swap in a hook of a parent
 * function. Arguments arrive as VariantValues in parameter order, and any conversion error is
 * returned at once. CONFIDENCE.T, RSQ, VARA and VARPA reuse their parents' math, while FORECAST,
 * STEYX, GROWTH and LOGEST hand their work to CorrelationMath or RegressionMath.
 */
namespace CYMENEX.SyvoRia.Model {
	#region FunctionConfidenceDotT
	/// <summary>
	/// CONFIDENCE.T reuses the GetResult inherited from FunctionTDotInv and scales it into a
	/// confidence half-width by the standard deviation over the square root of the sample size.
	/// </summary>
	public class FunctionConfidenceDotT : FunctionTDotInv {
#region Fields
		/// <summary>
		/// Built once when the type initializes and shared by every instance, so the collection is
		/// not rebuilt per call.
		/// </summary>
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		#region Properties
		public override string Name { get { return "CONFIDENCE.T"; } }
		public override int Code { get { return 16498; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		#endregion
		protected override VariantValue EvaluateCore(System.Collections.Generic.IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue argValue = arguments[0].ToNumeric(context);
			if (argValue.IsError)
				return argValue;
			double alpha = argValue.NumericValue;
			argValue = arguments[1].ToNumeric(context);
			if (argValue.IsError)
				return argValue;
			double s = argValue.NumericValue;
			argValue = arguments[2].ToNumeric(context);
			if (argValue.IsError)
				return argValue;
			// The cast truncates toward zero, so a size of 2.9 is treated as 2.
			int n = (int)argValue.NumericValue;
			// Alpha must lie strictly between 0 and 1, the deviation must be positive and the size
			// at least 1; anything else yields #NUM!.
			if (alpha <= 0 || alpha >= 1 || s <= 0 || n < 1)
				return VariantValue.ErrorNumber;
			// A size of 1 leaves n - 1 = 0 for GetResult, which is reported as #DIV/0! rather than
			// #NUM!.
			if (n == 1)
				return VariantValue.ErrorDivisionByZero;
			// For alpha 0.05, s 2 and n 25 this is GetResult(0.975, 24) * 2 / 5.
			return GetResult(1 - alpha / 2, n - 1) * s / System.Math.Sqrt(n);
		}
	}
	#endregion
	#region FunctionVarpa
	/// <summary>
	/// VARPA keeps FunctionVarP's evaluation and only replaces the accumulator, so it gets VARA's
	/// value filtering with a population divisor.
	/// </summary>
	public class FunctionVarpa : FunctionVarP {
#region Properties
		public override string Name { get { return "VARPA"; } }
		public override int Code { get { return 365; } }
#endregion
		protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context) {
			return new FunctionVarpaResult(context);
		}
	}
	#endregion
	#region FunctionVarpaResult
	public class FunctionVarpaResult : FunctionVaraResult {
		public FunctionVarpaResult(WorkbookDataContext context)
			: base(context) {
		}
		/// <summary>
		/// Zero accepted values return #DIV/0! before the division by Count is attempted.
		/// </summary>
		public override VariantValue GetFinalValue() {
			if (Count == 0)
				return VariantValue.ErrorDivisionByZero;
			return GetVariance() / Count;
		}
	}
	#endregion
#region FunctionVara
	public class FunctionVara : FunctionVar {
#region Properties
		public override string Name { get { return "VARA"; } }
		public override int Code { get { return 367; } }
#endregion
		protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context) {
			return new FunctionVaraResult(context);
		}
	}
#endregion
	#region FunctionVaraResult
	public class FunctionVaraResult : FunctionVarResult {
		public FunctionVaraResult(WorkbookDataContext context)
			: base(context) {
		}
		/// <summary>
		/// Inside arrays only numbers and errors are counted, so text and logical entries are
		/// skipped; in cell ranges every non-empty cell counts; direct arguments are always
		/// counted.
		/// </summary>
		public override bool ShouldProcessValueCore(VariantValue value) {
			if (ArrayProcessing)
				return value.IsNumeric || value.IsError;
			else
				return CellRangeProcessing ? !value.IsEmpty : true;
		}
		/// <summary>
		/// Errors pass through untouched so they reach the result.
		/// </summary>
		public override VariantValue ConvertValue(VariantValue value) {
			if (value.IsError)
				return value;
			VariantValue result = value.ToNumeric(Context);
			// In a cell range a value that fails numeric conversion counts as 0, whereas the same
			// failure in a direct argument propagates as an error.
			return CellRangeProcessing && result.IsError ? 0d : result;
		}
	}
	#endregion
	#region FunctionGauss
	public class FunctionGauss : WorksheetNumericFunctionSingleArgumentBase {
#region Fields
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
#region Properties
		public override string Name { get { return "GAUSS"; } }
		public override int Code { get { return 16502; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
#endregion
		/// <summary>
		/// Takes FunctionNormDist's cumulative result at the argument, with the cumulative flag
		/// true, and subtracts 0.5.
		/// </summary>
		protected override double GetNumericResult(double argument) {
			return FunctionNormDist.GetResult(argument, true) - 0.5;
		}
	}
#endregion
	#region FunctionForecast
	public class FunctionForecast : WorksheetFunctionBase {
#region Fields
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Array));
			result.Add(new FunctionParameter(OperandDataType.Array));
			return result;
		}
#region Properties
		public override string Name { get { return "FORECAST"; } }
		public override int Code { get { return 309; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
#endregion
		/// <summary>
		/// Only the target x is converted here; both known arrays go to CorrelationMath.GetForecast
		/// as they are.
		/// </summary>
		protected override VariantValue EvaluateCore(System.Collections.Generic.IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue argValue = arguments[0].ToNumeric(context);
			if (argValue.IsError)
				return argValue;
			return CorrelationMath.GetForecast(argValue.NumericValue, arguments[1], arguments[2]);
		}
	}
	#endregion
#region FunctionGrowth
	/// <summary>
	/// GROWTH inherits FunctionTrend's argument handling and overrides only the GetResult hook;
	/// only the known-y argument is required.
	/// </summary>
	public class FunctionGrowth : FunctionTrend {
#region Fields
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			// The first three parameters accept a reference or an array; the fourth, the intercept
			// flag passed on as hasIntercept, accepts a reference or a single value.
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Array));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Array, FunctionParameterOption.NonRequired));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Array, FunctionParameterOption.NonRequired));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value, FunctionParameterOption.NonRequired));
			return result;
		}
#region Properties
		public override string Name { get { return "GROWTH"; } }
		public override int Code { get { return 52; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
#endregion
		protected override VariantValue GetResult(VariantValue knownY, VariantValue knownX, VariantValue newX, bool hasIntercept) {
			return RegressionMath.GetGrowth(knownY, knownX, newX, hasIntercept);
		}
	}
#endregion
	#region FunctionLogest
	/// <summary>
	/// LOGEST inherits FunctionLinest's argument handling and overrides only the GetResult hook
	/// that receives the intercept and statistics flags.
	/// </summary>
	public class FunctionLogest : FunctionLinest {
#region Fields
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			// Only the known-y argument is required; the last two accept a reference or a single
			// value and arrive at GetResult as the two bool flags.
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Array));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Array, FunctionParameterOption.NonRequired));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value, FunctionParameterOption.NonRequired));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value, FunctionParameterOption.NonRequired));
			return result;
		}
#region Properties
		public override string Name { get { return "LOGEST"; } }
		public override int Code { get { return 51; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
#endregion
		protected override VariantValue GetResult(VariantValue knownY, VariantValue knownX, bool hasIntercept, bool hasAdditionalStatistics) {
			return RegressionMath.GetLogest(knownY, knownX, hasIntercept, hasAdditionalStatistics);
		}
	}
#endregion
	#region FunctionSteyx
	public class FunctionSteyx : WorksheetFunctionBase {
#region Fields
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Array));
			result.Add(new FunctionParameter(OperandDataType.Array));
			return result;
		}
#region Properties
		public override string Name { get { return "STEYX"; } }
		public override int Code { get { return 314; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
#endregion
		protected override VariantValue EvaluateCore(System.Collections.Generic.IList<VariantValue> arguments, WorkbookDataContext context) {
			// Both arrays go to CorrelationMath unconverted; STEYX adds no checks of its own.
			return CorrelationMath.GetStandartErrorYX(arguments[0], arguments[1]);
		}
	}
	#endregion
	#region FunctionRsq
	public class FunctionRsq : FunctionPearson {
#region Fields
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Array));
			result.Add(new FunctionParameter(OperandDataType.Array));
			return result;
		}
#region Properties
		public override string Name { get { return "RSQ"; } }
		public override int Code { get { return 313; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
#endregion
		protected override VariantValue EvaluateCore(System.Collections.Generic.IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue coefficient = base.EvaluateCore(arguments, context);
			// An error from the Pearson evaluation is returned unchanged; otherwise the
			// coefficient is squared, so -0.8 gives 0.64.
			return coefficient.IsError ? coefficient : System.Math.Pow(coefficient.NumericValue, 2);
		}
	}
	#endregion
	#region FunctionPermut
	public class FunctionPermut : WorksheetFunctionBase {
#region Fields
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
#region Properties
		public override string Name { get { return "PERMUT"; } }
		public override int Code { get { return 299; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
#endregion
		protected override VariantValue EvaluateCore(System.Collections.Generic.IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue argValue = arguments[0].ToNumeric(context);
			if (argValue.IsError)
				return argValue;
			// Both arguments are truncated by the int cast, so 5.7 counts as 5.
			int number = (int)argValue.NumericValue;
			argValue = arguments[1].ToNumeric(context);
			if (argValue.IsError)
				return argValue;
			int chosenNumber = (int)argValue.NumericValue;
			// Negative values, a chosen count larger than the total, or a total equal to
			// int.MaxValue yield #NUM!.
			if (number < 0 || chosenNumber < 0 || number < chosenNumber || number > int.MaxValue - 1)
				return VariantValue.ErrorNumber;
			return GetResult(number, chosenNumber);
		}
		/// <summary>
		/// Multiplies the chosenNumber descending factors number, number - 1 and so on; for 5 and 2
		/// that is 5 * 4 = 20, and a chosen count of 0 leaves the product at 1.
		/// </summary>
		protected VariantValue GetResult(int number, int chosenNumber) {
			double result = 1;
			for (int i = 0; i < chosenNumber; i++)
				result *= number - i;
			// The product is kept in a double, so a result too large overflows to infinity and is
			// reported as #NUM!.
			return double.IsInfinity(result) ? VariantValue.ErrorNumber : result;
		}
	}
	#endregion
}
