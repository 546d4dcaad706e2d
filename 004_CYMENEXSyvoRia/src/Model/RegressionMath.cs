/*
 * Provides dense matrix helpers and per-factor records for regression. MatrixMath multiplies and
 * transposes double[,] arrays, and its methods return null rather than throwing when an input is
 * null or the multiply dimensions do not match. RegressionFactorInfo pairs a factor index with its
 * observations and tests whether another factor is an exact linear function of it, using means and
 * variances from RegressionFactorStatisticsInfo. RegressionFactorStatisticsInfo rounds its values
 * to RegressionMath.Digits and orders factors by absolute correlation with the result, then
 * variance, then mean.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	public static class MatrixMath {
		public static double[,] GetMult(double[,] left, double[,] right) {
			if (left == null || right == null)
				return null;
			int leftRowCount = left.GetLength(0);
			int leftColumnCount = left.GetLength(1);
			int rightRowCount = right.GetLength(0);
			int rightColumnCount = right.GetLength(1);
			// Inner dimensions must agree: a 2×3 times a 3×4 gives a 2×4 result, while a 2×3 times
			// a 2×3 gives null.
			if (leftColumnCount != rightRowCount)
				return null;
			double[,] result = new double[leftRowCount, rightColumnCount];
			for (int i = 0; i < leftRowCount; i++) {
				for (int j = 0; j < rightColumnCount; j++) {
					double sum = 0;
					for (int k = 0; k < leftColumnCount; k++)
						sum += left[i, k] * right[k, j];
					result[i, j] = sum;
				}
			}
			return result;
		}
		public static double[] GetMultVector(double[,] left, double[] right) {
			if (left == null || right == null)
				return null;
			int leftRowCount = left.GetLength(0);
			int leftColumnCount = left.GetLength(1);
			int rightRowCount = right.Length;
			// The vector is treated as a column, so its length must equal the matrix column count,
			// and the result has one entry per matrix row.
			if (leftColumnCount != rightRowCount)
				return null;
			double[] result = new double[leftRowCount];
			for (int i = 0; i < leftRowCount; i++) {
				double sum = 0;
				for (int j = 0; j < leftColumnCount; j++)
					sum += left[i, j] * right[j];
				result[i] = sum;
			}
			return result;
		}
		public static double[,] GetTranspose(double[,] matrix) {
			if (matrix == null)
				return null;
			int rowCount = matrix.GetLength(0);
			int columnCount = matrix.GetLength(1);
			double[,] result = new double[columnCount, rowCount];
			for (int i = 0; i < rowCount; i++)
				for (int j = 0; j < columnCount; j++)
					result[j, i] = matrix[i, j];
			return result;
		}
	}
	#region RegressionFactorInfo
	public struct RegressionFactorInfo {
		/// <summary>
		/// This index is reserved for the dependent series that CreateResultFactor builds.
		/// </summary>
		internal const int ResultIndex = -1;
		int index;
		double[] observations;
		public static RegressionFactorInfo CreateResultFactor(double[] observations) {
			return CreateCore(ResultIndex, observations);
		}
		public static RegressionFactorInfo Create(int index, double[] observations) {
			return CreateCore(index, observations);
		}
		static RegressionFactorInfo CreateCore(int index, double[] observations) {
			return new RegressionFactorInfo() { index = index, observations = observations };
		}
		public int Index { get { return index; } }
		public bool HasObservations { get { return observations != null; } }
		public double[] Observations { get { return observations; } }
		/// <summary>
		/// factors and factorsStatistics are matched by position, so both lists must share order
		/// and length. The entry with this factor's index is skipped so the factor is not compared
		/// with itself, and the first linear match returns true.
		/// </summary>
		public bool GetMulticollinearity(RegressionFactorStatisticsInfo targetStatistics, List<RegressionFactorInfo> factors, List<RegressionFactorStatisticsInfo> factorsStatistics, bool hasIntercept) {
			for (int i = 0, count = factors.Count; i < count; i++) {
				RegressionFactorInfo currentFactor = factors[i];
				RegressionFactorStatisticsInfo currentStatistics = factorsStatistics[i];
				if (index != currentFactor.index && IsLinearCombination(targetStatistics, currentFactor, currentStatistics, hasIntercept))
					return true;
			}
			return false;
		}
		bool IsLinearCombination(RegressionFactorStatisticsInfo targetStatistics, RegressionFactorInfo currentFactor, RegressionFactorStatisticsInfo currentStatistics, bool hasIntercept) {
			if (!HasObservations)
				return false;
			if (hasIntercept) {
				int observationCount = observations.Length;
				// A single observation always fits a line, and a target with zero variance is
				// constant, so both cases count as collinear.
				if (observationCount == 1)
					return true;
				double targetMean = targetStatistics.Mean;
				double targetVariance = targetStatistics.Variance;
				if (targetVariance == 0)
					return true;
				double currentMean = currentStatistics.Mean;
				double currentVariance = currentStatistics.Variance;
				double[] factorObservations = currentFactor.Observations;
				double sum = 0;
				for (int i = 0; i < observationCount; i++)
					sum += (factorObservations[i] * observations[i] - sum) / (i + 1);
				// Computes the slope and intercept of the fit of the other factor on this one. For
				// example, this [1,2,3] and other [2,4,6] give a product mean of 28/3 and means 2
				// and 4; if Variance holds the population value 2/3, then a = (28/3 − 8)/(2/3) = 2
				// and b = 0.
				double a = (sum - targetMean * currentMean) / targetVariance;
				double b = currentMean - a * targetMean;
				for (int i = 0; i < observationCount; i++)
					if (Math.Round(factorObservations[i] - a * observations[i] - b, RegressionMath.Digits) != 0)
						return false;
			}
			else {
				// Without an intercept, collinearity means a constant ratio between observations,
				// and the ratios are compared exactly with no rounding.
				double firstRatio = observations[0] / currentFactor.observations[0];
				for (int i = 1, count = observations.Length; i < count; i++)
					if (observations[i] / currentFactor.observations[i] != firstRatio)
						return false;
			}
			return true;
		}
	}
	#endregion
	#region RegressionFactorStatisticsInfo
	public struct RegressionFactorStatisticsInfo {
		/// <summary>
		/// Marks a missing correlation; a real correlation coefficient lies in [−1, 1], so −2
		/// cannot occur as an actual value.
		/// </summary>
		internal const double NoneCorrel = -2;
		double correlWithResult;
		double variance;
		double mean;
		public static RegressionFactorStatisticsInfo Create(double variance, double mean) {
			return Create(NoneCorrel, variance, mean);
		}
		public static RegressionFactorStatisticsInfo Create(double correlWithResult, double variance, double mean) {
			// All three values are rounded to RegressionMath.Digits here, so Compare and the
			// collinearity test work on the rounded statistics.
			return new RegressionFactorStatisticsInfo() { correlWithResult = Math.Round(correlWithResult, RegressionMath.Digits), variance = Math.Round(variance, RegressionMath.Digits), mean = Math.Round(mean, RegressionMath.Digits) };
		}
		public double CorrelWithResult { get { return correlWithResult; } }
		public double Variance { get { return variance; } }
		public double Mean { get { return mean; } }
		/// <summary>
		/// Returns −1, 0 or 1. Entries without a correlation sort first; otherwise entries are
		/// ordered by absolute correlation, then absolute variance, then absolute mean. For
		/// example, a correlation of −0.9 ranks above 0.5.
		/// </summary>
		public int Compare(RegressionFactorStatisticsInfo otherInfo) {
			int compareNoneCorrel = CompareNoneCorrel(correlWithResult, otherInfo.correlWithResult);
			if (compareNoneCorrel != 0)
				return compareNoneCorrel;
			int compareCorrels = GetCompareCore(correlWithResult, otherInfo.correlWithResult);
			if (compareCorrels != 0)
				return compareCorrels;
			int compareVariance = GetCompareCore(variance, otherInfo.variance);
			if (compareVariance != 0)
				return compareVariance;
			return GetCompareCore(mean, otherInfo.mean);
		}
		int CompareNoneCorrel(double left, double right) {
			const double noneCorrel = NoneCorrel;
			if (left == noneCorrel && right != noneCorrel)
				return -1;
			else if (left != noneCorrel && right == noneCorrel)
				return 1;
			return 0;
		}
		int GetCompareCore(double left, double right) {
			double absLeft = Math.Abs(left);
			double absRight = Math.Abs(right);
			if (absLeft < absRight)
				return -1;
			else
				return absLeft > absRight ? 1 : 0;
		}
	}
	#endregion
}
