/*
 * Keeps, for each table, a cursor to the next row still to be examined, so table cell border
 * scanning resumes where it stopped. Cursors start at the first row reaching the range's start
 * paragraph. A table counts as passed once its cursor goes beyond its last row.
 */
namespace CYMENEX.IxriVik.API.Native
{
    using System.Collections.Generic;
    using CYMENEX.IxriVik.Model;


internal class TablesState

    {
        private readonly List<TableState> states;
        private int lastTableIndex;

        public TablesState(TableCollection tables, ParagraphIndex startParagraphIndex, ParagraphIndex endParagraphIndex)
        {
            states = new List<TableState>(tables.Count);
            for (int i = 0; i < tables.Count; i++)
            {
                states.Add(new TableState(tables[i].Rows, startParagraphIndex, endParagraphIndex));
            }

            var index = states.FindIndex(table => !table.IsPassed);
            lastTableIndex = index != -1 ? index : 0;
        }


        public int LastTableIndex
        {
            get
            {
                // With no tables this returns 0 rather than -1, so callers proceed and their loops
                // over zero tables find nothing.
                if (states.Count == 0)
                    return 0;

                // Searches from the cached index for the first table not yet passed and caches the
                // result. It yields -1 when all are passed, and the next read then searches again
                // from 0.
                lastTableIndex = states.FindIndex(lastTableIndex != -1 ? lastTableIndex : 0, table => !table.IsPassed);
                return lastTableIndex;
            }
        }

        public int LastRowIndex(int tableIndex)
        {
            return states[tableIndex].LastRowIndex;
        }

        public void NextRow(int tableIndex)
        {
            states[tableIndex].NextRow();
        }

        private class TableState
        {
            private readonly int rowsCount;
            private int currentRowIndex;

            public TableState(TableRowCollection rows, ParagraphIndex startParagraphIndex, ParagraphIndex endParagraphIndex)
            {
                currentRowIndex = 0;
                rowsCount = rows.Count;
                for (var i = 0; i < rowsCount; i++)
                {
                    var row = rows[i];
                    // A row starting after the range end puts the cursor at the row count, marking
                    // the whole table passed; with end paragraph 2 and a first row starting at
                    // paragraph 4, the table is skipped.
                    if (row.FirstCell.StartParagraphIndex > endParagraphIndex)
                    {
                        currentRowIndex = rows.Count;
                        return;
                    }

                    // Rows ending before the range start are skipped: with start paragraph 5 and
                    // rows ending at paragraphs 3, 6 and 9, the cursor stops at row 1.
                    if (row.LastCell.EndParagraphIndex >= startParagraphIndex)
                        return;

                    currentRowIndex++;
                }
            }

            public bool IsPassed => currentRowIndex >= rowsCount;

            public int LastRowIndex => currentRowIndex;

            public void NextRow()
            {
                currentRowIndex++;
            }
        }
    }
}
