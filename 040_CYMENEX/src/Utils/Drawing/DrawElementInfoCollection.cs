/*
 * Lays out, measures and paints a row of child elements, each a painter paired with its info args,
 * inside an owner's bounds. CalcBounds hands out horizontal space to each visible element, and
 * DrawObjects later paints only the elements that were given non-empty bounds, so CalcBounds must
 * run before DrawObjects. CalcMinSize estimates the width and height the row needs. The remaining
 * methods add and remove entries or push right-to-left and appearance settings to every
 * StyleObjectInfoArgs element. All loops over space run from the last entry to the first.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Object;
using CYMENEX.Skins;
using System;
using System.Collections;
using System.Drawing;

namespace CYMENEX.Utils.Drawing
{
    public class DrawElementInfoCollection : CollectionBase
    {
        public DrawElementInfo this[int index] { get { return List[index] as DrawElementInfo; } }

        /// <summary>
        /// Returns the first entry whose element info's runtime type is the given type or a base of
        /// it, because the check asks whether the given type is assignable to the element's type;
        /// returns null when nothing matches.
        /// </summary>
        public DrawElementInfo Find(Type type)
        {
            for (int i = 0; i < Count; i++)
            {
                DrawElementInfo info = this[i];
                if (info.ElementInfo.GetType().IsAssignableFrom(type))
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Only StyleObjectInfoArgs elements receive the flag; other elements are left untouched.
        /// </summary>
        public void UpdateRightToLeft(bool rightToLeft)
        {
            foreach (DrawElementInfo info in this)
            {
                var werInfo = info.ElementInfo as StyleObjectInfoArgs;
                if (werInfo != null)
                {
                    werInfo.RightToLeft = rightToLeft;
                }
            }
        }

        public virtual int Add(DrawElementInfo info)
        {
            return List.Add(info);
        }

        /// <summary>
        /// Routes through the virtual Add(DrawElementInfo), so an override of that overload also
        /// sees entries created here.
        /// </summary>
        public virtual DrawElementInfo Add(ObjectPainter elementPainter, ObjectInfoArgs elementInfo)
        {
            DrawElementInfo info = new DrawElementInfo(elementPainter, elementInfo);
            Add(info);
            return info;
        }

        /// <summary>
        /// CollectionBase's IList.Remove throws ArgumentException when the entry is not in the
        /// collection.
        /// </summary>
        public virtual void Remove(DrawElementInfo info)
        {
            List.Remove(info);
        }

        /// <summary>
        /// Wraps the Graphics in a temporary GraphicsCache that is disposed once the measurement
        /// returns.
        /// </summary>
        public virtual Size CalcMinSize(Graphics g, ref bool canDrawMore)
        {
            using (GraphicsCache cache = new GraphicsCache(g))
            {
                return CalcMinSize(cache, ref canDrawMore);
            }
        }

        /// <summary>
        /// Sums the widths of visible, non-empty elements, each followed by its ElementInterval,
        /// and keeps the tallest height. The first centered element met adds no interval, stops the
        /// scan and reports canDrawMore false. For example, widths 10 and 20 with interval 2 and no
        /// centered element give a width of 20+2+10+2=34, trailing interval included.
        /// </summary>
        public virtual Size CalcMinSize(GraphicsCache cache, ref bool canDrawMore)
        {
            Size minSize = Size.Empty;
            canDrawMore = true;
            for (int i = Count - 1; i >= 0; i--)
            {
                DrawElementInfo info = this[i];
                if (info.Visible)
                {
                    Size size = ObjectPainter.CalcObjectMinBounds(cache, info.ElementPainter, info.ElementInfo).Size;
                    if (!size.IsEmpty)
                    {
                        minSize.Height = Math.Max(minSize.Height, size.Height);
                        minSize.Width += size.Width;
                        if (info.Alignment == StringAlignment.Center)
                        {
                            canDrawMore = false;
                            break;
                        }
                        minSize.Width += info.ElementInterval;
                    }
                }
            }
            return minSize;
        }

        /// <summary>
        /// Resets every element's bounds, so an element skipped later by CalcBounds keeps empty
        /// bounds and DrawObjects does not paint it.
        /// </summary>
        protected virtual void ClearBounds()
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                this[i].ElementInfo.Bounds = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Places elements from last to first, consuming space from the running bounds, and returns
        /// what is left. The owner must be a StyleObjectInfoArgs, because the cast below throws
        /// otherwise.
        /// </summary>
        public virtual Rectangle CalcBounds(ObjectInfoArgs owner, GraphicsCache cache, Rectangle bounds, Rectangle totalBounds)
        {
            ClearBounds();
            bool rightToLeft = ((StyleObjectInfoArgs)owner).RightToLeft;
            for (int i = Count - 1; i >= 0; i--)
            {
                DrawElementInfo info = this[i];
                if (info.Visible)
                {
                    IDrawElementInfoSize infoSize = info.ElementInfo as IDrawElementInfoSize;
                    if (info.ElementInfo is ISupportObjectInfo)
                    {
                        ((ISupportObjectInfo)info.ElementInfo).ParentObject = owner;
                    }
                    // The cache is attached only for the minimum-size measurement and detached
                    // right after it.
                    info.ElementInfo.Cache = cache;
                    info.ElementInfo.Bounds = Rectangle.Empty;
                    Size size = info.ElementPainter.CalcObjectMinBounds(info.ElementInfo).Size;
                    info.ElementInfo.Cache = null;
                    if (!size.IsEmpty)
                    {
                        // Centered elements reserve no trailing interval.
                        int elementWidth = size.Width + (info.Alignment == StringAlignment.Center ? 0 : info.ElementInterval);
                        Rectangle currentBounds = info.RequireTotalBounds ? totalBounds : bounds;
                        if (info.StretchVertical) size.Height = currentBounds.Height;
                        // When space runs short, the element is handled in this order: an element
                        // with a minimum size that still fits takes the available width as its
                        // reserved width; an element that may go below its minimum is clipped to
                        // the space; a high-priority element takes space from its neighbour; any
                        // other element is skipped with empty bounds.
                        if (currentBounds.Width < elementWidth)
                        {
                            if ((infoSize != null) && (currentBounds.Width >= infoSize.MinimumSize.Width))
                            {
                                elementWidth = currentBounds.Width;
                            }
                            else if (info.AllowLessMinimumSize)
                            {
                                elementWidth = currentBounds.Width;
                                size.Width = currentBounds.Width;
                            }
                            else if (!CheckHighPriority(cache, info, i, rightToLeft, ref currentBounds, ref bounds, elementWidth))
                            {
                                continue;
                            }
                        }
                        // Vertically centers the element in the current bounds before the
                        // horizontal alignment is applied.
                        Rectangle r = new Rectangle(currentBounds.X, currentBounds.Y + (currentBounds.Height - size.Height) / 2, size.Width, size.Height);
                        StringAlignment align = CalcAlignment(info.Alignment, rightToLeft);
                        switch (align)
                        {
                            case StringAlignment.Center:
                                r.X += (currentBounds.Width - size.Width) / 2;
                                // A centered element uses up all remaining width, so any later
                                // element finds the bounds too narrow.
                                bounds.Width = 0;
                                break;
                            case StringAlignment.Far:
                                // Far puts the element against the right edge of the remaining
                                // space. With bounds X=0, Width=100, element width 20 and interval
                                // 4, r.X becomes 80 and the remaining width 76.
                                r.X = bounds.Right - r.Width;
                                bounds.Width -= r.Width + info.ElementInterval;
                                break;
                            case StringAlignment.Near:
                                // Near puts the element at the left edge; in the same example
                                // bounds.X moves to 24 and the width drops to 76.
                                bounds.X += r.Width + info.ElementInterval;
                                bounds.Width -= r.Width + info.ElementInterval;
                                break;
                        }
                        if (info.RequireTotalBounds)
                        {
                            info.ElementInfo.Bounds = totalBounds;
                        }
                        else
                        {
                            info.ElementInfo.Bounds = r;
                        }
                        if (info.VertAlignment != VertAlignment.Default)
                        {
                            // A non-default vertical alignment replaces the bounds chosen above,
                            // including the total bounds.
                            info.ElementInfo.Bounds = ImageLayoutHelper.GetImageBounds(currentBounds, size, align, info.VertAlignment);
                        }
                        ObjectPainter.CalcObjectBoundsCache(cache, info.ElementPainter, info.ElementInfo);
                        if (info.StretchVertical)
                        {
                            // Stretching keeps the horizontal position and width but spans the
                            // full height of the current bounds.
                            info.ElementInfo.Bounds = StretchVertically(info.ElementInfo.Bounds, currentBounds);
                        }
                    }
                }
            }
            return bounds;
        }

        private Rectangle StretchVertically(Rectangle r, Rectangle bounds)
        {
            return new Rectangle(r.X, bounds.Y, r.Width, bounds.Height);
        }

        /// <summary>
        /// Covers a shortfall by taking space from the entry at index+1, which was laid out
        /// earlier. This succeeds only if this entry is high priority, that neighbour exists, is
        /// not high priority and is at least as wide as the shortfall. For example, a needed width
        /// of 30 in 22 available gives delta 8, and a neighbour 50 wide shrinks to 42.
        /// </summary>
        private bool CheckHighPriority(GraphicsCache cache, DrawElementInfo info, int index, bool rightToLeft, ref Rectangle currentBounds, ref Rectangle bounds, int elementWidth)
        {
            if (!info.HighPriority)
            {
                return false;
            }
            if (index > Count - 2)
            {
                return false;
            }
            DrawElementInfo nextInfo = this[index + 1];
            if (nextInfo.HighPriority)
            {
                return false;
            }
            int delta = elementWidth - currentBounds.Width;
            if (nextInfo.ElementInfo.Bounds.Width < delta)
            {
                return false;
            }
            Rectangle r = nextInfo.ElementInfo.Bounds;
            r.Width -= delta;
            bounds.Width += delta;
            // In left-to-right layout the neighbour keeps its right edge by moving right; in
            // right-to-left layout it keeps its left edge.
            if (!rightToLeft)
            {
                r.X += delta;
            }
            nextInfo.ElementInfo.Bounds = r;
            // The neighbour's bounds changed, so its cached layout is recalculated.
            ObjectPainter.CalcObjectBoundsCache(cache, nextInfo.ElementPainter, nextInfo.ElementInfo);
            currentBounds.Width += delta;
            // In right-to-left layout the gained space lies to the left, so the current bounds
            // grow leftward.
            if (rightToLeft)
            {
                currentBounds.X -= delta;
            }
            return true;
        }

        /// <summary>
        /// Mirrors the alignment for right-to-left layout by swapping Near and Far; Center is
        /// returned unchanged.
        /// </summary>
        private StringAlignment CalcAlignment(StringAlignment stringAlignment, bool rightToLeft)
        {
            if (!rightToLeft)
            {
                return stringAlignment;
            }
            if (stringAlignment != StringAlignment.Near)
            {
                if (stringAlignment == StringAlignment.Far)
                {
                    return StringAlignment.Near;
                }
            }
            else
            {
                return StringAlignment.Far;
            }
            return stringAlignment;
        }

        /// <summary>
        /// Paints visible elements with non-empty bounds in the same last-to-first order as the
        /// layout.
        /// </summary>
        public virtual void DrawObjects(ObjectInfoArgs owner, GraphicsCache cache, Point offs)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                DrawElementInfo info = this[i];
                if (info.Visible)
                {
                    ISupportObjectInfo supportInfo = info.ElementInfo as ISupportObjectInfo;
                    if (supportInfo != null)
                    {
                        supportInfo.ParentObject = owner;
                    }
                    if (!info.ElementInfo.Bounds.IsEmpty)
                    {
                        IParentAppearanceDependent appDependentPainter = info.ElementInfo as IParentAppearanceDependent;
                        if (appDependentPainter != null && owner is StyleObjectInfoArgs)
                        {
                            appDependentPainter.ParentAppearance = ((StyleObjectInfoArgs)owner).Appearance;
                        }
                        info.ElementInfo.Cache = cache;
                        // The content is shifted by the offset only while drawing, and the finally
                        // block shifts it back, so the stored bounds stay in layout coordinates
                        // even if drawing throws.
                        try
                        {
                            info.ElementInfo.OffsetContent(offs.X, offs.Y);
                            // Passes the negation of AllowUseSkinElementColorization to the
                            // colorization context for the duration of this element's draw call.
                            using (SimpleColorizationModeChangerContext.CreateColorizationModeContext(!info.AllowUseSkinElementColorization))
                            {
                                info.ElementPainter.DrawObject(info.ElementInfo);
                            }
                        }
                        finally
                        {
                            info.ElementInfo.OffsetContent(-offs.X, -offs.Y);
                        }
                        info.ElementInfo.Cache = null;
                    }
                }
            }
        }

        /// <summary>
        /// Only StyleObjectInfoArgs elements get the back appearance.
        /// </summary>
        public virtual void SetBackStyle(AppearanceObject style)
        {
            foreach (DrawElementInfo info in this)
            {
                StyleObjectInfoArgs werInfo = info.ElementInfo as StyleObjectInfoArgs;
                if (werInfo != null)
                {
                    werInfo.BackAppearance = style;
                }
            }
        }

        /// <summary>
        /// Delegates to each StyleObjectInfoArgs element's own SetAppearance and skips elements of
        /// any other type.
        /// </summary>
        public virtual void SetAppearance(AppearanceObject appearance)
        {
            foreach (DrawElementInfo info in this)
            {
                StyleObjectInfoArgs werInfo = info.ElementInfo as StyleObjectInfoArgs;
                if (werInfo != null)
                {
                    werInfo.SetAppearance(appearance);
                }
            }
        }
    }
}
