/*
 * Supplies a pair of doubles as a Tuple from GetMinMax.
 */
using System;
namespace CYMENEX.SyvoRia.Model.ModelChart {
	public interface IMinMaxSource {
		Tuple<double, double> GetMinMax();
	}
}
