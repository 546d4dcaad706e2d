/*
 * Bit flags that steer column best-fit sizing; InplaceEditorMode combines flags 1, 2 and 4 into 7.
 */
using System;

namespace CYMENEX.SyvoRia.Layout.Engine {
	[Flags]
	public enum ColumnBestFitMode {
		None = 0,
		ExpandOnly = 1,
		IgnoreNonNumericValues = 2,
		OnlyIfColumnPermits = 4,
		IgnoreSetBestFit = 8,
		InplaceEditorMode = ExpandOnly | IgnoreNonNumericValues | OnlyIfColumnPermits
	}
}
