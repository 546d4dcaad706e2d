/*
 * Implements worksheet math functions, each as a class that reports its name, numeric code,
 * parameter list and return type and computes a value from evaluated arguments. Some override
 * EvaluateCore and convert their arguments themselves; others derive from
 * WorksheetFunctionSingleDoubleArgumentBase and only supply GetNumericResult for a double. PRODUCT
 * hands accumulation to FunctionProductResult, which multiplies converted values one by one.
 * Classes with parameters build their list once in a static field, and the Pi holder supplies the
 * constant used by RADIANS and PI.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionLn
	public class FunctionLn : WorksheetFunctionBase {
		public override string Name { get { return "LN"; } }
		public override int Code { get { return 22; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		/// <summary>
		/// An error in the raw argument passes through before conversion, and a conversion error
		/// after it; only a positive number reaches Math.Log, which gives the natural logarithm,
		/// e.g. LN(1) returns 0 and LN(0) returns the number error.
		/// </summary>
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue value = arguments[0];
			if (value.IsError)
				return value;
			VariantValue numericValue = GetNumericValue(value, context);
			if (numericValue.IsError)
				return numericValue;
			double argument = numericValue.NumericValue;
			if (argument <= 0)
				return VariantValue.ErrorNumber;
			return Math.Log(argument);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		/// <summary>
		/// The static initializer runs once per class, so all instances share this list; the
		/// classes below with parameters use the same pattern.
		/// </summary>
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
	#region FunctionProduct
	public class FunctionProduct : WorksheetGenericFunctionBase {
		public override string Name { get { return "PRODUCT"; } }
		public override int Code { get { return 183; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		/// <summary>
		/// Returns a new accumulator on each call, so no running product is shared between calls.
		/// </summary>
		protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context) {
			return new FunctionProductResult(context);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			// The first argument is required and may be a reference, value or array; the second
			// entry lets any number of further arguments of the same kinds follow.
			result.Add(new FunctionParameter(
				OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array,
				FunctionParameterOption.NonRequiredUnlimited));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
	#region FunctionProductResult
	/// <summary>
	/// Multiplies values the base class has already converted to numbers; result stays at its
	/// default 0 until the first value arrives, so with no numeric values GetFinalValue returns 0,
	/// not 1.
	/// </summary>
	public class FunctionProductResult : FunctionSumResultBase, IAdditivelyCalculateResult {
		double result;
		bool isFirstNumber = true;
		#region FunctionProductResult
		public FunctionProductResult(WorkbookDataContext context)
			: base(context) {
		}
		#endregion
		public override bool ProcessConvertedValue(VariantValue value) {
			// The first value switches the accumulator from 0 to the multiplicative identity 1,
			// e.g. values 2 then 3 give 1*2 = 2, then 2*3 = 6.
			if (isFirstNumber) {
				result = 1.0;
				isFirstNumber = false;
			}
			result = result * value.NumericValue;
			// Returns false once the product has become 0, since a finite later factor cannot
			// change it.
			return result != 0.0;
		}
		public override VariantValue GetFinalValue() {
			return result;
		}
		#region IAdditivelyCalculateResult Members
		/// <summary>
		/// A precomputed product from Aggregations is folded in as one factor, under the same
		/// first-value and zero rules as a single value.
		/// </summary>
		public bool AddPreCalculation(Aggregations info) {
			return ProcessConvertedValue(info.Product);
		}
		#endregion
	}
	#endregion
	#region FunctionInt
	public class FunctionInt : WorksheetFunctionBase {
		public override string Name { get { return "INT"; } }
		public override int Code { get { return 25; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue result = arguments[0].ToNumeric(context);
			if (result.IsError)
				return result;
			double argument = result.NumericValue;
			// Inside the decimal range the floor is taken in decimal arithmetic; outside it the
			// cast to decimal would throw OverflowException, so Math.Floor is used. Both round
			// toward negative infinity, e.g. INT(-2.5) returns -3 and INT(2.5) returns 2.
			if (argument >= (double)decimal.MinValue && argument <= (double)decimal.MaxValue)
				return (double)decimal.Floor((decimal)argument);
			else
				return Math.Floor(argument);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
	#region FunctionMod
	public class FunctionMod : WorksheetFunctionBase {
		public override string Name { get { return "MOD"; } }
		public override int Code { get { return 39; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue value1 = arguments[0].ToNumeric(context);
			if (value1.IsError)
				return value1;
			VariantValue value2 = arguments[1].ToNumeric(context);
			if (value2.IsError)
				return value2;
			double argument1 = value1.NumericValue;
			double argument2 = value2.NumericValue;
			// A zero divisor is caught before dividing, as double division by zero would give
			// infinity or NaN instead of an error value.
			if (argument2 == 0)
				return VariantValue.ErrorDivisionByZero;
			// Floored division makes a nonzero result take the sign of the divisor: MOD(-7, 3) is
			// -7 - 3*floor(-2.33) = -7 - 3*(-3) = 2, and MOD(7, -3) is 7 - (-3)*(-3) = -2.
			return argument1 - argument2 * Math.Floor(argument1 / argument2);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
	#region FunctionRadians
	public class FunctionRadians : WorksheetFunctionBase {
		public override string Name { get { return "RADIANS"; } }
		public override int Code { get { return 342; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue value = arguments[0].ToNumeric(context);
			if (value.IsError)
				return value;
			// Degrees times pi/180, e.g. 180 gives Pi.Value and 90 gives half of it.
			return Pi.Value / 180.0 * value.NumericValue;
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
   
	#region FunctionSign
	public class FunctionSign : WorksheetFunctionSingleDoubleArgumentBase {
		public override string Name { get { return "SIGN"; } }
		public override int Code { get { return 26; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		/// <summary>
		/// Conversion of the argument is left to the base class; Math.Sign yields -1, 0 or 1,
		/// widened to double for the result.
		/// </summary>
		protected override VariantValue GetNumericResult(double argument) {
			return (double)Math.Sign(argument);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
	#region FunctionSqrt
	public class FunctionSqrt : WorksheetFunctionSingleDoubleArgumentBase {
		public override string Name { get { return "SQRT"; } }
		public override int Code { get { return 20; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		/// <summary>
		/// Negative inputs give the number error; zero is allowed and returns 0.
		/// </summary>
		protected override VariantValue GetNumericResult(double argument) {
			if (argument < 0)
				return VariantValue.ErrorNumber;
			return Math.Sqrt(argument);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion

	#region FunctionCos
	public class FunctionCos : WorksheetFunctionSingleDoubleArgumentBase {
		public override string Name { get { return "COS"; } }
		public override int Code { get { return 16; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		/// <summary>
		/// Math.Cos takes its argument in radians, so degree values have to pass through RADIANS
		/// first; COS(0) is 1.
		/// </summary>
		protected override VariantValue GetNumericResult(double argument) {
			return Math.Cos(argument);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
	#region FunctionLog
	public class FunctionLog : WorksheetFunctionBase {
		public override string Name { get { return "LOG"; } }
		public override int Code { get { return 109; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue value = arguments[0].ToNumeric(context);
			if (value.IsError)
				return value;
			VariantValue baseValue;
			// The base comes from the second argument only when exactly two arguments were passed;
			// otherwise it is 10, matching the optional second parameter declared below.
			if (arguments.Count == 2) {
				baseValue = arguments[1].ToNumeric(context);
				if (baseValue.IsError)
					return baseValue;
			}
			else
				baseValue = 10.0;
			return GetNumericResult(value.NumericValue, baseValue.NumericValue);
		}
		/// <summary>
		/// The checks run in this order, so LOG(0, 1) gives the number error before the base is
		/// tested. A base of exactly 1 has logarithm 0, which would be divided by, hence the
		/// division error; bases at or below 0 give the number error. Example: LOG(8, 2) returns 3.
		/// </summary>
		VariantValue GetNumericResult(double argument, double logarithmBase) {
			if (argument <= 0)
				return VariantValue.ErrorNumber;
			if (logarithmBase == 1.0)
				return VariantValue.ErrorDivisionByZero;
			if (logarithmBase <= 0)
				return VariantValue.ErrorNumber;
			return Math.Log(argument, logarithmBase);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value, FunctionParameterOption.NonRequired));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
	#region FunctionLog10
	public class FunctionLog10 : WorksheetFunctionSingleDoubleArgumentBase {
		public override string Name { get { return "LOG10"; } }
		public override int Code { get { return 23; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		#region Utils
		/// <summary>
		/// Zero and negative inputs give the number error before Math.Log10 is reached, e.g.
		/// LOG10(1000) returns 3.
		/// </summary>
		protected override VariantValue GetNumericResult(double argument) {
			if (argument <= 0)
				return VariantValue.ErrorNumber;
			return Math.Log10(argument);
		}
		#endregion
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
	}
	#endregion
	#region Pi
	/// <summary>
	/// Pi to double precision, the same value as Math.PI, read by FunctionRadians and FunctionPi.
	/// </summary>
	public static class Pi {
		public static double Value = 3.141592653589793;
	}
	#endregion
	#region FunctionPi
	/// <summary>
	/// Takes no arguments, so it declares no parameter list; GetResult returns Pi.Value on every
	/// evaluation.
	/// </summary>
	public class FunctionPi : WorksheetParameterlessFunctionBase {
		public override string Name { get { return "PI"; } }
		public override int Code { get { return 19; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue GetResult(WorkbookDataContext context) {
			return Pi.Value;
		}
	}
	#endregion
}
