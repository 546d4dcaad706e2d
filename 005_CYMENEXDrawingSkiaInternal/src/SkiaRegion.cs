/*
 * Keeps a region as a tree of DXRegionDataNode values and turns it into a Skia SKRegion only when
 * a Skia answer is needed. The set operations and Transform never touch Skia; each replaces
 * regionNode with the node returned by Combine or Transform, so the region's shape is the chain of
 * calls made on it. CreateRegion and the IsVisible checks walk the tree with SKRegionBuilder,
 * which builds leaves as SKRegion objects and folds each combine node with SKRegion.Op. GetBounds
 * walks the same tree with BoundsCalculator, which works on rectangles only.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing.Internal;
using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal
{
    internal class SkiaRegion : IDXRegion , IDisposable
    {        
        /// <summary>
        /// Used for infinite nodes by both visitors: -1 &lt;&lt; 22 is -4194304 and 1 &lt;&lt; 23
        /// is 8388608, so the rectangle spans -4194304 to 4194304 on both axes.
        /// </summary>
        private static Rectangle infiniteBounds = new Rectangle(-1 << 22, -1 << 22, 1 << 23, 1 << 23);
        
        /// <summary>
        /// The only state; every operation either reads it or replaces it with another node
        /// reference.
        /// </summary>
        private DXRegionDataNode regionNode;

        /// <summary>
        /// The cast throws InvalidCastException when the wrapper's implementation is not a
        /// SkiaRegion.
        /// </summary>
        public static SkiaRegion Unwrap(DXRegion region)
        {
            return (SkiaRegion)region.Implementation;
        }

        /// <summary>
        /// Exclude keeps this region minus the other (Difference), while Complement keeps the other
        /// minus this region (ReverseDifference); any value not listed falls through to the
        /// exception.
        /// </summary>
        private static SKRegionOperation ToSkOperation(DXRegionDataCombineMode combineMode)
        {
            switch (combineMode)
            {
                case DXRegionDataCombineMode.Intersect:
                    return SKRegionOperation.Intersect;
                case DXRegionDataCombineMode.Union:
                    return SKRegionOperation.Union;
                case DXRegionDataCombineMode.Xor:
                    return SKRegionOperation.XOR;
                case DXRegionDataCombineMode.Exclude:
                    return SKRegionOperation.Difference;
                case DXRegionDataCombineMode.Complement:
                    return SKRegionOperation.ReverseDifference;
            }

            throw new InvalidOperationException("Wrong region combine mode.");
        }

        #region SKRegionBuilder
    
        /// <summary>
        /// Visitor that turns one node into a new SKRegion; each Visit overload assigns the region
        /// field, which Build hands to the caller, who then owns it.
        /// </summary>
        private class SKRegionBuilder : IDXRegionDataNodeVisitor
        {            
            private SKRegion region;

            public static SKRegion Build(DXRegionDataNode node)
            {
                var builder = new SKRegionBuilder();

                node.Accept(builder);

                return builder.region;
            }

            void IDXRegionDataNodeVisitor.Visit(DXRegionDataNodeRectangle node)
            {
                using (var path = new SKPath())
                {
                    path.AddRect(node.Rectangle.ToSkRect());

                    region = new SKRegion(path);
                }
            }

            void IDXRegionDataNodeVisitor.Visit(DXRegionDataNodePath node)
            {
                using (var path = node.PathData.ToSkPath())
                {
                    region = new SKRegion(path);
                }
            }

            void IDXRegionDataNodeVisitor.Visit(DXRegionDataNodeEmpty node)
            {
                region = new SKRegion();
            }

            void IDXRegionDataNodeVisitor.Visit(DXRegionDataNodeInfinite node)
            {
                region = new SKRegion(SkiaRegion.infiniteBounds.ToSkRectI());
            }

            /// <summary>
            /// Build makes a fresh builder for each child, so the recursion never overwrites
            /// this.region; the left result becomes the accumulator, the right one is folded into
            /// it and then disposed.
            /// </summary>
            void IDXRegionDataNodeVisitor.Visit(DXRegionDataNodeComplex node)
            {
                this.region = Build(node.Left);

                using (var rightRegion = Build(node.Right))
                {
                    this.region.Op(rightRegion, ToSkOperation(node.CombineMode));
                }
            }
        }

        #endregion

        #region BoundsCalculator
        
        /// <summary>
        /// Visitor that yields a node's bounding rectangle without building its exact shape.
        /// </summary>
        private class BoundsCalculator : IDXRegionDataNodeVisitor
        {           
            private RectangleF bounds;

            public static RectangleF Calculate(DXRegionDataNode node)
            {
                var calculator = new BoundsCalculator();

                node.Accept(calculator);

                return calculator.bounds;
            }

            public void Visit(DXRegionDataNodeRectangle node)
            {
                bounds = node.Rectangle;
            }

            public void Visit(DXRegionDataNodePath node)
            {
                bounds = node.PathData.GetBounds();
            }

            public void Visit(DXRegionDataNodeEmpty node)
            {
                bounds = RectangleF.Empty;
            }

            public void Visit(DXRegionDataNodeInfinite node)
            {
                bounds = infiniteBounds;
            }

            /// <summary>
            /// Each child is reduced to its bounding box, the edges are truncated to integers (1.7
            /// becomes 1, -1.7 becomes -1), and the two boxes are combined with the node's
            /// operation. Example: left, top, right, bottom of (0,0,10,10) and (5,0,15,10) under
            /// Intersect give (5,0,10,10).
            /// </summary>
            public void Visit(DXRegionDataNodeComplex node)
            {
                RectangleF left = Calculate(node.Left);
                RectangleF right = Calculate(node.Right);

                using (var leftRegion = new SKRegion(new SkiaSharp.SKRectI((int)left.Left, (int)left.Top, (int)left.Right, (int)left.Bottom)))
                using (var rightRegion = new SKRegion(new SkiaSharp.SKRectI((int)right.Left, (int)right.Top, (int)right.Right, (int)right.Bottom)))
                {
                    leftRegion.Op(rightRegion, ToSkOperation(node.CombineMode));

                    var skBounds = leftRegion.Bounds;

                    bounds = skBounds.ToRect();
                }
            }
        }

        #endregion

        /// <summary>
        /// Uses the given node as is; Clone relies on this to share the current tree.
        /// </summary>
        public SkiaRegion(DXRegionDataNode node)
        {
            regionNode = node;
        }

        public SkiaRegion()
        {
            regionNode = DXRegionDataNodeEmpty.Instance;
        }

        public SkiaRegion(RectangleF rect)
        {
            regionNode = new DXRegionDataNodeRectangle(rect);
        }

        /// <summary>
        /// The region keeps the data returned by GetPathData, not the path object itself.
        /// </summary>
        public SkiaRegion(DXGraphicsPath path)
        {
            regionNode = new DXRegionDataNodePath(path.GetPathData());
        }

        /// <summary>
        /// Builds a new SKRegion from the tree on every call; the caller must dispose it, as the
        /// IsVisible methods do.
        /// </summary>
        internal SKRegion CreateRegion()
        {
            return SKRegionBuilder.Build(regionNode);
        }

        /// <summary>
        /// Combines with the other region's node tree rather than a Skia region, so any IDXRegion
        /// that exposes GetData can take part.
        /// </summary>
        private void Op(IDXRegion region, DXRegionDataCombineMode op)
        {
            regionNode = regionNode.Combine(region.GetData(), op);
        }

        private void Op(RectangleF rect, DXRegionDataCombineMode op)
        {
            regionNode = regionNode.Combine(new DXRegionDataNodeRectangle(rect), op);
        }

        private void Op(DXGraphicsPath path, DXRegionDataCombineMode op)
        {
            regionNode = regionNode.Combine(new DXRegionDataNodePath(path.GetPathData()), op);
        }

        public void Complement(IDXRegion region)
        {
            Op(region, DXRegionDataCombineMode.Complement);
        }

        public void Complement(RectangleF rect)
        {
            Op(rect, DXRegionDataCombineMode.Complement);
        }

        public void Complement(DXGraphicsPath path)
        {
            Op(path, DXRegionDataCombineMode.Complement);
        }

        public void Exclude(IDXRegion region)
        {
            Op(region, DXRegionDataCombineMode.Exclude);
        }

        public void Exclude(RectangleF rect)
        {
            Op(rect, DXRegionDataCombineMode.Exclude);
        }

        public void Exclude(DXGraphicsPath path)
        {
            Op(path, DXRegionDataCombineMode.Exclude);
        }

        public void Intersect(IDXRegion region)
        {
            Op(region, DXRegionDataCombineMode.Intersect);
        }

        public void Intersect(RectangleF rect)
        {
            Op(rect, DXRegionDataCombineMode.Intersect);
        }

        public void Intersect(DXGraphicsPath path)
        {
            Op(path, DXRegionDataCombineMode.Intersect);
        }

        public void Union(IDXRegion region)
        {
            Op(region, DXRegionDataCombineMode.Union);
        }

        public void Union(RectangleF rect)
        {
            Op(rect, DXRegionDataCombineMode.Union);
        }

        public void Union(DXGraphicsPath path)
        {
            Op(path, DXRegionDataCombineMode.Union);
        }

        public void Xor(IDXRegion region)
        {
            Op(region, DXRegionDataCombineMode.Xor);
        }

        public void Xor(RectangleF rect)
        {
            Op(rect, DXRegionDataCombineMode.Xor);
        }

        public void Xor(DXGraphicsPath path)
        {
            Op(path, DXRegionDataCombineMode.Xor);
        }

        public void MakeEmpty()
        {
            regionNode = DXRegionDataNodeEmpty.Instance;
        }

        public void MakeInfinite()
        {
            regionNode = DXRegionDataNodeInfinite.Instance;
        }

        /// <summary>
        /// Nothing is held between calls but the node tree; each SKRegion is disposed by whoever
        /// received it.
        /// </summary>
        public void Dispose()
        {
        }

        public RectangleF GetBounds()
        {
            return BoundsCalculator.Calculate(regionNode);
        }

        /// <summary>
        /// The int casts truncate toward zero, so (2.9, -0.5) is tested as pixel (2, 0).
        /// </summary>
        public bool IsVisible(PointF point)
        {
            using (var region = CreateRegion())
            {
                return region.Contains((int)point.X, (int)point.Y);
            }
        }

        /// <summary>
        /// True when the rectangle overlaps any part of the region, not only when it lies fully
        /// inside.
        /// </summary>
        public bool IsVisible(Rectangle rect)
        {
            using (var region = CreateRegion())
            {
                return region.Intersects(new SKRectI(rect.Left, rect.Top, rect.Right, rect.Bottom));
            }
        }

        /// <summary>
        /// The copy shares the node reference; later operations on either object replace only that
        /// object's field.
        /// </summary>
        public IDXRegion Clone()
        {
            return new SkiaRegion(regionNode);
        }

        public void Transform(DXMatrix transform)
        {
            regionNode = regionNode.Transform(transform);
        }

        public DXRegionDataNode GetData()
        {
            return regionNode;
        }
    }

}
