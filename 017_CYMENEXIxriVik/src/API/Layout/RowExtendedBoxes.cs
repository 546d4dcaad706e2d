/*
 * Groups the per-row decoration boxes of the layout model (underlines, strikeouts, highlight
 * areas, bookmark, range-permission and comment marks, hidden-text underlines, bounding and custom
 * mark boxes) as collections. Each collection is a Lazy built on first read: a null inner model
 * list yields the matching shared empty collection from DocumentLayoutHelper, otherwise every
 * model box is wrapped in index order with the owning LayoutRow as parent. The wrappers therefore
 * belong to the row, not to this object, which derives from no layout element type itself. The
 * private constructor backs Empty, whose collections are all empty.
 */
using System;
namespace CYMENEX.IxriVik.API.Layout
{
    public class RowExtendedBoxes
    {
        #region Static Members
        /// <summary>
        /// Shared instance whose collections all resolve to the shared empty collections, letting
        /// callers read every property without null checks.
        /// </summary>
        internal static RowExtendedBoxes Empty = new RowExtendedBoxes();
        #endregion

        readonly Lazy<UnderlineBoxCollection> underlines;
        readonly Lazy<StrikeoutBoxCollection> strikeouts;
        readonly Lazy<HighlightAreaCollection> highlightAreas;
        readonly Lazy<FieldHighlightAreaCollection> fieldHighlightAreas;
        readonly Lazy<RangePermissionHighlightAreaCollection> rangePermissionHighlightAreas;
        readonly Lazy<CommentHighlightAreaCollection> commentHighlightAreas;
        readonly Lazy<BookmarkBoxCollection> bookmarkBoxes;
        readonly Lazy<RangePermissionBoxCollection> rangePermissionBoxes;
        readonly Lazy<CommentBoxCollection> commentBoxes;
        readonly Lazy<HiddenTextUnderlineBoxCollection> hiddenTextUnderlineBoxes;
        readonly Lazy<BoundingBoxCollection> boundingBoxes;
        readonly Lazy<CustomMarkBoxCollection> customMarkBoxes;
        RowExtendedBoxes()
        {
            // These are the same shared collections the other constructor returns for null model
            // lists, so an empty result is one object wherever it comes from.
            this.underlines = new Lazy<UnderlineBoxCollection>(() => DocumentLayoutHelper.EmptyUnderlineBoxCollection);
            this.strikeouts = new Lazy<StrikeoutBoxCollection>(() => DocumentLayoutHelper.EmptyStrikeoutBoxCollection);
            this.highlightAreas = new Lazy<HighlightAreaCollection>(() => DocumentLayoutHelper.EmptyHighlightAreaCollection);
            this.fieldHighlightAreas = new Lazy<FieldHighlightAreaCollection>(() => DocumentLayoutHelper.EmptyFieldHighlightAreaCollection);
            this.rangePermissionHighlightAreas = new Lazy<RangePermissionHighlightAreaCollection>(() => DocumentLayoutHelper.EmptyRangePermissionHighlightAreaCollection);
            this.commentHighlightAreas = new Lazy<CommentHighlightAreaCollection>(() => DocumentLayoutHelper.EmptyCommentHighlightAreaCollection);
            this.bookmarkBoxes = new Lazy<BookmarkBoxCollection>(() =>DocumentLayoutHelper.EmptyBookmarkBoxCollection);
            this.rangePermissionBoxes = new Lazy<RangePermissionBoxCollection>(() => DocumentLayoutHelper.EmptyRangePermissionBoxCollection);
            this.commentBoxes = new Lazy<CommentBoxCollection>(() => DocumentLayoutHelper.EmptyCommentBoxCollection);
            this.hiddenTextUnderlineBoxes = new Lazy<HiddenTextUnderlineBoxCollection>(() => DocumentLayoutHelper.EmptyHiddenTextUnderlineBoxCollection);
            this.boundingBoxes = new Lazy<BoundingBoxCollection>(() => DocumentLayoutHelper.EmptyBoundingBoxCollection);
            this.customMarkBoxes = new Lazy<CustomMarkBoxCollection>(() => DocumentLayoutHelper.EmptyCustomMarkBoxCollection);
        }
        /// <summary>
        /// Nothing is read from boxes until a property is first accessed, so the model object must
        /// still describe the row then. Each item gets the row as parent because wrappers such as
        /// UnderlineBox cast Parent to LayoutRow when building their range.
        /// </summary>
        internal RowExtendedBoxes(CYMENEX.IxriVik.Layout.RowExtendedBoxes boxes, LayoutRow parent)
        {
            this.underlines = new Lazy<UnderlineBoxCollection>(() =>
            {
                // When InnerUnderlines is null no wrappers are made and the shared empty
                // collection is returned; otherwise the result is presized to the Underlines count
                // and filled in index order.
                if (boxes.InnerUnderlines == null)
                    return DocumentLayoutHelper.EmptyUnderlineBoxCollection;
                UnderlineBoxCollection underlines = new UnderlineBoxCollection(boxes.Underlines.Count);
                for (int i = 0; i < boxes.Underlines.Count; i++)
                    underlines.Add(new UnderlineBox(boxes.Underlines[i], parent));
                return underlines;
            });
            this.strikeouts = new Lazy<StrikeoutBoxCollection>(() =>
            {
                if (boxes.InnerStrikeouts == null)
                    return DocumentLayoutHelper.EmptyStrikeoutBoxCollection;
                StrikeoutBoxCollection strikeouts = new StrikeoutBoxCollection(boxes.Strikeouts.Count);
                for (int i = 0; i < boxes.Strikeouts.Count; i++)
                    strikeouts.Add(new StrikeoutBox(boxes.Strikeouts[i], parent));
                return strikeouts;
            });
            // Highlight, field, range-permission and comment highlight areas follow the same
            // null-check-then-wrap pattern, each into its own area box type.
            this.highlightAreas = new Lazy<HighlightAreaCollection>(() =>
            {
                if (boxes.InnerHighlightAreas == null)
                    return DocumentLayoutHelper.EmptyHighlightAreaCollection;
                HighlightAreaCollection highlightAreas = new HighlightAreaCollection(boxes.HighlightAreas.Count);
                for (int i = 0; i < boxes.HighlightAreas.Count; i++)
                    highlightAreas.Add(new HighlightAreaBox(boxes.HighlightAreas[i], parent));
                return highlightAreas;
            });
            this.fieldHighlightAreas = new Lazy<FieldHighlightAreaCollection>(() =>
            {
                if (boxes.InnerFieldHighlightAreas == null)
                    return DocumentLayoutHelper.EmptyFieldHighlightAreaCollection;
                FieldHighlightAreaCollection fieldHighlightAreas = new FieldHighlightAreaCollection(boxes.FieldHighlightAreas.Count);
                for (int i = 0; i < boxes.FieldHighlightAreas.Count; i++)
                    fieldHighlightAreas.Add(new FieldHighlightAreaBox(boxes.FieldHighlightAreas[i], parent));
                return fieldHighlightAreas;
            });
            this.rangePermissionHighlightAreas = new Lazy<RangePermissionHighlightAreaCollection>(() =>
            {
                if (boxes.InnerRangePermissionHighlightAreas == null)
                    return DocumentLayoutHelper.EmptyRangePermissionHighlightAreaCollection;
                RangePermissionHighlightAreaCollection rangePermissionHighlightAreas = new RangePermissionHighlightAreaCollection(boxes.RangePermissionHighlightAreas.Count);
                for (int i = 0; i < boxes.RangePermissionHighlightAreas.Count; i++)
                    rangePermissionHighlightAreas.Add(new RangePermissionHighlightAreaBox(boxes.RangePermissionHighlightAreas[i], parent));
                return rangePermissionHighlightAreas;
            });
            this.commentHighlightAreas = new Lazy<CommentHighlightAreaCollection>(() =>
            {
                if (boxes.InnerCommentHighlightAreas == null)
                    return DocumentLayoutHelper.EmptyCommentHighlightAreaCollection;
                CommentHighlightAreaCollection highlightAreas = new CommentHighlightAreaCollection(boxes.CommentHighlightAreas.Count);
                for (int i = 0; i < boxes.CommentHighlightAreas.Count; i++)
                    highlightAreas.Add(new CommentHighlightAreaBox(boxes.CommentHighlightAreas[i], parent));
                return highlightAreas;
            });
            this.bookmarkBoxes = new Lazy<BookmarkBoxCollection>(() =>
            {
                if (boxes.InnerBookmarkBoxes == null)
                    return DocumentLayoutHelper.EmptyBookmarkBoxCollection;
                BookmarkBoxCollection bookmarkBoxes = new BookmarkBoxCollection(boxes.BookmarkBoxes.Count);
                for (int i = 0; i < boxes.BookmarkBoxes.Count; i++)
                {
                    // One collection holds both ends of each bookmark: a BookmarkStartBox becomes
                    // a wrapper typed BookmarkStartBox and any other box one typed BookmarkEndBox.
                    // Example: a row whose model list holds a bookmark's start then its end gives
                    // two items, typed BookmarkStartBox then BookmarkEndBox.
                    if (boxes.BookmarkBoxes[i] is CYMENEX.IxriVik.Layout.BookmarkStartBox)
                        bookmarkBoxes.Add(new BookmarkBox(boxes.BookmarkBoxes[i], LayoutType.BookmarkStartBox, parent));
                    else
                        bookmarkBoxes.Add(new BookmarkBox(boxes.BookmarkBoxes[i], LayoutType.BookmarkEndBox, parent));
                }
                return bookmarkBoxes;
            });
            this.rangePermissionBoxes = new Lazy<RangePermissionBoxCollection>(() =>
            {
                if (boxes.InnerRangePermissionBoxes == null)
                    return DocumentLayoutHelper.EmptyRangePermissionBoxCollection;
                RangePermissionBoxCollection rangePermissionBoxes = new RangePermissionBoxCollection(boxes.RangePermissionBoxes.Count);
                for (int i = 0; i < boxes.RangePermissionBoxes.Count; i++)
                {
                    // Start versus end is decided by the same BookmarkStartBox type test used for
                    // bookmarks; every box that fails it is typed RangePermissionEndBox.
                    if (boxes.RangePermissionBoxes[i] is CYMENEX.IxriVik.Layout.BookmarkStartBox)
                        rangePermissionBoxes.Add(new RangePermissionBox(boxes.RangePermissionBoxes[i], LayoutType.RangePermissionStartBox, parent));
                    else
                        rangePermissionBoxes.Add(new RangePermissionBox(boxes.RangePermissionBoxes[i], LayoutType.RangePermissionEndBox, parent));
                }
                return rangePermissionBoxes;
            });
            this.commentBoxes = new Lazy<CommentBoxCollection>(() =>
            {
                if (boxes.InnerCommentBoxes == null)
                    return DocumentLayoutHelper.EmptyCommentBoxCollection;
                CommentBoxCollection commentBoxes = new CommentBoxCollection(boxes.CommentBoxes.Count);
                for (int i = 0; i < boxes.CommentBoxes.Count; i++)
                {
                    // Comment marks are split by a CommentStartBox type test; any other box is
                    // typed CommentEndBox.
                    if (boxes.CommentBoxes[i] is CYMENEX.IxriVik.Layout.CommentStartBox)
                        commentBoxes.Add(new CommentBox(boxes.CommentBoxes[i], LayoutType.CommentStartBox, parent));
                    else
                        commentBoxes.Add(new CommentBox(boxes.CommentBoxes[i], LayoutType.CommentEndBox, parent));
                }
                return commentBoxes;
            });
            this.hiddenTextUnderlineBoxes = new Lazy<HiddenTextUnderlineBoxCollection>(() =>
            {
                // The model's hidden-text boxes are exposed as HiddenTextUnderlineBox wrappers.
                if (boxes.InnerHiddenTextBoxes == null)
                    return DocumentLayoutHelper.EmptyHiddenTextUnderlineBoxCollection;
                HiddenTextUnderlineBoxCollection hiddenTextUnderlineBoxes = new HiddenTextUnderlineBoxCollection(boxes.HiddenTextBoxes.Count);
                for (int i = 0; i < boxes.HiddenTextBoxes.Count; i++)
                    hiddenTextUnderlineBoxes.Add(new HiddenTextUnderlineBox(boxes.HiddenTextBoxes[i], parent));
                return hiddenTextUnderlineBoxes;
            });
            // Bounding and custom mark boxes are built the same way but exposed only through the
            // internal properties below.
            this.boundingBoxes = new Lazy<BoundingBoxCollection>(() =>
            {
                if (boxes.InnerBoundingBoxes == null)
                    return DocumentLayoutHelper.EmptyBoundingBoxCollection;
                BoundingBoxCollection boundingBoxes = new BoundingBoxCollection(boxes.BoundingBoxes.Count);
                for (int i = 0; i < boxes.BoundingBoxes.Count; i++)
                    boundingBoxes.Add(new BoundingBox(boxes.BoundingBoxes[i], parent));
                return boundingBoxes;
            });
            this.customMarkBoxes = new Lazy<CustomMarkBoxCollection>(() =>
             {
                 if (boxes.InnerCustomMarkBoxes == null)
                     return DocumentLayoutHelper.EmptyCustomMarkBoxCollection;
                 CustomMarkBoxCollection customMarkBoxes = new CustomMarkBoxCollection(boxes.CustomMarkBoxes.Count);
                 for (int i = 0; i < boxes.CustomMarkBoxes.Count; i++)
                     customMarkBoxes.Add(new CustomMarkBox(boxes.CustomMarkBoxes[i], parent));
                 return customMarkBoxes;
             });
        }
        /// <summary>
        /// Each property forces its Lazy on first read and returns the same collection on every
        /// later read.
        /// </summary>
        public UnderlineBoxCollection Underlines { get { return underlines.Value; } }
        public StrikeoutBoxCollection Strikeouts { get { return strikeouts.Value; } }
        public HighlightAreaCollection HighlightAreas { get { return highlightAreas.Value; } }
        public FieldHighlightAreaCollection FieldHighlightAreas { get { return fieldHighlightAreas.Value; } }
        public RangePermissionHighlightAreaCollection RangePermissionHighlightAreas { get { return rangePermissionHighlightAreas.Value; } }
        public CommentHighlightAreaCollection CommentHighlightAreas { get { return commentHighlightAreas.Value; } }
        public BookmarkBoxCollection BookmarkBoxes { get { return bookmarkBoxes.Value; } }
        public RangePermissionBoxCollection RangePermissionBoxes { get { return rangePermissionBoxes.Value; } }
        public CommentBoxCollection CommentBoxes { get { return commentBoxes.Value; } }
        public HiddenTextUnderlineBoxCollection HiddenTextUnderlineBoxes { get { return hiddenTextUnderlineBoxes.Value; } }
        /// <summary>
        /// Internal only, so these two collections stay outside the public surface.
        /// </summary>
        internal BoundingBoxCollection BoundingBoxes { get { return boundingBoxes.Value; } }
        internal CustomMarkBoxCollection CustomMarkBoxes { get { return customMarkBoxes.Value; } }
    }
}
