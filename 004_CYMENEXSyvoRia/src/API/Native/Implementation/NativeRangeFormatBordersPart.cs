/*
 * Exposes the border settings of a formatted cell range through the spreadsheet Borders interface.
 * The six side borders are separate part objects that share the owner format. The diagonal borders
 * have no part of their own: they are read and written through three property accessors over the
 * model range. The diagonal type is never stored; each read works it out from whether the up and
 * down line styles are None. Every write runs between Owner.BeginUpdate and Owner.EndUpdate, so a
 * group of accessor writes is bracketed as one update of the owner.
 */
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
	#region NativeRangeFormatBordersPart
	class NativeRangeFormatBordersPart : NativeRangeFormatPartBase, Borders
	{
		readonly NativeRangeFormatLeftBorderPart leftBorder;
		readonly NativeRangeFormatRightBorderPart rightBorder;
		readonly NativeRangeFormatTopBorderPart topBorder;
		readonly NativeRangeFormatBottomBorderPart bottomBorder;
		readonly NativeRangeFormatInsideHorizontalBorderPart insideHorizontalBorder;
		readonly NativeRangeFormatInsideVerticalBorderPart insideVerticalBorder;
		readonly PropertyAccessor<XlBorderLineStyle> lineStyleUp;
		readonly PropertyAccessor<XlBorderLineStyle> lineStyleDown;
		readonly PropertyAccessor<Color> diagonalColor;
		/// <summary>
		/// Each side part gets the owner format, while the diagonal accessors get the owner's
		/// ModelRange, which the base class must have set up before this body runs.
		/// </summary>
		public NativeRangeFormatBordersPart(NativeRangeFormat owner)
			: base(owner)
		{
			leftBorder = new NativeRangeFormatLeftBorderPart(owner);
			rightBorder = new NativeRangeFormatRightBorderPart(owner);
			topBorder = new NativeRangeFormatTopBorderPart(owner);
			bottomBorder = new NativeRangeFormatBottomBorderPart(owner);
			insideHorizontalBorder = new NativeRangeFormatInsideHorizontalBorderPart(owner);
			insideVerticalBorder = new NativeRangeFormatInsideVerticalBorderPart(owner);
			lineStyleUp = new DiagonalUpBorderLineStylePropertyAccessor(ModelRange);
			lineStyleDown = new DiagonalDownBorderLineStylePropertyAccessor(ModelRange);
			diagonalColor = new DiagonalBorderColorPropertyAccessor(ModelRange);
		}
		#region IBorders Members
		public Spreadsheet.Border LeftBorder { get { return leftBorder; } }
		public Spreadsheet.Border RightBorder { get { return rightBorder; } }
		public Spreadsheet.Border TopBorder { get { return topBorder; } }
		public Spreadsheet.Border BottomBorder { get { return bottomBorder; } }
		public Spreadsheet.Border InsideHorizontalBorders { get { return insideHorizontalBorder; } }
		public Spreadsheet.Border InsideVerticalBorders { get { return insideVerticalBorder; } }
		public Color DiagonalBorderColor { get { return diagonalColor.GetValue(); } set { diagonalColor.SetValue(value); } }
		public Spreadsheet.BorderLineStyle DiagonalBorderLineStyle
		{
			get
			{
				// The up style is returned for None, UpAndDown and Up, so it answers whenever both
				// diagonals agree or neither is shown. The down style is returned only when the
				// type is Down.
				switch (DiagonalBorderType)
				{
					case DiagonalBorderType.None:
					case DiagonalBorderType.UpAndDown:
					case DiagonalBorderType.Up:
						return lineStyleUp.GetValue();
					default:
						return lineStyleDown.GetValue();
				}
			}
			set
			{
				Owner.BeginUpdate();
				try
				{
					// The type is read again from the accessors on each check, so this step
					// changes what the next two checks see. With both diagonals at None, setting
					// UpAndDown first makes both Continuous, and then both are set to the
					// requested style.
					if (DiagonalBorderType == DiagonalBorderType.None)
						DiagonalBorderType = DiagonalBorderType.UpAndDown;
					if (DiagonalBorderType == DiagonalBorderType.UpAndDown || DiagonalBorderType == DiagonalBorderType.Down)
						lineStyleDown.SetValue(value);
					if (DiagonalBorderType == DiagonalBorderType.UpAndDown || DiagonalBorderType == DiagonalBorderType.Up)
						lineStyleUp.SetValue(value);
				}
				finally
				{
					Owner.EndUpdate();
				}
			}
		}
		public DiagonalBorderType DiagonalBorderType
		{
			get
			{
				// A diagonal counts as shown when its line style is anything other than None. For
				// example, up Dashed with down None gives Up.
				if (lineStyleUp.GetValue() != XlBorderLineStyle.None && lineStyleDown.GetValue() != XlBorderLineStyle.None)
					return DiagonalBorderType.UpAndDown;
				else if (lineStyleUp.GetValue() != XlBorderLineStyle.None)
					return DiagonalBorderType.Up;
				else if (lineStyleDown.GetValue() != XlBorderLineStyle.None)
					return DiagonalBorderType.Down;
				else
					return DiagonalBorderType.None;
			}
			set
			{
				Owner.BeginUpdate();
				try
				{
					if (value == Spreadsheet.DiagonalBorderType.None)
					{
						lineStyleUp.SetValue(XlBorderLineStyle.None);
						lineStyleDown.SetValue(XlBorderLineStyle.None);
					}
					// An existing non-None style is kept and only a missing diagonal gets
					// Continuous. With up Dashed and down None, choosing UpAndDown leaves up
					// Dashed and makes down Continuous.
					if (value == Spreadsheet.DiagonalBorderType.UpAndDown)
					{
						if (lineStyleDown.GetValue() == XlBorderLineStyle.None)
							lineStyleDown.SetValue(XlBorderLineStyle.Continuous);
						if (lineStyleUp.GetValue() == XlBorderLineStyle.None)
							lineStyleUp.SetValue(XlBorderLineStyle.Continuous);
					}
					if (value == Spreadsheet.DiagonalBorderType.Down)
					{
						if (lineStyleDown.GetValue() == XlBorderLineStyle.None)
							lineStyleDown.SetValue(XlBorderLineStyle.Continuous);
						lineStyleUp.SetValue(XlBorderLineStyle.None);
					}
					if (value == Spreadsheet.DiagonalBorderType.Up)
					{
						if (lineStyleUp.GetValue() == XlBorderLineStyle.None)
							lineStyleUp.SetValue(XlBorderLineStyle.Continuous);
						lineStyleDown.SetValue(XlBorderLineStyle.None);
					}
				}
				finally
				{
					Owner.EndUpdate();
				}
			}
		}
		public int OutlineLevel
		{
			// The getter always returns 0, and the setter discards its value.
			get { return 0; }
			set { }
		}
		public void SetOutsideBorders(Color color, Spreadsheet.BorderLineStyle style)
		{
			CheckValid();
			Owner.BeginUpdate();
			try
			{
				// Assigning the API style to an XlBorderLineStyle relies on an implicit conversion
				// between the two enums.
				XlBorderLineStyle xlStyle = style;
				MergedBorderInfo newOutlineBorders = MergedBorderInfo.CreateOutlineBorders(xlStyle, color);
				ChangeRangeBordersCommand command = new ChangeRangeBordersCommand(ModelRange, newOutlineBorders, ApiErrorHandler.Instance);
				command.Execute();
			}
			finally
			{
				// This sits in the finally block, so change listeners are told even when the
				// command throws, and that happens before the update is closed.
				RaiseChanged();
				Owner.EndUpdate();
			}
		}
		public void SetInsideRangeBorders(Color color, Spreadsheet.BorderLineStyle style)
		{
			Owner.BeginUpdate();
			try
			{
				XlBorderLineStyle xlStyle = style;
				MergedBorderInfo newInsideBounders = MergedBorderInfo.CreateInsideBorders(xlStyle, color);
				ChangeRangeBordersCommand command = new ChangeRangeBordersCommand(ModelRange, newInsideBounders, ApiErrorHandler.Instance);
				command.Execute();
			}
			finally
			{
				Owner.EndUpdate();
			}
		}
		public void SetAllBorders(Color color, Spreadsheet.BorderLineStyle style)
		{
			Owner.BeginUpdate();
			try
			{
				XlBorderLineStyle xlStyle = style;
				MergedBorderInfo newAllBorders = MergedBorderInfo.CreateAllBorders(xlStyle, color);
				ChangeRangeBordersCommand command = new ChangeRangeBordersCommand(ModelRange, newAllBorders, ApiErrorHandler.Instance);
				command.Execute();
			}
			finally
			{
				Owner.EndUpdate();
			}
		}
		public void SetDiagonalBorders(Color color, Spreadsheet.BorderLineStyle style, DiagonalBorderType diagonalBorderType)
		{
			CheckValid();
			try
			{
				Owner.BeginUpdate();
				// The style is written only when the color write returns true. The conditions use
				// &&, so for UpAndDown the down style is written only after the up write has
				// returned true. Passing None as the type writes the color and nothing else.
				if (diagonalColor.SetValue(color))
				{
					if (diagonalBorderType == DiagonalBorderType.UpAndDown &&
						lineStyleUp.SetValue(style) && lineStyleDown.SetValue(style))
						RaiseChanged();
					else if (diagonalBorderType == DiagonalBorderType.Up &&
						lineStyleUp.SetValue(style))
						RaiseChanged();
					else if (diagonalBorderType == DiagonalBorderType.Down &&
						lineStyleDown.SetValue(style))
						RaiseChanged();
				}
			}
			finally
			{
				Owner.EndUpdate();
			}
		}
		public void SetInsideBorders(Color color, Spreadsheet.BorderLineStyle style)
		{
			Owner.BeginUpdate();
			try
			{
				XlBorderLineStyle xlStyle = style;
				MergedBorderInfo newInsideBounders = MergedBorderInfo.CreateInsideBorders(xlStyle, color);
				ChangeRangeBordersCommand command = new ChangeRangeBordersCommand(ModelRange, newInsideBounders, ApiErrorHandler.Instance);
				command.Execute();
			}
			finally
			{
				Owner.EndUpdate();
			}
		}
		public void RemoveBorders()
		{
			// This reuses SetAllBorders with an empty color and the None style, so the same
			// all-borders command clears every border.
			SetAllBorders(DXColor.Empty, Spreadsheet.BorderLineStyle.None);
		}
		#endregion
		/// <summary>
		/// Validity is checked by the owner format. SetOutsideBorders and SetDiagonalBorders call
		/// this before they write anything.
		/// </summary>
		protected void CheckValid()
		{
			Owner.CheckValid();
		}
		void RaiseChanged()
		{
			Owner.RaiseChanged();
		}
	}
	#endregion
}
