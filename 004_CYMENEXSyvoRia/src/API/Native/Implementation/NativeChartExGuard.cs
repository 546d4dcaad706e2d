/*
 * Throw helpers for chart-ex API members: each method raises an InvalidOperationException or
 * ArgumentException with a fixed message, so callers can reject operations a chart type does not
 * support.
 */
using System;
using CYMENEX.Spreadsheet.Charts;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	static class NativeChartExGuard {
		public static void UnableToSetProperty() {
			throw new InvalidOperationException("Unable to set such property for specific chart type");
		}
		public static void UnableToExecute() {
			throw new InvalidOperationException("Unable to execute such method for specific chart type");
		}
		public static void InvalidArgument() {
			throw new ArgumentException("Invalid argument for specific chart type");
		}
		public static void UnableToLoadTemplate() {
			throw new InvalidOperationException("The CRTX file template is not supported for Excel 2016 Charts");
		}
		/// <summary>
		/// Rejects Combo and Undefined, and every other ChartType value returns without effect.
		/// </summary>
		public static void ValidateChartType(ChartType chartType) {
			if (chartType == ChartType.Combo || chartType == ChartType.Undefined)
				throw new ArgumentException("Invalid chart type");
		}
	}
}
