/*
 * Base for helpers that apply parsed RTF shape properties to a target of type T, giving them the
 * importer, its piece table and the shared property info. It also parses the array strings used by
 * geometry properties into point pairs or into plain integers.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using CYMENEX.Office;
using CYMENEX.Office.ThemeStyles;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	internal abstract class RtfPropertyImportHelperBase<T> {
		#region Fields
		readonly RtfImporter importer;
		protected const int denominator = 65536;
		readonly RtfShapePropertiesInfo shapePropertiesInfo;
		#endregion
		protected RtfPropertyImportHelperBase(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) {
			this.importer = importer;
			this.shapePropertiesInfo = shapePropertiesInfo;
		}
		#region Properties
		protected RtfImporter Importer { get { return importer; } }
		protected PieceTable PieceTable { get { return importer.PieceTable; } }
		protected RtfShapePropertiesInfo ShapePropertiesInfo { get { return shapePropertiesInfo; } }
		#endregion
		#region Methods
		public abstract void ApplyProperties(T propertiesHolder);
		/// <summary>
		/// Everything before the first '(' is dropped. The rest is split on parentheses and
		/// semicolons, and each item is split on commas; missing or unparsable coordinates become
		/// 0. For "2;8;(10,20);(30,40)" this gives (10,20) and (30,40). Without any '(' it returns
		/// false with an empty list.
		/// </summary>
		protected bool TryGetValuePairsFromArrayString(string arrayString, out List<Tuple<int, int>> points) {
			points = new List<Tuple<int, int>>();
			var closedParenthesisIndx = arrayString.IndexOf('(');
			if(closedParenthesisIndx == -1)
				return false;
			arrayString = arrayString.Substring(closedParenthesisIndx);
			var vertices = arrayString.Split(new char[] { '(', ')', ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach(var vertex in vertices) {
				var xyPair = vertex.Split(',');
				int x = 0;
				int y = 0;
				if(xyPair.Length > 0)
					int.TryParse(xyPair[0], out x);
				if(xyPair.Length > 1)
					int.TryParse(xyPair[1], out y);
				points.Add(Tuple.Create(x, y));
			}
			return true;
		}
		/// <summary>
		/// Skips the text up to the second ';' and parses what follows, so "3;2;7;9" yields 7 and
		/// 9. Fewer than two semicolons returns false, and unparsable items are kept as 0.
		/// </summary>
		protected bool TryGetValuesFromArrayString(string arrayString, out List<int> values) {
			values = new List<int>();
			var colonIndex = arrayString.IndexOf(';');
			if(colonIndex == -1)
				return false;
			arrayString = arrayString.Substring(colonIndex + 1);
			colonIndex = arrayString.IndexOf(';');
			if(colonIndex == -1)
				return false;
			arrayString = arrayString.Substring(colonIndex + 1);
			
			var infos = arrayString.Split(new char[] { '(', ')', ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var info in infos) {
				int value = 0;
				int.TryParse(info, out value);
				values.Add(value);
			}
			return true;
		}
		#endregion
	}
}
