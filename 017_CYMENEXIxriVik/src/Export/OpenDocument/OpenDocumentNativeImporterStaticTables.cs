/*
 * Lookup tables between OpenDocument attribute strings and model enums. The Inverse* tables map
 * enums back to strings. None of the classes adds entries itself. The tables with GetEnumValue
 * lower-case the key with the invariant culture before looking it up, so their keys must be stored
 * in lower case. On a miss they return a default value instead of throwing.
 */
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.OpenDocument {
	#region UnderlineTypeTable
	public class UnderlineTypeTable : Dictionary<string, UnderlineType> {
		public UnderlineType GetEnumValue(string key) {
			UnderlineType result;
			// For example, "Double" is looked up as "double", and an unknown key yields
			// UnderlineType.None. A null key throws on ToLower before any lookup.
			if (TryGetValue(key.ToLower(CultureInfo.InvariantCulture), out result))
				return result;
			else
				return UnderlineType.None;
		}
	}
	#endregion
	#region InverseTextWrapTypeTable
	/// <summary>
	/// Inverse tables have no lookup helper, so reading a missing enum key through the indexer
	/// throws KeyNotFoundException.
	/// </summary>
	public class InverseTextWrapTypeTable : Dictionary<DrawingObjectTextWrapType, string> {
	}
	#endregion
	#region InverseTextWrapSideTable
	public class InverseTextWrapSideTable : Dictionary<DrawingObjectTextWrapSide, string> {
	}
	#endregion
	#region InverseHorizontalPositionAlignmentTable
	public class InverseHorizontalPositionAlignmentTable : Dictionary<DrawingObjectHorizontalPositionAlignment, string> {
	}
	#endregion
	#region TextWrapTypeTable
	/// <summary>
	/// Unlike the tables with GetEnumValue, these plain string-keyed tables use the default
	/// comparer, so the caller's casing must match the stored key exactly.
	/// </summary>
	public class TextWrapTypeTable : Dictionary<string, DrawingObjectTextWrapType> {
	}
	#endregion
	#region TextWrapSideTable
	public class TextWrapSideTable : Dictionary<string, DrawingObjectTextWrapSide> {
	}
	#endregion
	#region HorizontalPositionTypeTable
	public class HorizontalPositionTypeTable : Dictionary<string, DrawingObjectHorizontalPositionType> {
	}
	#endregion
	#region VerticalPositionTypeTable
	public class VerticalPositionTypeTable : Dictionary<string, DrawingObjectVerticalPositionType> {
	}
	#endregion
	#region HorizontalPositionAlignmentTable
	public class HorizontalPositionAlignmentTable : Dictionary<string, DrawingObjectHorizontalPositionAlignment> {
	}
	#endregion
	#region VerticalPositionAlignmentTable
	public class VerticalPositionAlignmentTable : Dictionary<string, DrawingObjectVerticalPositionAlignment> {
	}
	#endregion
	#region InverseVerticalPositionAlignmentTable
	public class InverseVerticalPositionAlignmentTable : Dictionary<DrawingObjectVerticalPositionAlignment, string> {
	}
	#endregion
	#region InverseHorizontalPositionTypeTable
	public class InverseHorizontalPositionTypeTable : Dictionary<DrawingObjectHorizontalPositionType, string> {
	}
	#endregion
	#region InverseVerticalPositionTypeTable
	public class InverseVerticalPositionTypeTable : Dictionary<DrawingObjectVerticalPositionType, string> {
	}
	#endregion
	#region StrikeoutTypeTable
	public class StrikeoutTypeTable : Dictionary<string, StrikeoutType> {
		public StrikeoutType GetEnumValue(string key) {
			StrikeoutType result;
			if (TryGetValue(key.ToLower(CultureInfo.InvariantCulture), out result))
				return result;
			else
				return StrikeoutType.None;
		}
	}
	#endregion
	public class OpenDocumentPageUsageTypeTable : Dictionary<string, OpenDocumentPageUsageType> {
		public OpenDocumentPageUsageType GetEnumValue(string key) {
			OpenDocumentPageUsageType result;
			if (TryGetValue(key.ToLower(CultureInfo.InvariantCulture), out result))
				return result;
			else
				return OpenDocumentPageUsageType.All;
		}
	}
	#region OpenDocumentLineType
	public class OpenDocumentLineType : Dictionary<string, BorderLineStyle> {
		/// <summary>
		/// Maps a line-type name to a border line style; unknown names give BorderLineStyle.None.
		/// </summary>
		public BorderLineStyle GetEnumValue(string key) {
			BorderLineStyle result;
			if (TryGetValue(key.ToLower(CultureInfo.InvariantCulture), out result))
				return result;
			else
				return BorderLineStyle.None;
		}
	}
	#endregion
}
