/*
 * Read-only gradient fill description: a fill type, per-side convergence offsets, a Degree value
 * as double, and the collection of gradient stops.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model
{
	public interface IActualGradientFillInfo {
		ModelGradientFillType Type { get; }
		IActualConvergenceInfo Convergence { get; }
		double Degree { get; }
		IGradientStopCollection GradientStops { get; }
	}
}
