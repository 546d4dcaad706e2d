/*
 * Paints a splitter bar. SplitterInfoArgs carries the orientation, collapse, inversion and button
 * settings. SplitterPainter.DrawObject fills the appearance background, adds a highlight in the
 * Hot state and lays a 50% hatch over the inner area. When the args are collapsable, it also
 * centres an arrow glyph taken from one of two lazily loaded image strips.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace CYMENEX.XtraEditors.Drawing
{
	public class SplitterInfoArgs : StyleObjectInfoArgs
	{
		public SplitterInfoArgs(bool isVertical)
            : this(isVertical, false)
		{
		}

        /// <summary>
        /// Omitting the flag gives a non-collapsable splitter, and the chain ends with a null cache
        /// passed to the base.
        /// </summary>
        public SplitterInfoArgs(bool isVertical, bool collapsable)
            : this(isVertical, collapsable, null)
		{
		}

        private DefaultBoolean showSplitGlyph = DefaultBoolean.Default;


        public SplitterInfoArgs(bool isVertical, bool collapsable, GraphicsCache cache)
            : base(cache)
		{
			this.isVertical = isVertical;
			collapsableCore = collapsable;
		}

		public Rectangle Button
		{
			get
			{
				return buttonCore;
			}
			set
			{
				buttonCore = value;
			}
		}

		public bool IsVertical
		{
			get
			{
				return isVertical;
			}
			set
			{
				isVertical = value;
			}
		}

		/// <summary>
		/// Setting this writes the same backing field as IsVertical, so the two always stay
		/// opposite.
		/// </summary>
		public bool IsHorizontal
		{
			get
			{
				return !IsVertical;
			}
			set
			{
				isVertical = !value;
			}
		}

        public bool IsCollapsable
		{
			get
			{
                return collapsableCore;
			}
			set
			{
                collapsableCore = value;
			}
		}

		public bool Inverted
		{
			get
			{
				return invertedCore;
			}
			set
			{
				invertedCore = value;
			}
		}

        public DefaultBoolean ShowSplitGlyph
        {
            get
            {
                return showSplitGlyph;
            }
            set
            {
                showSplitGlyph = value;
            }
        }

		private bool isVertical;

        private bool collapsableCore;

		private bool invertedCore;

		private Rectangle buttonCore;
	}

	public class SplitterPainter : StyleObjectPainter
	{
		protected ImageCollection VerticalSplitGlyphs
		{
			get
			{
				// The strip is loaded on first access and then kept for the life of this painter.
				// It holds two frames stacked vertically, so a 10x20 image yields two 10x10
				// images.
				if (verticalImgCore == null)
				{
					Image image = CYMENEX.Utils.ResourceImageHelperCore.CreateImageFromResources("CYMENEX.Utils.Images.flatSplitterGlyphV.png", typeof(SplitterPainter).Assembly);
					verticalImgCore = new ImageCollection();
					verticalImgCore.ImageSize = new Size(image.Width, image.Height / 2);
					verticalImgCore.AddImageStripVertical(image);
				}
				return verticalImgCore;
			}
		}

		protected ImageCollection HorizontalSplitGlyphs
		{
			get
			{
				if (horizontalImgCore == null)
				{
					Image image = CYMENEX.Utils.ResourceImageHelperCore.CreateImageFromResources("CYMENEX.Utils.Images.flatSplitterGlyphH.png", typeof(SplitterPainter).Assembly);
					horizontalImgCore = new ImageCollection();
					// The horizontal strip holds its two frames side by side instead, so the width
					// is halved.
					horizontalImgCore.ImageSize = new Size(image.Width / 2, image.Height);
					horizontalImgCore.AddImageStrip(image);
				}
				return horizontalImgCore;
			}
		}

		/// <summary>
		/// The minimum is a fixed 4x4 whatever the args hold.
		/// </summary>
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e)
		{
			Size minSize = new Size(4, 4);
			return new Rectangle(Point.Empty, minSize);
		}

		public override void DrawObject(ObjectInfoArgs e)
		{
			// DrawObject relies on being given a SplitterInfoArgs, because the result of this cast
			// is used without a check.
			SplitterInfoArgs splitterArgs = e as SplitterInfoArgs;
			splitterArgs.Appearance.DrawBackground(e.Cache, e.Bounds);
			HatchStyle hatchStyle = HatchStyle.Percent50;
			Rectangle splitter = e.Bounds;
			// Shrinking by one pixel on each side means the hatch, drawn after the hot fill,
			// leaves that fill visible only as a one-pixel frame.
			splitter.Inflate(-1, -1);
			if (splitterArgs.State == ObjectState.Hot)
			{
				e.Graphics.FillRectangle(e.Cache.GetSolidBrush(ColorUtils.FlatBarItemHighLightBackColor), e.Bounds);
			}
			using (HatchBrush hatchBrush = new HatchBrush(hatchStyle, SystemColors.ControlDark, splitterArgs.Appearance.BackColor))
			{
				e.Graphics.FillRectangle(hatchBrush, splitter);
			}


            if (splitterArgs.IsCollapsable)
                {
                    // The glyph's orientation comes from the shape of the inner rectangle, with
                    // taller than wide counting as vertical.
                    Image img = GetCollapsableGlyph(splitter.Width < splitter.Height, splitterArgs.Inverted);
                    Rectangle r = CalcCollapsableGlyphRect(splitter, img);
                    // An empty rectangle means the glyph is longer than the splitter, so it is not
                    // drawn.
                    if (!r.IsEmpty)
                        {
                            e.Graphics.DrawImageUnscaled(img, r);
                        }
                }
		}

        private Rectangle CalcCollapsableGlyphRect(Rectangle splitter, Image img)
        {
            Rectangle r = Rectangle.Empty;

            bool isVertical = (splitter.Width < splitter.Height);



            // Only the splitter's long side is compared with the glyph. If the glyph fits, it is
            // centred on both axes: at (1,1) 4x98 with a 4x16 glyph, it lands at x=1,
            // y=1+(98-16)/2=42.
            if ( (isVertical && (splitter.Height >= img.Height) ) ||
                (!isVertical&& (splitter.Width >= img.Width)))
            {
                r = new Rectangle(splitter.Left + ((splitter.Width - img.Width) / 2),
                                  splitter.Top + ((splitter.Height - img.Height) / 2),
                                  img.Width,
                                  img.Height);
            }
            else
                r = Rectangle.Empty;

            return r;
        }

        private Image GetCollapsableGlyph(bool vertical, bool inverted)
		{
            // Frame 1 is used normally and frame 0 when Inverted is set.
            return (vertical ? VerticalSplitGlyphs : HorizontalSplitGlyphs).Images[!inverted?1:0];
		}

		/// <summary>
		/// These fields cache the glyph strips for the properties above.
		/// </summary>
		private ImageCollection verticalImgCore;

		private ImageCollection horizontalImgCore;
	}
}
