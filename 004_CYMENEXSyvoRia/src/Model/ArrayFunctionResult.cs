/*
 * Evaluates a worksheet function lazily, one element at a time, over array arguments and presents
 * the results as a width-by-height variant array. Each GetValue call copies the scalar arguments
 * and puts each arrayResults entry's element at the same row and column into its slot. It then
 * evaluates the function against a context snapshot and caches the value. Single-row or
 * single-column results repeat along the missing dimension, and other out-of-range positions give
 * #N/A.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model {
	#region ArrayFunctionResult
	public class ArrayFunctionResult : IVariantArray, ICloneable<IVariantArray> {
		#region Fields
		readonly IList<VariantValue> arguments;
		readonly Dictionary<int, IVariantArray> arrayResults;
		readonly int width;
		readonly int height;
		readonly int maxEffectiveHeight;
		readonly WorkbookDataContext context;
		readonly WorksheetFunctionBase function;
		readonly VariantArray cache;
		#endregion
		public ArrayFunctionResult(IList<VariantValue> arguments, Dictionary<int, IVariantArray> arrayResults, int width, int height, int maxEffectiveHeight, WorksheetFunctionBase function, WorkbookDataContext context) {
			this.arguments = arguments;
			this.arrayResults = arrayResults;
			this.height = height;
			this.width = width;
			this.maxEffectiveHeight = maxEffectiveHeight;
			this.function = function;
			this.context = context.CreateSnapshot();
			this.cache = VariantArray.Create(width, height);
		}
		#region IVariantArray implementation
		public long Count { get { return (long)width * height; } }
		public int Width { get { return width; } }
		public int Height { get { return height; } }
		public int EffectiveHeight { get { return maxEffectiveHeight; } }
		public VariantValue OutsideEffectiveHeightValue { get { return GetOutsideEffectiveHeightValue(); } }
		/// <summary>
		/// Row-major order: with Width 3, index 7 gives y 2 and x 1.
		/// </summary>
		public VariantValue this[int index] { get { return GetValue(index / Width, index % Width); } }
		public bool IsHorizontal { get { return Height == 1 && Width != 1; } }
		public bool IsVertical { get { return Width == 1 && Height != 1; } }
		public VariantValue GetValue(int y, int x) {
			// A fresh copy is made on each call, so substituting array elements never alters the
			// stored arguments.
			List<VariantValue> args = new List<VariantValue>(this.arguments);
			if(y < 0)
				return VariantValue.ErrorValueNotAvailable;
			// A one-row result broadcasts: with Height 1, y 5 reads row 0.
			if(y >= Height) {
				if(Height != 1)
					return VariantValue.ErrorValueNotAvailable;
				y = 0;
			}
			if(x < 0)
				return VariantValue.ErrorValueNotAvailable;
			if(x >= Width) {
				if(Width != 1)
					return VariantValue.ErrorValueNotAvailable;
				x = 0;
			}
			VariantValue result = cache.GetValue(y, x);
			// Empty marks a slot that has not been computed, so a function that yields Empty is
			// evaluated again on every read.
			if(result != VariantValue.Empty)
				return result;
			foreach(KeyValuePair<int, IVariantArray> item in arrayResults) {
				args[item.Key] = item.Value.GetValue(y, x);
			}
			result = function.EvaluateFromArray(args, context);
			// ErrorGettingData is not cached, so a later read tries again.
			if(!result.Equals(VariantValue.ErrorGettingData))
				cache.SetValue(y, x, result);
			return result;
		}
		VariantValue GetOutsideEffectiveHeightValue() {
			foreach(KeyValuePair<int, IVariantArray> item in arrayResults) {
				arguments[item.Key] = item.Value.OutsideEffectiveHeightValue;
			}
			return function.EvaluateFromArray(arguments, context);
		}
		#endregion
		#region ICloneable<IVariantArray>
		/// <summary>
		/// The clone shares arguments and arrayResults but starts with an empty cache.
		/// </summary>
		public IVariantArray Clone() {
			return new ArrayFunctionResult(arguments, arrayResults, width, height, maxEffectiveHeight, function, context);
		}
		#endregion
	}
	#endregion
}
