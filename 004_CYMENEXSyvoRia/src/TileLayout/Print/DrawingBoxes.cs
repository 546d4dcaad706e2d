/*
 * Drawing boxes for printed floating objects: slicers, form controls, ActiveX controls, SmartArt,
 * timelines, shapes and group shapes. Each class passes its model object and bounds to DrawingBox,
 * and form controls, shapes and group shapes also pass an image. Each class overrides Visit so
 * that the call visitor.Visit(this) is resolved against the concrete type.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout.Print;

public class SlicerBox : DrawingBox
{
	public SlicerBox(SlicerFloatingObject slicer, Rectangle bounds)
		: base(slicer, bounds)
	{
	}

	/// <summary>
	/// Here this is typed as SlicerBox, so overload resolution picks the visitor method for that
	/// type; each sibling class has its own override to reach its own overload.
	/// </summary>
	public override void Visit(IDrawingBoxVisitor visitor)
	{
		visitor.Visit(this);
	}
}

public class FormControlBox : DrawingBox
{
	public FormControlBox(FormControlBase formControl, Rectangle bounds, DXImage image)
		: base(formControl, bounds, image)
	{
	}

	public override void Visit(IDrawingBoxVisitor visitor)
	{
		visitor.Visit(this);
	}
}

public class ActiveXFormControlBox : DrawingBox
{
	public ActiveXFormControlBox(FormControlBase formControl, Rectangle bounds)
		: base(formControl, bounds)
	{
	}

	public override void Visit(IDrawingBoxVisitor visitor)
	{
		visitor.Visit(this);
	}
}

public class SmartArtGraphicBox : DrawingBox
{
	public SmartArtGraphicBox(SmartArtDiagram formControl, Rectangle bounds)
		: base(formControl, bounds)
	{
	}

	public override void Visit(IDrawingBoxVisitor visitor)
	{
		visitor.Visit(this);
	}
}

public class TimelineBox : DrawingBox
{
	public TimelineBox(TimelineFloatingObject timeline, Rectangle bounds)
		: base(timeline, bounds)
	{
	}

	public override void Visit(IDrawingBoxVisitor visitor)
	{
		visitor.Visit(this);
	}
}

public class ShapeBox : DrawingBox
{
	public ShapeBox(ModelShapeBase shape, Rectangle bounds, DXImage image)
		: base(shape, bounds, image)
	{
	}

	public override void Visit(IDrawingBoxVisitor visitor)
	{
		visitor.Visit(this);
	}
}

public class GroupShapeBox : DrawingBox
{
	public GroupShapeBox(GroupShape groupShape, Rectangle bounds, DXImage image)
		: base(groupShape, bounds, image)
	{
	}

	public override void Visit(IDrawingBoxVisitor visitor)
	{
		visitor.Visit(this);
	}
}
