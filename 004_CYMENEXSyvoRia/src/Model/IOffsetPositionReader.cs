/*
 * Reader that fills a ParsedExpression and reports its end position as a long.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region IOffsetPositionReader
	public interface IOffsetPositionReader {
		long EndPosition { get; }
		void ReadData(ParsedExpression result);
	}
	#endregion
}
