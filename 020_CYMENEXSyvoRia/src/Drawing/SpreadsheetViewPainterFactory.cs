/*
 * Picks the painter for a spreadsheet view by double dispatch. CreatePainter clears Painter and
 * asks the view to visit the factory. The Visit overload matching the view's concrete type stores
 * a new painter of the factory's style, and CreatePainter returns it. There is one concrete
 * factory per style, each pairing that style's normal-view painter with its page-break preview
 * painter. The result passes through an instance field rather than a return value, so one call
 * must finish before the next begins.
 */
namespace CYMENEX.SyvoRia.Drawing {
	#region SpreadsheetViewPainterFactory
	/// <summary>
	/// Base visitor; subclasses only choose which painter classes to construct for the two view
	/// types.
	/// </summary>
	public abstract class SpreadsheetViewPainterFactory : ISpreadsheetViewVisitor {
		SpreadsheetViewPainter painter;
		/// <summary>
		/// One overload exists per view type, so adding a view type means adding an overload to
		/// every factory.
		/// </summary>
		public abstract void Visit(NormalView view);
		public abstract void Visit(PageBreakPreview view);
		protected SpreadsheetViewPainter Painter { get { return painter; } set { painter = value; } }
		public SpreadsheetViewPainter CreatePainter(SpreadsheetView view) {
			// Reset first, so a view whose Visit sets nothing yields null rather than the painter
			// left from the previous call.
			Painter = null;
			// The view calls back the overload for its own type, which stores the new painter in
			// Painter.
			view.Visit(this);
			return Painter;
		}
	}
	#endregion
	#region SpreadsheetViewPainterFlatFactory
	/// <summary>
	/// Produces flat painters for both view types.
	/// </summary>
	public class SpreadsheetViewPainterFlatFactory : SpreadsheetViewPainterFactory {
		public override void Visit(NormalView view) { Painter = new NormalViewFlatPainter(view); }
		public override void Visit(PageBreakPreview view) { Painter = new PageBreakPreviewFlatPainter(view); }
	}
	#endregion
	#region SpreadsheetViewPainterUltraFlatFactory
	/// <summary>
	/// Produces UltraFlat painters for both view types.
	/// </summary>
	public class SpreadsheetViewPainterUltraFlatFactory : SpreadsheetViewPainterFactory {
		public override void Visit(NormalView view) { Painter = new NormalViewUltraFlatPainter(view); }
		public override void Visit(PageBreakPreview view) { Painter = new PageBreakPreviewUltraFlatPainter(view); }
	}
	#endregion
	#region SpreadsheetViewPainterStyle3DFactory
	/// <summary>
	/// Produces Style3D painters for both view types.
	/// </summary>
	public class SpreadsheetViewPainterStyle3DFactory : SpreadsheetViewPainterFactory {
		public override void Visit(NormalView view) { Painter = new NormalViewStyle3DPainter(view); }
		public override void Visit(PageBreakPreview view) { Painter = new PageBreakPreviewStyle3DPainter(view); }
	}
	#endregion
	#region SpreadsheetViewPainterOffice2003Factory
	/// <summary>
	/// Produces Office2003 painters for both view types.
	/// </summary>
	public class SpreadsheetViewPainterOffice2003Factory : SpreadsheetViewPainterFactory {
		public override void Visit(NormalView view) { Painter = new NormalViewOffice2003Painter(view); }
		public override void Visit(PageBreakPreview view) { Painter = new PageBreakPreviewOffice2003Painter(view); }
	}
	#endregion
	#region SpreadsheetViewPainterWindowsXPFactory
	/// <summary>
	/// Produces WindowsXP painters for both view types.
	/// </summary>
	public class SpreadsheetViewPainterWindowsXPFactory : SpreadsheetViewPainterFactory {
		public override void Visit(NormalView view) { Painter = new NormalViewWindowsXPPainter(view); }
		public override void Visit(PageBreakPreview view) { Painter = new PageBreakPreviewWindowsXPPainter(view); }
	}
	#endregion
	#region SpreadsheetViewPainterSkinFactory
	/// <summary>
	/// Produces skin painters, which take their colors and sub-painters from the control's
	/// LookAndFeel.
	/// </summary>
	public class SpreadsheetViewPainterSkinFactory : SpreadsheetViewPainterFactory {
		public override void Visit(NormalView view) { Painter = new NormalViewSkinPainter(view); }
		public override void Visit(PageBreakPreview view) { Painter = new PageBreakPreviewSkinPainter(view); }
	}
	#endregion
}
