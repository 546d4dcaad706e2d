/*
 * Builds one OpenDocument column descriptor per column of a table grid. GenerateColumnsInfo walks
 * grid.Columns in order and names each column style from the table style name and a 1-based column
 * index. Each descriptor stores that column's width converted to model units and the collection's
 * optimal-width flag.
 */
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Tables.Native;
namespace CYMENEX.IxriVik.Export.OpenDocument {
	public class OpenDocumentTableColumnInfo {
		int width;
		string name;
		bool useOtimalColumnWidth;
		public OpenDocumentTableColumnInfo(int width, string name, bool useOtimalColumnWidth) {
			this.width = width;
			this.name = name;
			this.useOtimalColumnWidth = useOtimalColumnWidth;
		}
		public int Width { get { return width; } set { width = value; } }
		public string Name { get { return name; } set { name = value; } }
		public bool UseOtimalColumnWidth { get { return useOtimalColumnWidth; } set { useOtimalColumnWidth = value; } }
	}
	public class OpenDocumentTableColumnsInfo : List<OpenDocumentTableColumnInfo> {
		readonly TableGrid grid;
		readonly bool useOptimalColumnWidth;
		public OpenDocumentTableColumnsInfo(TableGrid grid, bool useOptimalColumnWidth) {
			Guard.ArgumentNotNull(grid, "grid");
			this.grid = grid;
			this.useOptimalColumnWidth = useOptimalColumnWidth;
		}
		/// <summary>
		/// This constructor leaves the optimal-width flag at its default of false, so columns built
		/// through it never request optimal width.
		/// </summary>
		public OpenDocumentTableColumnsInfo(int capacity, TableGrid grid)
			: base(capacity) {
			Guard.ArgumentNotNull(grid, "grid");
			this.grid = grid;
		}
		public void GenerateColumnsInfo(DocumentModel documentModel, string tableStyleName) {
			for (int i = 0; i < grid.Columns.Count; i++) {
				string columnStyleName = NameResolver.CalculateTableColumnsStyleName(tableStyleName, i + 1);
				OpenDocumentTableColumnInfo info = new OpenDocumentTableColumnInfo(grid[i].Width, columnStyleName, useOptimalColumnWidth);
				// The width passed to the constructor above is replaced here by
				// grid.Columns[i].Width converted from layout units to model units.
				info.Width = documentModel.ToDocumentLayoutUnitConverter.ToModelUnits(grid.Columns[i].Width);
				this.Add(info);
			}
		}
	}
}
