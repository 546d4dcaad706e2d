/*
 * Merges the cell rectangles a Scanner produces for a CellArray into fewer, larger rectangles.
 * Join first scans by rows and stacks rectangles that share left and right edges and touch
 * vertically. If that leaves two or more, it also scans by columns, stacking rectangles that share
 * top and bottom edges and touch horizontally. It keeps whichever result has fewer rectangles,
 * with rows winning a tie. Both passes group into the one shared buckets field and clear it first.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils {
    class Joiner {
        private readonly Scanner scanner = new Scanner();
        /// <summary>
        /// Maps an edge coordinate (Left in the row pass, Top in the column pass) to the rectangles
        /// sharing it, in scan order.
        /// </summary>
        private readonly Dictionary<int, List<CellRect>> buckets = new Dictionary<int, List<CellRect>>();

        public List<CellRect> Join(CellArray table) {
            List<CellRect> rows = JoinByRows(table);

            // With zero or one rectangle the column pass cannot do better, so the row result is
            // returned unsorted.
            if (rows.Count < 2)
                return rows;

            List<CellRect> columns = JoinByColumns(table);

            List<CellRect> final = (columns.Count < rows.Count) ? columns : rows;

            // Sorting makes the output order independent of the dictionary's bucket order.
            final.Sort();
            return final;
        }

        private List<CellRect> JoinByRows(CellArray table) {
            buckets.Clear();

            foreach (CellRect cs in scanner.ScanByRows(table)) {
                List<CellRect> list;
                if (!buckets.TryGetValue(cs.Left, out list)) {
                    list = new List<CellRect>();
                    buckets.Add(cs.Left, list);
                }
                list.Add(cs);
            }

            List<CellRect> result = new List<CellRect>();

            foreach (List<CellRect> list in buckets.Values) {
                // Walking from the end keeps indexes valid after RemoveAt: once prev is removed,
                // the grown rect sits at last-1 and is compared with its own predecessor next.
                for (int last = list.Count - 1; last > 0; last--) {
                    CellRect rect = list[last];
                    CellRect prev = list[last - 1];
                    // Example: prev with Top 0, Bottom 0 and rect with Top 1, Bottom 1, both Right
                    // 4: 1 == 0 + 1, so rect.Top becomes 0 and prev is dropped.
                    if (rect.Right == prev.Right && rect.Top == prev.Bottom + 1) {
                        rect.Top--;
                        list.RemoveAt(last - 1);
                    }
                }
                result.AddRange(list);
            }
            return result;
        }

        private List<CellRect> JoinByColumns(CellArray table) {
            buckets.Clear();

            foreach (CellRect cs in scanner.ScanByColumns(table)) {
                List<CellRect> list;
                if (!buckets.TryGetValue(cs.Top, out list)) {
                    list = new List<CellRect>();
                    buckets.Add(cs.Top, list);
                }
                list.Add(cs);
            }

            List<CellRect> result = new List<CellRect>();

            foreach (List<CellRect> list in buckets.Values) {
                for (int last = list.Count - 1; last > 0; last--) {
                    CellRect rect = list[last];
                    CellRect prev = list[last - 1];
                    // Same as the row pass with the axes swapped: rect must start one column after
                    // prev ends and end on the same bottom row.
                    if (rect.Bottom == prev.Bottom && rect.Left == prev.Right + 1) {
                        rect.Left--;
                        list.RemoveAt(last - 1);
                    }
                }
                result.AddRange(list);
            }
            return result;
        }
    }
}
