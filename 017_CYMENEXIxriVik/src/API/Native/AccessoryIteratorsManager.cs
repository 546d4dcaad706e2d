/*
 * Coordinates the accessory iterators that report bookmarks, comments, hyperlinks, range
 * permissions and table cell borders alongside the main text walk. An iterator is created lazily
 * the first time a requested element-type mask includes its flags. It is seeded with the state's
 * current position and range end, then kept in a list in creation order. Callers ask for the
 * nearest position any iterator cares about, move the shared DocumentIteratorState there, then ask
 * which element sits at that position; the found element is kept in Current. CheckChanges and
 * Reset fan out to whichever iterators exist so far.
 */
namespace CYMENEX.IxriVik.API.Native
{
    using System.Collections.Generic;
    using CYMENEX.Office.API.Internal;
    using CYMENEX.IxriVik.API.Native.Implementation;
    using CYMENEX.IxriVik.Model;


internal class AccessoryIteratorsManager

    {
        private readonly PieceTable pieceTable;
        private readonly UnitConverter unitConverter;
        /// <summary>
        /// Last element recorded by CheckIteratorPositionInRun or IsAccessoryIteratorElement,
        /// exposed through Current.
        /// </summary>
        private IDocumentElement current;
        /// <summary>
        /// Iterators in the order they were first needed; this order decides which element wins
        /// when several sit at one position.
        /// </summary>
        private readonly List<IAccessoryIterator> accessoryIterators;
        /// <summary>
        /// Each of these stays null until a mask asks for its element type, so a walk that never
        /// asks for bookmarks never builds a bookmark iterator.
        /// </summary>
        private BookmarkIterator bookmarkIterator;
        private CommentIterator commentIterator;
        private HyperlinkIterator hyperlinkIterator;
        private RangePermissionIterator rangePermissionIterator;
        private TableCellBorderIterator tableCellBorderIterator;

        public AccessoryIteratorsManager(PieceTable pieceTable, UnitConverter unitConverter)
        {
            this.pieceTable = pieceTable;
            this.unitConverter = unitConverter;
            accessoryIterators = new List<IAccessoryIterator>(5);
        }


        /// <summary>
        /// If the nearest accessory position lies inside the current run, moves the state there,
        /// records the element at that position and returns true; otherwise advances the state to
        /// the end of the run and returns false.
        /// </summary>
        public bool CheckIteratorPositionInRun(DocumentElementType elementType, DocumentIteratorState currentState)
        {
            CheckIteratorsNeeded(elementType, currentState);
            var position = FindNearestIteratorPosition(elementType, currentState);
            if (position.HasValue && currentState.IsInCurrentRun(position.Value))
            {
                currentState.CheckPosition(position.Value);
                current = CheckAccessoryIteratorsPosition(elementType, currentState);
                return true;
            }

            currentState.CheckToRunEnd();
            return false;
        }

        /// <summary>
        /// Unlike CheckIteratorPositionInRun, this never moves the state and keeps the previous
        /// Current when nothing is found.
        /// </summary>
        public bool IsAccessoryIteratorElement(DocumentElementType elementType, DocumentIteratorState currentState)
        {
            CheckIteratorsNeeded(elementType, currentState);
            var element = CheckAccessoryIteratorsPosition(elementType, currentState);
            if (element != null)
            {
                current = element;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes the smallest non-null position across all iterators, and null means none has a
        /// position. For example, iterator results 40, null and 25 give 25.
        /// </summary>
        public DocumentLogPosition? FindNearestIteratorPosition(DocumentElementType elementType, DocumentIteratorState currentState)
        {
            CheckIteratorsNeeded(elementType, currentState);
            DocumentLogPosition? result = null;
            foreach (var iterator in accessoryIterators)
            {
                var position = iterator.FindNearestPosition(elementType, currentState);
                if (position == null)
                    continue;

                if (result == null || (position < result))
                    result = position;
            }

            return result;
        }

        /// <summary>
        /// Returns the first non-null element in list order, so an iterator created earlier takes
        /// priority at a shared position.
        /// </summary>
        public IDocumentElement CheckAccessoryIteratorsPosition(DocumentElementType elementType, DocumentIteratorState currentState)
        {
            CheckIteratorsNeeded(elementType, currentState);
            foreach (var iterator in accessoryIterators)
            {
                var element = iterator.IteratorPositionElement(elementType, currentState);
                if (element != null)
                    return element;
            }

            return null;
        }

        /// <summary>
        /// True only if no iterator reports a change; it stops at the first that does, and an empty
        /// list gives true.
        /// </summary>
        public bool CheckChanges()
        {
            foreach (var iterator in accessoryIterators)
            {
                if (!iterator.CheckChanges())
                    return false;
            }

            return true;
        }

        public IDocumentElement Current => current;

        /// <summary>
        /// Resets only iterators already created and keeps them in the list, so later masks still
        /// add only the missing ones.
        /// </summary>
        public void Reset()
        {
            foreach (var iterator in accessoryIterators)
            {
                iterator.Reset();
            }
        }

        /// <summary>
        /// Every public query calls this first, so the element-type mask decides which iterators
        /// exist. A new iterator is seeded with the state's current position at the moment it is
        /// first needed, not with the original range start.
        /// </summary>
        void CheckIteratorsNeeded(DocumentElementType elementType, DocumentIteratorState currentState)
        {
            var currentPosition = currentState.CurrentPosition;
            var rangeEndPosition = currentState.RangeEndPosition;
            if (bookmarkIterator == null && ((elementType & DocumentElementType.BookmarkStart) != 0 || (elementType & DocumentElementType.BookmarkEnd) != 0))
            {
                bookmarkIterator = new BookmarkIterator(pieceTable, currentPosition, rangeEndPosition);
                accessoryIterators.Add(bookmarkIterator);
            }

            if (commentIterator == null && ((elementType & DocumentElementType.CommentStart) != 0 || (elementType & DocumentElementType.CommentEnd) != 0))
            {
                // The comment iterator takes the state's unit converter, while the table cell
                // border iterator below takes the one passed to this manager.
                commentIterator = new CommentIterator(pieceTable, currentPosition, rangeEndPosition, currentState.UnitConverter);
                accessoryIterators.Add(commentIterator);
            }

            if (hyperlinkIterator == null && ((elementType & DocumentElementType.HyperlinkStart) != 0 || (elementType & DocumentElementType.HyperlinkEnd) != 0))
            {
                hyperlinkIterator = new HyperlinkIterator(pieceTable, currentPosition, rangeEndPosition);
                accessoryIterators.Add(hyperlinkIterator);
            }

            if (rangePermissionIterator == null && ((elementType & DocumentElementType.RangePermissionStart) != 0 || (elementType & DocumentElementType.RangePermissionEnd) != 0))
            {
                rangePermissionIterator = new RangePermissionIterator(pieceTable, currentPosition, rangeEndPosition);
                accessoryIterators.Add(rangePermissionIterator);
            }

            if (tableCellBorderIterator == null && ((elementType & DocumentElementType.TableCellBorder) != 0))
            {
                tableCellBorderIterator = new TableCellBorderIterator(pieceTable, unitConverter, currentPosition, rangeEndPosition);
                accessoryIterators.Add(tableCellBorderIterator);
            }
        }
    }
}
