/*
 * Provides two public data types for the API. ReadOnlyTableCellBorderProperties captures a table
 * cell's size, padding, alignment, position flags and text span once, at construction, converting
 * model units with the supplied UnitConverter. Its second constructor builds a closing entry that
 * only marks the end of the table at a position. MergeFieldName pairs a merge field name with a
 * display name, which ToString shows and sorting uses.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.Office.API.Internal;


namespace CYMENEX.IxriVik.API.Native {
	#region ReadOnlyTableCellBorderProperties
	public class ReadOnlyTableCellBorderProperties {
        private readonly CYMENEX.Office.API.Internal.UnitConverter unitConverter;
		private readonly bool isFirstInTable, isFirstInRow, isLastInTable, isLastInRow, isHidden;
		private readonly int position, length;
		private readonly int? columnSpan;
		private readonly float? preferredWidth, height, leftPadding, topPadding, rightPadding, bottomPadding;
		private readonly WidthType? preferredWidthType;
		private readonly HeightType? heightType;
		private readonly TableCellVerticalAlignment? verticalAlignment;
		private readonly TextDirection? textDirection;
		/// <summary>
		/// All values are copied when the object is built, so later changes to the cell are not
		/// reflected.
		/// </summary>
		internal ReadOnlyTableCellBorderProperties(TableCell cell, CYMENEX.Office.API.Internal.UnitConverter unitConverter) {
			this.unitConverter = unitConverter;
			preferredWidth = GetWidthValue(cell.PreferredWidth);
			preferredWidthType = (WidthType)cell.PreferredWidth.Type;
			height = ModelUnitsToUnits(cell.Row.Properties.Height.Value);
			heightType = (HeightType)cell.Row.Height.Type;
			verticalAlignment = (TableCellVerticalAlignment)cell.VerticalAlignment;
			// Padding uses the cell's actual margins; a margin that is not in model units is
			// reported as 0.
			leftPadding = GetWidthUnitFixedValue(cell.GetActualLeftMargin());
			topPadding = GetWidthUnitFixedValue(cell.GetActualTopMargin());
			rightPadding = GetWidthUnitFixedValue(cell.GetActualRightMargin());
			bottomPadding = GetWidthUnitFixedValue(cell.GetActualBottomMargin());
			isFirstInTable = cell.IsFirstCellInTable;
			isFirstInRow = cell.IsFirstCellInRow;
			// Only the position-only constructor sets this to true.
			isLastInTable = false;
			isLastInRow = cell.IsLastCellInRow;
			columnSpan = cell.ColumnSpan;
			Paragraph firstParagraph = cell.PieceTable.Paragraphs[cell.StartParagraphIndex];
			Paragraph lastParagraph = cell.PieceTable.Paragraphs[cell.EndParagraphIndex];
			// The span runs from the start of the first paragraph to the end of the last. A first
			// paragraph at 100 and a last one at 130 with length 5 give a length of 35.
			position = ((IConvertToInt<DocumentLogPosition>)firstParagraph.LogPosition).ToInt();
			length = (lastParagraph.LogPosition + lastParagraph.Length) - firstParagraph.LogPosition;
			// A cell that continues a vertical merge is reported as hidden.
			isHidden = cell.VerticalMerging == MergingState.Continue;
			textDirection = cell.TextDirection;
		}
		/// <summary>
		/// Marks an end position; the nullable properties stay null, Length stays 0 and both
		/// first-in flags are false.
		/// </summary>
		internal ReadOnlyTableCellBorderProperties(int position) {
			this.isLastInTable = true;
			this.isLastInRow = true;
			this.position = position;
		}
		public bool IsFirstInTable { get { return isFirstInTable; } }
		public bool IsFirstInRow { get { return isFirstInRow; } }
		public bool IsLastInTable { get { return isLastInTable; } }
		public bool IsLastInRow { get { return isLastInRow; } }
		[EditorBrowsableAttribute(EditorBrowsableState.Never), BrowsableAttribute(false), DXHelpExclude(true)]
		public float? PrefferedWidth { get { return preferredWidth; } }
		public float? PreferredWidth { get { return preferredWidth; } }
		public WidthType? PreferredWidthType { get { return preferredWidthType; } }
		public float? Height { get { return height; } }
		public HeightType? HeightType { get { return heightType; } }
		public TableCellVerticalAlignment? VerticalAlignment { get { return verticalAlignment; } }
		public float? LeftPadding { get { return leftPadding; } }
		public float? TopPadding { get { return topPadding; } }
		public float? RightPadding { get { return rightPadding; } }
		public float? BottomPadding { get { return bottomPadding; } }
		public int? ColumnSpan { get { return columnSpan; } }
		public bool IsHidden { get { return isHidden; } }
		public TextDirection? TextDirection { get { return textDirection; } }
		public int Position { get { return position; } }
		public int Length { get { return length; } }
		/// <summary>
		/// Model units are converted; any other width type is returned unchanged.
		/// </summary>
		float GetWidthValue(PreferredWidth unitValue) {
			if (unitValue.Type == WidthUnitType.ModelUnits)
				return ModelUnitsToUnits(unitValue.Value);
			return unitValue.Value;
		}
		float GetWidthUnitFixedValue(WidthUnit unitValue) {
			if (unitValue.Type == WidthUnitType.ModelUnits)
				return ModelUnitsToUnits(unitValue.Value);
			return 0;
		}
		/// <summary>
		/// Reached only from the cell constructor, where unitConverter has been set.
		/// </summary>
		float ModelUnitsToUnits(int value) {
			return unitConverter.FromUnits(value);
		}
	}
	#endregion
	#region MergeFieldName
	[ComVisible(true)]
	public class MergeFieldName : IComparable<MergeFieldName> {
		#region Fields
		string name;
		string displayName;
		#endregion
		public MergeFieldName() {
			this.name = string.Empty;
			this.displayName = string.Empty;
		}
		/// <summary>
		/// The name also serves as the display name.
		/// </summary>
		public MergeFieldName(string name) {
			this.name = name;
			this.displayName = name;
		}
		public MergeFieldName(string name, string displayName) {
			this.name = name;
			this.displayName = displayName;
		}
		#region Properties
		[Description("Gets the name of the field for which display name mapping is established.")]
		public string Name { get { return name; } set { name = value; } }
		[Description("Gets or sets the name of the field for display in a drop-down list of merged fields available in a Rich Editor’s bar or Ribbon UI.")]
		public string DisplayName { get { return displayName; } set { displayName = value; } }
		#endregion
		public override string ToString() {
			return DisplayName;
		}
		#region IComparable<MergeFieldName> Members
		/// <summary>
		/// Orders by DisplayName using culture-sensitive string.Compare, where a null name sorts
		/// first; a null other throws NullReferenceException.
		/// </summary>
		public int CompareTo(MergeFieldName other) {
			return string.Compare(DisplayName, other.DisplayName);
		}
		#endregion
	}
	#endregion
}
