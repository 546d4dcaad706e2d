/*
 * Implements the YIELD spreadsheet function on top of the shared price/yield base. With one coupon
 * or fewer left before maturity, the yield comes from a closed form over day counts. With more
 * coupons, Newton's method solves for it against the base's GetPrice, starting from a 5% guess and
 * stopping once successive guesses differ by less than 1e-7. A coupon count that cannot be
 * computed, or a search that fails to converge, gives #NUM!.
 */
using CYMENEX.SyvoRia.Compatibility;
using System;
namespace CYMENEX.SyvoRia.Model {
	public class FunctionYield : FunctionPriceYieldBase {
		#region Properties
		public override string Name { get { return "YIELD"; } }
		public override int Code { get { return 442; } }
		#endregion
		protected override VariantValue GetResult(int settlement, int maturity, double rate, double price, double redemption, int frequency, int basisId, WorkbookDataContext context) {
			double? ncn = CouponCalculationHelper.CalculateCoupNum(settlement, maturity, frequency, basisId, context);
			if (!ncn.HasValue)
				return VariantValue.ErrorNumber;
			int couponsCount = (int)ncn.Value;
			// A is the number of days from the start of the coupon period to settlement, as in
			// COUPDAYBS.
			int A = CouponCalculationHelper.CalculateCoupDayBS(settlement, maturity, frequency, basisId, context);
			if (couponsCount <= 1) {
				DayCountBasisBase basis = DayCountBasisFactory.GetBasis(basisId);
				int DSR = basis.GetDays(settlement, maturity, context);
				// When the basis counts no days from settlement to maturity, the result is 0
				// instead of dividing by zero.
				if (DSR == 0)
					return 0.0;
				// The basis supplies the coupon-period day count as daysNC, so E for the closed
				// form becomes A + daysNC.
				Func<int, int, double> getResult = (daysNC, DSR) => CalculateYield_OneOrLessCouponCase(rate, price, redemption, frequency, A, A + daysNC, DSR);
				return (VariantValue)basis.CalculateYield_OneOrLessCouponCase(settlement, maturity, DSR, frequency, getResult, context);
			}
			else {
				double E = CouponCalculationHelper.CalculateCoupDays(settlement, maturity, frequency, basisId, context);
				Func<double, double> getPrice = (@yield) => GetPrice(A, E, rate, @yield, redemption, frequency, couponsCount);
				const double guess = 0.05;
				const double precision = 0.0000001;
				return CalculateYield_MoreThanOneCouponCase(getPrice, price, guess, precision);
			}
		}
		/// <summary>
		/// Here k is the coupon per period as a fraction of 100, and Pd is the price plus accrued
		/// interest. The result annualises the period gain over DSR/E periods. For example, rate
		/// 0.06, frequency 2, price 100, redemption 100, A 0, E 180 and DSR 180 give k 0.03, Pd 1,
		/// and (1+0.03-1)/1*(2*180/180) = 0.06.
		/// </summary>
		double CalculateYield_OneOrLessCouponCase(double rate, double price, double redemption, double frequency, int A, int E, int DSR) {
			double k = rate / frequency;
			double Pd = price / 100 + k * A / E;
			return (redemption / 100 + k - Pd) / Pd * (frequency * E / DSR);
		}
		/// <summary>
		/// A central difference with step precision approximates the slope, and each step moves the
		/// guess by the price error divided by that slope. After 20 steps without converging, it
		/// returns #NUM!.
		/// </summary>
		VariantValue CalculateYield_MoreThanOneCouponCase(Func<double, double> getPrice, double expectedPrice, double guess, double precision) {
			double result = 0;
			const int maximumIterationCount = 20;
			for (int i = 0; i < maximumIterationCount; i++) {
				double calculatedPrice = getPrice(guess) - expectedPrice;
				double firstDerivative = (getPrice(guess + precision) - getPrice(guess - precision)) / (2 * precision);
				result = guess - calculatedPrice / firstDerivative;
				if (Math.Abs(result - guess) < precision)
					return result;
				guess = result;
			}
			return VariantValue.ErrorNumber;
		}
		/// <summary>
		/// Only a strictly positive price is accepted.
		/// </summary>
		protected override bool CheckArgument(double price) {
			return price > 0.0;
		}
	}
}
