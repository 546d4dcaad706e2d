/*
 * Laid-out boxes for floating drawing objects on a printed page: pictures, charts, unsupported
 * charts, slicers, form controls, SmartArt and timelines. The abstract base keeps the model object
 * with its page bounds and clip bounds. Each subclass's Visit calls visitor.Visit(this), so the
 * overload for its concrete type is picked at compile time. Subclass constructors that take no
 * clip rectangle clip to a rectangle at the origin with the box's own width and height, which
 * leaves the whole box visible.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public abstract class DrawingBox {
		/// <summary>
		/// The model object; subclasses cast it back to their own type.
		/// </summary>
		readonly IDrawingObject drawing;
		Rectangle bounds;
		Rectangle clipBounds;
		public abstract void Visit(IDrawingBoxVisitor visitor);
		protected DrawingBox(IDrawingObject drawing, Rectangle bounds, Rectangle clipBounds) {
			this.drawing = drawing;
			this.bounds = bounds;
			this.clipBounds = clipBounds;
		}
		protected internal IDrawingObject Drawing { get { return drawing; } }
		public Rectangle Bounds { get { return bounds; } }
		public Rectangle ClipBounds { get { return clipBounds; } }
		/// <summary>
		/// Casts the drawing, so it throws InvalidCastException for a drawing type that does not
		/// implement ISupportsNoChangeAspect.
		/// </summary>
		public bool NoChangeAspect { get { return ((ISupportsNoChangeAspect)drawing).NoChangeAspect; } }
		/// <summary>
		/// Read from the model object on each access, so it follows changes to the drawing's
		/// position in its collection.
		/// </summary>
		public int DrawingIndex { get { return drawing.IndexInCollection; } }
		public DrawingObjectType DrawingType { get { return drawing.DrawingType; } }
	}
	public class PictureBox : DrawingBox {
		public PictureBox(Picture picture, Rectangle bounds, Rectangle clipBounds) : base(picture, bounds, clipBounds) {
		}
		protected internal Picture Picture { get { return (Picture)Drawing; } }
		public OfficeImage Image { get { return Picture.Image; } }
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
		public Rectangle GetCachedInitialBounds() {
			// Origin-based rectangle of the picture's cached size, separate from the page bounds
			// given at construction.
			return new Rectangle(Point.Empty, Picture.GetCachedSize());
		}
	}
	public class ChartBox : DrawingBox {
		/// <summary>
		/// The clip rectangle is relative to the box: bounds (100, 50, 300, 200) give a clip of (0,
		/// 0, 300, 200).
		/// </summary>
		public ChartBox(IChartBase chart, Rectangle bounds) : base(chart, bounds, new Rectangle(0, 0, bounds.Width, bounds.Height)) {
		}
		public ChartBox(IChartBase chart, Rectangle bounds, Rectangle clipBounds) : base(chart, bounds, clipBounds) {
		}
		/// <summary>
		/// Uses as, but the constructors accept only IChartBase, so this is null only when a null
		/// chart was passed in.
		/// </summary>
		public IChartBase Chart { get { return Drawing as IChartBase; } }
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class UnsupportedChartBox : DrawingBox {
		/// <summary>
		/// A separate type from ChartBox, so visitors get a distinct Visit overload for it; it
		/// exposes no chart property.
		/// </summary>
		public UnsupportedChartBox(IChartBase chartEx, Rectangle bounds) : base(chartEx, bounds, new Rectangle(0, 0, bounds.Width, bounds.Height)) {
		}
		public UnsupportedChartBox(IChartBase chartEx, Rectangle bounds, Rectangle clipBounds) : base(chartEx, bounds, clipBounds) {
		}
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class SlicerBox : DrawingBox {
		public SlicerBox(SlicerFloatingObject slicer, Rectangle bounds) : base(slicer, bounds, new Rectangle(0, 0, bounds.Width, bounds.Height)) {
		}
		public SlicerBox(SlicerFloatingObject slicer, Rectangle bounds, Rectangle clipBounds) : base(slicer, bounds, clipBounds) {
		}
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class FormControlBox : DrawingBox {
		public FormControlBox(FormControlBase formControl, Rectangle bounds) : base(formControl, bounds, new Rectangle(0, 0, bounds.Width, bounds.Height)) {
		}
		public FormControlBox(FormControlBase formControl, Rectangle bounds, Rectangle clipBounds) : base(formControl, bounds, clipBounds) {
		}
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class SmartArtGraphicBox : DrawingBox {
		public SmartArtGraphicBox(SmartArtDiagram smartArt, Rectangle bounds) : base(smartArt, bounds, new Rectangle(0, 0, bounds.Width, bounds.Height)) {
		}
		public SmartArtGraphicBox(SmartArtDiagram smartArt, Rectangle bounds, Rectangle clipBounds) : base(smartArt, bounds, clipBounds) {
		}
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
	}
	public class TimelineBox : DrawingBox {
		public TimelineBox(TimelineFloatingObject timeline, Rectangle bounds) : base(timeline, bounds, new Rectangle(0, 0, bounds.Width, bounds.Height)) {
		}
		public TimelineBox(TimelineFloatingObject timeline, Rectangle bounds, Rectangle clipBounds) : base(timeline, bounds, clipBounds) {
		}
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
	}
}
