/*
 * Table border painters that pass an array of stroke widths to the base line-drawing helpers. The
 * single painter uses one width plus an underline style. The double painter uses a copy of a
 * compound array and draws without an underline. The triple painter reuses the double painter
 * unchanged.
 */
namespace CYMENEX.IxriVik.Layout
{
	#region SingleBorderPainter
	public class SingleBorderPainter : TableBorderPainter
	{
		#region Fields
		private readonly float[] lengths;
		private readonly CYMENEX.IxriVik.Model.Underline underline;
		#endregion
		public SingleBorderPainter(CYMENEX.IxriVik.Model.IColorProvider colorProvider, IPainterWrapper painter, float width, CYMENEX.IxriVik.Model.Underline underline) : base(colorProvider, painter, width != 0f ? width : 1f)
		{
			// A zero width falls back to 1, the same value passed to the base constructor, so
			// width 0 gives lengths {1}.
			lengths = new float[] { width != 0f ? width : 1f };
			this.underline = underline;
		}
		public override void DrawVerticalBorder(System.Drawing.Color color, System.Drawing.PointF top, float height) => DrawVerticalLines(color, lengths, top, height, underline);
		public override void DrawHorizontalBorder(System.Drawing.Color color, System.Drawing.PointF left, float width) => DrawHorizontalLines(color, lengths, left, width, underline);
	}
	#endregion
	#region DoubleBorderPainter
	public class DoubleBorderPainter : SingleBorderPainter
	{
		#region Fields
		/// <summary>
		/// This array is separate from the base class's private array, and the overrides below read
		/// this one.
		/// </summary>
		private readonly float[] lengths;
		#endregion
		public DoubleBorderPainter(CYMENEX.IxriVik.Model.IColorProvider colorProvider, IPainterWrapper painter, float[] compoundArray, float width) : base(colorProvider, painter, width, null)
		{
			lengths = new float[compoundArray.Length];
			// Copying keeps later edits to the caller's array from changing the drawn borders.
			compoundArray.CopyTo(lengths, 0);
		}
		public override void DrawHorizontalBorder(System.Drawing.Color color, System.Drawing.PointF left, float width) => DrawHorizontalLines(color, lengths, left, width);

		public override void DrawVerticalBorder(System.Drawing.Color color, System.Drawing.PointF top, float height) => DrawVerticalLines(color, lengths, top, height);
	}
	#endregion
	#region TripleBorderPainter
	public class TripleBorderPainter : DoubleBorderPainter
	{
		public TripleBorderPainter(CYMENEX.IxriVik.Model.IColorProvider colorProvider, IPainterWrapper painter, float[] compoundArray, float width) : base(colorProvider, painter, compoundArray, width)
		{
		}
	}
	#endregion
}
