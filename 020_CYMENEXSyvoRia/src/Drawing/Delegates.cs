/*
 * Declares drawing callbacks that receive a GraphicsCache, a bit-valued set of drawable cell
 * parts, and a renderer signature that produces an ImageResult from bounds and a feedback angle.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.Drawing {
	#region DrawAtPageDelegate
	public delegate void DrawAtPageDelegate(GraphicsCache cache);
	#endregion
	#region DrawDelegate
	public delegate void DrawDelegate(GraphicsCache cache);
	#endregion
	#region DrawItemParts
	/// <summary>
	/// Each part after None owns one distinct bit, so several parts can be combined with bitwise OR
	/// and tested with AND.
	/// </summary>
	public enum DrawItemParts {
		None = 0x00,
		IconSetAndDataBarCF = 0x01,
		Sparkline = 0x02,
		CommentIndicator = 0x04,
		Text = 0x08,
		DiagonalBorders = 0x10,
		EmptyCellDiagonalBorders = 0x20,
		Binding = 0x40
	}
	#endregion
	#region FeedbackShapeRenderer
	public delegate ImageResult FeedbackShapeRenderer(Rectangle bounds, float feedbackAngle);
	#endregion
}
