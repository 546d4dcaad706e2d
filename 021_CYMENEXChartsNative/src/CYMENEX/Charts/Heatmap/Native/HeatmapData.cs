/*
 * Builds the color matrix and axis coordinates a heatmap draws, from one of two sources. A matrix
 * provider supplies a ready grid of values with argument lists; these are cut to their common size
 * and converted cell by cell. A data-source provider is read through HeatmapBindingProcedure into
 * items, whose distinct X and Y arguments are sorted into axes and mapped to matrix positions.
 * Both paths index matrices as [y, x]. The instance then answers per-cell queries for tags,
 * colors, custom values and cells, passing color and emptiness questions to its adapter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYMENEX.Charts.Native;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Heatmap.Native {
    public class HeatmapData : IAdditionalValuesProvider {
        /// <summary>
        /// Adapts the non-generic comparer from the provider to IComparer&lt;object&gt; so
        /// List.Sort can use it.
        /// </summary>
        class UserValueComparer : IComparer<object> {
            readonly IComparer userComparer;
            public UserValueComparer(IComparer userComparer) {
                this.userComparer = userComparer;
            }

            public int Compare(object x, object y) {
                return userComparer.Compare(x, y);
            }
        }
        /// <summary>
        /// Shared instance returned whenever input is missing or has no cells; IsEmpty tests for
        /// this exact instance.
        /// </summary>
        public static HeatmapData Empty { get; } = new HeatmapData();

        static IList<T> ToList<T>(IEnumerable items) {
            List<T> list = new List<T>();
            foreach(object item in items)
                list.Add((T)item);
            return list;
        }

        /// <summary>
        /// Unions every entry of the value grid, including rows and columns that GenerateData later
        /// drops.
        /// </summary>
        static MinMaxValues CalculateValueRange(double[,] values) {
            MinMaxValues valueRange = MinMaxValues.Empty;
            int rows = values.GetLength(0);
            int columns = values.GetLength(1);
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < columns; j++)
                    valueRange.Union(values[i, j]);
            }
            return valueRange;
        }
        static HeatmapData GenerateData(double[,] values, IList<object> xArguments, IList<object> yArguments, MinMaxValues valueRange, IHeatmapMatrixProvider matrixProvider) {
            // Uses only as many arguments and grid columns as both provide. For example, 5 X
            // arguments with a 3-column grid give xCount 3, and a count of 0 on either axis yields
            // Empty.
            int xCount = Math.Min(xArguments.Count, values.GetLength(1));
            int yCount = Math.Min(yArguments.Count, values.GetLength(0));
            if(xCount == 0 || yCount == 0) return Empty;
            IList<object> xCoords = GetFirstItems(xArguments, xCount);
            IList<object> yCoords = GetFirstItems(yArguments, yCount);
            int[,] matrix = CreateMatrix(values, xCoords, yCoords, valueRange, matrixProvider.ColorProvider);
            return new HeatmapData(matrix, xCoords, yCoords, null, valueRange, matrixProvider);
        }
        static int[,] CreateMatrix(double[,] values, IList<object> xArguments, IList<object> yArguments, MinMaxValues valueRange, IHeatmapColorProvider colorProvider) {
            int xCount = xArguments.Count;
            int yCount = yArguments.Count;
            int[,] matrix = new int[yCount, xCount];
            // Without a color provider the matrix stays all zeros. With one, cells are filled in
            // parallel, each writing only its own slot. ShouldConvertColorForMatrix chooses
            // between asking the provider for a color and using the value itself, truncated to
            // int, as the color.
            if(colorProvider != null) {
                bool shouldConvertColor = colorProvider.ShouldConvertColorForMatrix;
                Parallel.For(0, yCount, i =>
                    Parallel.For(0, xCount, j => {
                        matrix[i, j] = shouldConvertColor
                        ? colorProvider.GetItemColor(new HeatmapItem(xArguments[j], yArguments[i], values[i, j], null), valueRange)
                        : (int)values[i, j];
                    })
                );
            }
            return matrix;
        }

        /// <summary>
        /// Returns the list itself when it is short enough, otherwise a copy of its first n
        /// entries.
        /// </summary>
        static IList<object> GetFirstItems(IList<object> items, int n) {
            if(items.Count <= n)
                return items;
            List<object> xCoords = new List<object>();
            for(int i = 0; i < n; i++)
                xCoords.Add(items[i]);
            return xCoords;
        }
        static HeatmapData CreateHeatmapData(IList<HeatmapItem> items, MinMaxValues valueRange, IHeatmapDataSourceProvider adapter) {
            IList<object> axisXValues = CreateAxisValues(items, item => item.XArgument, adapter.XArgumentComparer);
            IList<object> axisYValues = CreateAxisValues(items, item => item.YArgument, adapter.YArgumentComparer);
            object[,] tags;
            int[,] matrix = CreateMatrix(items, axisXValues, axisYValues, valueRange, adapter.ColorProvider, out tags);
            return new HeatmapData(matrix, axisXValues, axisYValues, tags, valueRange, adapter);
        }
        /// <summary>
        /// Collects distinct arguments through a HashSet, then sorts them with the provider's
        /// comparer. Without one it uses the default comparer, which needs the values to be
        /// mutually comparable. A value's position in the sorted list is its cell index on that
        /// axis.
        /// </summary>
        static IList<object> CreateAxisValues(IList<HeatmapItem> items, Func<HeatmapItem, object> valueGetter, IComparer valuesComparer) {
            HashSet<object> values = new HashSet<object>();
            foreach(HeatmapItem item in items)
                values.Add(valueGetter(item));
            List<object> axisValues = values.ToList();
            if(valuesComparer != null)
                axisValues.Sort(new UserValueComparer(valuesComparer));
            else
                axisValues.Sort();
            return axisValues;
        }
        /// <summary>
        /// Places each item at the row and column of its arguments through the axis mappings,
        /// storing its color and tag. Positions with no item keep color 0 and a null tag. Every
        /// item's arguments are present in the mappings because the axes were built from the same
        /// items.
        /// </summary>
        static int[,] CreateMatrix(IList<HeatmapItem> items, IList<object> axisXValues, IList<object> axisYValues, MinMaxValues valueRange, IHeatmapColorProvider colorProvider, out object[,] tags) {
            Dictionary<object, int> xMapping = CreateAxisMapping(axisXValues);
            Dictionary<object, int> yMapping = CreateAxisMapping(axisYValues);
            int[,] matrix = new int[axisYValues.Count, axisXValues.Count];
            object[,] tagItems = new object[axisYValues.Count, axisXValues.Count];
            if(colorProvider != null)
                Parallel.ForEach(items, item => {
                    int yIndex = yMapping[item.YArgument];
                    int xIndex = xMapping[item.XArgument];
                    matrix[yIndex, xIndex] = colorProvider.GetItemColor(item, valueRange);
                    tagItems[yIndex, xIndex] = item.Tag;
                });
            tags = tagItems;
            return matrix;
        }
        static Dictionary<object, int> CreateAxisMapping(IList<object> axisValues) {
            // Add meets no duplicates here because the axis values come from a HashSet.
            Dictionary<object, int> mapping = new Dictionary<object, int>();
            for(int i = 0; i < axisValues.Count; i++)
                mapping.Add(axisValues[i], i);
            return mapping;
        }

        static bool MembersAreValid(IHeatmapDataSourceProvider dataSourceProvider) {
            return dataSourceProvider.DataSource != null &&
                !string.IsNullOrEmpty(dataSourceProvider.XArgumentDataMember) &&
                !string.IsNullOrEmpty(dataSourceProvider.YArgumentDataMember) &&
                !string.IsNullOrEmpty(dataSourceProvider.ColorDataMember);
        }
        static bool MembersAreValid(IHeatmapMatrixProvider matrixProvider) {
            return matrixProvider.Values != null && matrixProvider.XArguments != null && matrixProvider.YArguments != null;
        }
        public static HeatmapData Create(IHeatmapMatrixProvider matrixProvider) {
            return MembersAreValid(matrixProvider)
                ? GenerateData(matrixProvider.Values, ToList<object>(matrixProvider.XArguments), ToList<object>(matrixProvider.YArguments), CalculateValueRange(matrixProvider.Values), matrixProvider)
                : Empty;
        }
        public static HeatmapData Create(IHeatmapDataSourceProvider dataSourceProvider) {
            if(!MembersAreValid(dataSourceProvider)) return Empty;
            using(HeatmapBindingProcedure procedure = new HeatmapBindingProcedure(dataSourceProvider)) {
                MinMaxValues valueRange;
                return CreateHeatmapData(procedure.Process(out valueRange), valueRange, dataSourceProvider);
            }
        }

        readonly IHeatmapAdapter adapter;
        readonly IHeatmapDataSourceProvider dataSourceAdapter;

        readonly object[,] tags;
        public IList<object> XCoords { get; }
        public IList<object> YCoords { get; }
        public int[,] Colors { get; set; }
        public MinMaxValues ValueRange { get; private set; }
        /// <summary>
        /// True only for the shared Empty instance, not for an instance built with zero-size
        /// arrays.
        /// </summary>
        public bool IsEmpty { get { return this == Empty; } }
        HeatmapData() {
            Colors = new int[0, 0];
            XCoords = new List<object>();
            YCoords = new List<object>();
        }
        public HeatmapData(int[,] colors, IList<object> xCoords, IList<object> yCoords, object[,] tags, MinMaxValues valueRange, IHeatmapAdapter adapter) {
            this.tags = tags;
            this.adapter = adapter;
            // Set only when the adapter is also a data-source provider; otherwise GetCustomValue
            // returns null.
            dataSourceAdapter = adapter as IHeatmapDataSourceProvider;
            Colors = colors;
            XCoords = xCoords;
            YCoords = yCoords;
            ValueRange = valueRange;
        }
        public object GetTag(int x, int y) {
            // Returns null when there are no tags or the position lies outside the tag grid, which
            // is indexed [y, x].
            return tags != null && y >= 0 && y < tags.GetLength(0) && x >= 0 && x < tags.GetLength(1) ? tags[y, x] : null;
        }
        public object GetColorValue(int x, int y) { return adapter.GetColorValue(x, y); }
        public object GetCustomValue(int x, int y, string constant) {
            return dataSourceAdapter?.GetValue(x, y, constant);
        }
        public bool IsCellEmpty(int x, int y) { return adapter.IsCellEmpty(x, y); }
        public HeatmapCell GetCell(int x, int y) {
            return new HeatmapCell(XCoords[x], YCoords[y], GetColorValue(x, y), GetTag(x, y), new CellIndex(x, y));
        }
        /// <summary>
        /// Cells in the list are kept as they are. Any other entry is compared by reference with
        /// every tag, and each matching position adds a cell, so one object used as the tag of
        /// several cells yields several cells. Without tags such entries add nothing, and a null
        /// list gives an empty result.
        /// </summary>
        public List<HeatmapCell> GetCellsByTagList(IList selectedItems) {
            List<HeatmapCell> heatmapCells = new List<HeatmapCell>();
            if(selectedItems == null)
                return heatmapCells;
            foreach(object item in selectedItems) {
                HeatmapCell heatmapCell = item as HeatmapCell;
                if(heatmapCell != null)
                    heatmapCells.Add(heatmapCell);
                else if(tags != null) {
                    for(int i = 0; i < tags.GetLength(0); i++) {
                        for(int j = 0; j < tags.GetLength(1); j++)
                            if(item == tags[i, j])
                                heatmapCells.Add(GetCell(j, i));
                    }
                }
            }
            return heatmapCells;
        }
    }
}
