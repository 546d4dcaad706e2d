/*
 * Bundles Direct2D stroke-style properties with a dash-length array; both are fixed after
 * construction.
 */
namespace CYMENEX.Utils.DirectXPaint
{
	using System;
	using CYMENEX.Utils.Drawing;

	[System.CLSCompliant(false)]
	public class DirectXPenInfo
	{
		public DirectXPenInfo(D2D1_STROKE_STYLE_PROPERTIES properties, float[] dashPattern)
		{
			this.Properties = properties;
			// Stored by reference, not copied.
			this.DashPattern = dashPattern;
		}

		public D2D1_STROKE_STYLE_PROPERTIES Properties { get; }

		public float[] DashPattern { get; }
	}
}
