/*
 * Supplies hyperlink start and end elements to the range-based iterator base by mapping each
 * hyperlink entry to the result span of its field. Accessors are built on first use, sorted by
 * start position, and every override reads them by index from that sorted list.
 */
namespace CYMENEX.IxriVik.API.Native
{
    using System.Collections.Generic;
    using CYMENEX.IxriVik.Model;


internal class HyperlinkIterator : RangeBasedElementIterator

    {
        /// <summary>
        /// Null until first read through Hyperlinks; it is built once and this class never rebuilds
        /// it.
        /// </summary>
        private List<HyperlinkAccessor> hyperlinkAccessors;

        public HyperlinkIterator(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end) : base(pieceTable, start, end)
        {
        }

        private IList<HyperlinkAccessor> Hyperlinks => hyperlinkAccessors ?? (hyperlinkAccessors = CollectHyperlinks());

        private List<HyperlinkAccessor> CollectHyperlinks()
        {
            var result = new List<HyperlinkAccessor>();
            // Each key of HyperlinkInfos is also used to index Fields, so an entry is paired with
            // the field stored under the same key.
            foreach (int key in PieceTable.HyperlinkInfos)
            {
                result.Add(new HyperlinkAccessor(PieceTable.HyperlinkInfos[key], PieceTable.Fields[key]));
            }

            // Sorting by start puts the accessors in document order, so index order and position
            // order agree for all the overrides below.
            result.Sort((h1, h2) => h1.Start - h2.Start);
            return result;
        }

        protected override DocumentLogPosition ElementStartPosition(int index)
        {
            return Hyperlinks[index].Start;
        }

        protected override DocumentLogPosition ElementEndPosition(int index)
        {
            return Hyperlinks[index].End;
        }

        /// <summary>
        /// Counts the source entries directly, which equals the accessor count because one accessor
        /// is built per entry.
        /// </summary>
        protected override int GetAllElementsCount()
        {
            return PieceTable.HyperlinkInfos.Count;
        }

        protected override IDocumentElement GetElementStartPart(int index)
        {
            var accessor = Hyperlinks[index];
            return new DocumentHyperlinkStart(accessor.Start.ToInt(), accessor.HyperlinkInfo);
        }

        protected override IDocumentElement GetElementEndPart(int index)
        {
            var accessor = Hyperlinks[index];
            return new DocumentHyperlinkEnd(accessor.End.ToInt(), accessor.HyperlinkInfo);
        }

        protected override string GetInfo(int index)
        {
            return Hyperlinks[index].Start.ToString() + Hyperlinks[index].End.ToString();
        }

        protected override bool IsAppropriateEndType(DocumentElementType elementType)
        {
            return (elementType & DocumentElementType.HyperlinkEnd) != 0;
        }

        protected override bool IsAppropriateStartType(DocumentElementType elementType)
        {
            return (elementType & DocumentElementType.HyperlinkStart) != 0;
        }

        /// <summary>
        /// Strictly greater, so a hyperlink starting exactly at the position is not treated as
        /// farther.
        /// </summary>
        protected override bool IsFartherElement(int elementIndex, DocumentLogPosition position)
        {
            return Hyperlinks[elementIndex].Start > position;
        }

        private class HyperlinkAccessor
        {
            private readonly HyperlinkInfo info;
            private readonly DocumentLogPosition start;
            private readonly DocumentLogPosition end;

            /// <summary>
            /// Converts the field result's start and end run positions to log positions once, at
            /// construction.
            /// </summary>
            public HyperlinkAccessor(HyperlinkInfo info, Field field)
            {
                this.info = info;
                start = field.PieceTable.GetRunLogPosition(field.Result.Start);
                end = field.PieceTable.GetRunLogPosition(field.Result.End);
            }

            public HyperlinkInfo HyperlinkInfo => info;

            public DocumentLogPosition Start => start;

            public DocumentLogPosition End => end;
        }
    }
}
