/*
 * Reads and writes the fixed-layout binary operands that carry table and cell-range formatting
 * during Doc import: whole-table border sets, border changes for a range of cells, cell spacing,
 * vertical alignment and text direction. Each type is created by a static FromByteArray that
 * builds a default instance and calls its protected Read, and each Write emits the fields in the
 * order Read consumed them. The cell-range operands begin with a start index byte and an end byte
 * stored one past the last index. The border and spacing operands copy their values onto model
 * borders or margins through ApplyProperties; the cell-range ones touch only the sides their flags
 * byte selects.
 */
using System;
using System.Text;
using System.IO;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.DocumentModel;
using CYMENEX.Office.Model.Internal;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.Utils;
using CYMENEX.Drawing;
namespace CYMENEX.IxriVik.Import.Doc {
	#region TableBordersOperand80
	/// <summary>
	/// Holds six BorderDescriptor97 values for a whole table, read back to back from offsets 0, 4,
	/// 8, 12, 16 and 20 of the operand.
	/// </summary>
	public class TableBordersOperand80 {
		#region Fields
		BorderDescriptor97 topBorder;
		BorderDescriptor97 leftBorder;
		BorderDescriptor97 bottomBorder;
		BorderDescriptor97 rightBorder;
		BorderDescriptor97 insideHorizontalBorder;
		BorderDescriptor97 insideVerticalBorder;
		#endregion
		public static TableBordersOperand80 FromByteArray(byte[] data) {
			TableBordersOperand80 result = new TableBordersOperand80();
			result.Read(data);
			return result;
		}
		/// <summary>
		/// Every side starts as a default descriptor, so Write and ApplyProperties also work on an
		/// instance that never went through Read; Read replaces each one with a newly parsed
		/// descriptor.
		/// </summary>
		public TableBordersOperand80() {
			this.bottomBorder = new BorderDescriptor97();
			this.insideHorizontalBorder = new BorderDescriptor97();
			this.insideVerticalBorder = new BorderDescriptor97();
			this.leftBorder = new BorderDescriptor97();
			this.rightBorder = new BorderDescriptor97();
			this.topBorder = new BorderDescriptor97();
		}
		#region Properties
		public BorderDescriptor97 TopBorder { get { return this.topBorder; } }
		public BorderDescriptor97 LeftBorder { get { return this.leftBorder; } }
		public BorderDescriptor97 BottomBorder { get { return this.bottomBorder; } }
		public BorderDescriptor97 RightBorder { get { return this.rightBorder; } }
		public BorderDescriptor97 InsideHorizontalBorder { get { return this.insideHorizontalBorder; } }
		public BorderDescriptor97 InsideVerticalBorder { get { return this.insideVerticalBorder; } }
		#endregion
		/// <summary>
		/// The read order of top, left, bottom, right, inside horizontal and inside vertical fixes
		/// the binary layout; Write uses the same order, so changing one without the other breaks
		/// the round trip.
		/// </summary>
		protected void Read(byte[] data) {
			Guard.ArgumentNotNull(data, "data");
			int startIndex = 0;
			topBorder = BorderDescriptor97.FromByteArray(data, startIndex);
			startIndex += 4;
			leftBorder = BorderDescriptor97.FromByteArray(data, startIndex);
			startIndex += 4;
			bottomBorder = BorderDescriptor97.FromByteArray(data, startIndex);
			startIndex += 4;
			rightBorder = BorderDescriptor97.FromByteArray(data, startIndex);
			startIndex += 4;
			insideHorizontalBorder = BorderDescriptor97.FromByteArray(data, startIndex);
			startIndex += 4;
			insideVerticalBorder = BorderDescriptor97.FromByteArray(data, startIndex);
		}
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			topBorder.Write(writer);
			leftBorder.Write(writer);
			bottomBorder.Write(writer);
			rightBorder.Write(writer);
			insideHorizontalBorder.Write(writer);
			insideVerticalBorder.Write(writer);
		}
		/// <summary>
		/// Copies each descriptor onto the same-named border of destination, passing the color
		/// provider and unit converter through unchanged; every call targets a different side, so
		/// the order of the six calls carries no dependency.
		/// </summary>
		public void ApplyProperties(IColorProvider colorProvider, TableBorders destination, DocumentModelUnitConverter unitConverter) {
			BottomBorder.ApplyProperties(colorProvider, destination.BottomBorder, unitConverter);
			InsideHorizontalBorder.ApplyProperties(colorProvider, destination.InsideHorizontalBorder, unitConverter);
			InsideVerticalBorder.ApplyProperties(colorProvider, destination.InsideVerticalBorder, unitConverter);
			LeftBorder.ApplyProperties(colorProvider, destination.LeftBorder, unitConverter);
			RightBorder.ApplyProperties(colorProvider, destination.RightBorder, unitConverter);
			TopBorder.ApplyProperties(colorProvider, destination.TopBorder, unitConverter);
		}
	}
	#endregion
	#region TableBordersOperand
	/// <summary>
	/// Same six-side table border set as TableBordersOperand80, but built from BorderDescriptor
	/// values spaced 8 bytes apart, at offsets 0 through 40.
	/// </summary>
	public class TableBordersOperand {
		#region Static Members
		public static TableBordersOperand FromByteArray(byte[] data) {
			TableBordersOperand result = new TableBordersOperand();
			result.Read(data);
			return result;
		}
		#endregion
		#region Fields
		BorderDescriptor topBorder;
		BorderDescriptor leftBorder;
		BorderDescriptor bottomBorder;
		BorderDescriptor rightBorder;
		BorderDescriptor insideHorizontalBorder;
		BorderDescriptor insideVerticalBorder;
		#endregion
		public TableBordersOperand() {
			this.bottomBorder = new BorderDescriptor();
			this.insideHorizontalBorder = new BorderDescriptor();
			this.insideVerticalBorder = new BorderDescriptor();
			this.leftBorder = new BorderDescriptor();
			this.rightBorder = new BorderDescriptor();
			this.topBorder = new BorderDescriptor();
		}
		#region Properties
		public BorderDescriptor TopBorder { get { return this.topBorder; } }
		public BorderDescriptor LeftBorder { get { return this.leftBorder; } }
		public BorderDescriptor BottomBorder { get { return this.bottomBorder; } }
		public BorderDescriptor RightBorder { get { return this.rightBorder; } }
		public BorderDescriptor InsideHorizontalBorder { get { return this.insideHorizontalBorder; } }
		public BorderDescriptor InsideVerticalBorder { get { return this.insideVerticalBorder; } }
		#endregion
		/// <summary>
		/// Same top, left, bottom, right, inside horizontal, inside vertical order as Write; only
		/// the step between descriptors differs from the 80 variant.
		/// </summary>
		protected void Read(byte[] data) {
			Guard.ArgumentNotNull(data, "data");
			int startIndex = 0;
			topBorder = BorderDescriptor.FromByteArray(data, startIndex);
			startIndex += 8;
			leftBorder = BorderDescriptor.FromByteArray(data, startIndex);
			startIndex += 8;
			bottomBorder = BorderDescriptor.FromByteArray(data, startIndex);
			startIndex += 8;
			rightBorder = BorderDescriptor.FromByteArray(data, startIndex);
			startIndex += 8;
			insideHorizontalBorder = BorderDescriptor.FromByteArray(data, startIndex);
			startIndex += 8;
			insideVerticalBorder = BorderDescriptor.FromByteArray(data, startIndex);
		}
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			topBorder.Write(writer);
			leftBorder.Write(writer);
			bottomBorder.Write(writer);
			rightBorder.Write(writer);
			insideHorizontalBorder.Write(writer);
			insideVerticalBorder.Write(writer);
		}
		public void ApplyProperties(IColorProvider colorProvider, TableBorders destination, DocumentModelUnitConverter unitConverter) {
			BottomBorder.ApplyProperties(colorProvider, destination.BottomBorder, unitConverter);
			InsideHorizontalBorder.ApplyProperties(colorProvider, destination.InsideHorizontalBorder, unitConverter);
			InsideVerticalBorder.ApplyProperties(colorProvider, destination.InsideVerticalBorder, unitConverter);
			LeftBorder.ApplyProperties(colorProvider, destination.LeftBorder, unitConverter);
			RightBorder.ApplyProperties(colorProvider, destination.RightBorder, unitConverter);
			TopBorder.ApplyProperties(colorProvider, destination.TopBorder, unitConverter);
		}
	}
	#endregion
	#region CellRangeBordersOperandBase
	/// <summary>
	/// Shared three-byte header for operands that change borders on a range of cells: byte 0 is the
	/// start index, byte 1 the end stored one past the last index, byte 2 the side flags; the
	/// subclass reads its descriptor from byte 3 on.
	/// </summary>
	public abstract class CellRangeBordersOperandBase : ICellRangeBordersOperand {
		private byte startIndex;
		private byte endIndex;
		protected CellRangeBordersOperandBase() {
		}
		#region Properties
		/// <summary>
		/// Both setters keep only the low byte of the int, so in an unchecked context 300 is stored
		/// as 44.
		/// </summary>
		public int StartIndex { get { return startIndex; } set { startIndex = (byte)value; } }
		public int EndIndex { get { return endIndex; } set { endIndex = (byte)value; } }
		public DocTableCellBorders BordersToApply { get; set; }
		#endregion
		protected void Read(byte[] data) {
			Guard.ArgumentNotNull(data, "data");
			startIndex = data[0];
			// The stored end is exclusive: a byte of 4 gives EndIndex 3. A stored 0 wraps to 255
			// here in an unchecked context, and the +1 in Write wraps it back to 0, so the byte
			// survives the round trip.
			endIndex = (byte)(data[1] - 1);
			BordersToApply = (DocTableCellBorders)data[2];
			// The subclass parses its descriptor last, starting after the three header bytes at
			// offset 3.
			ReadBorder(data);
		}
		protected abstract void ReadBorder(byte[] data);
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			writer.Write(startIndex);
			// Adds back the one that Read subtracted, restoring the exclusive end byte before the
			// subclass appends its descriptor.
			writer.Write((byte)(endIndex + 1));
			writer.Write((byte)BordersToApply);
			WriteBorder(writer);
		}
		protected abstract void WriteBorder(BinaryWriter writer);
		/// <summary>
		/// Each of the four side flags is tested on its own, so a flags byte can select any
		/// combination of sides; a byte with none of these bits set leaves destination unchanged,
		/// and inside borders are never touched by this method.
		/// </summary>
		public void ApplyProperties(TableCellBorders destination, DocumentModelUnitConverter unitConverter) {
			if ((BordersToApply & DocTableCellBorders.Bottom) == DocTableCellBorders.Bottom)
				ApplyPropertiesCore(destination.BottomBorder, unitConverter);
			if ((BordersToApply & DocTableCellBorders.Left) == DocTableCellBorders.Left)
				ApplyPropertiesCore(destination.LeftBorder, unitConverter);
			if ((BordersToApply & DocTableCellBorders.Right) == DocTableCellBorders.Right)
				ApplyPropertiesCore(destination.RightBorder, unitConverter);
			if ((BordersToApply & DocTableCellBorders.Top) == DocTableCellBorders.Top)
				ApplyPropertiesCore(destination.TopBorder, unitConverter);
		}
		protected abstract void ApplyPropertiesCore(BorderBase border, DocumentModelUnitConverter unitConverter);
	}
	#endregion
	#region CellRangeBordersOperand
	/// <summary>
	/// Cell-range border operand carrying a BorderDescriptor97; Size 7 is the three header bytes
	/// plus the four-byte descriptor that ReadBorder takes at offset 3.
	/// </summary>
	public class CellRangeBordersOperand : CellRangeBordersOperandBase {
		#region Static Members
		public const byte Size = 7;
		#endregion
		private BorderDescriptor97 borderType;
		public static CellRangeBordersOperand FromByteArray(byte[] data) {
			CellRangeBordersOperand result = new CellRangeBordersOperand();
			result.Read(data);
			return result;
		}
		public CellRangeBordersOperand() {
			this.borderType = new BorderDescriptor97();
		}
		#region Properties
		public BorderDescriptor97 BorderType { get { return borderType; } }
		#endregion
		protected override void ReadBorder(byte[] data) {
			borderType = BorderDescriptor97.FromByteArray(data, 3);
		}
		protected override void WriteBorder(BinaryWriter writer) {
			borderType.Write(writer);
		}
		/// <summary>
		/// EndUpdate sits in a finally block so the border's update bracket is closed even if
		/// applying the descriptor throws.
		/// </summary>
		protected override void ApplyPropertiesCore(BorderBase border, DocumentModelUnitConverter unitConverter) {
			border.BeginUpdate();
			try {
				// The border's own DocumentModel is passed in the color-provider position that
				// TableBordersOperand80.ApplyProperties fills from its caller.
				BorderType.ApplyProperties(border.DocumentModel, border, unitConverter);
			}
			finally {
				border.EndUpdate();
			}
		}
	}
	#endregion
	#region TableBordersOverrideOperand
	/// <summary>
	/// Cell-range border operand carrying an eight-byte BorderDescriptor; Size 11 is the three
	/// header bytes plus that descriptor.
	/// </summary>
	public class TableBordersOverrideOperand : CellRangeBordersOperandBase {
		#region Static Members
		public const byte Size = 11;
		#endregion
		private BorderDescriptor border;
		public static TableBordersOverrideOperand FromByteArray(byte[] data) {
			TableBordersOverrideOperand result = new TableBordersOverrideOperand();
			result.Read(data);
			return result;
		}
		public TableBordersOverrideOperand() {
			this.border = new BorderDescriptor();
		}
		#region Properties
		public BorderDescriptor Border { get { return border; } }
		#endregion
		protected override void ReadBorder(byte[] data) {
			border = BorderDescriptor.FromByteArray(data, 3);
		}
		protected override void WriteBorder(BinaryWriter writer) {
			border.Write(writer);
		}
		/// <summary>
		/// Inside this method the parameter border hides the field of the same name: Border, the
		/// property, is the parsed descriptor, and border is the destination being updated.
		/// </summary>
		protected override void ApplyPropertiesCore(BorderBase border, DocumentModelUnitConverter unitConverter) {
			border.BeginUpdate();
			try {
				Border.ApplyProperties(border.DocumentModel, border, unitConverter);
			}
			finally {
				border.EndUpdate();
			}
		}
	}
	#endregion
	#region CellSpacingOperand
	/// <summary>
	/// Cell-range margin operand with the same three header bytes as the border operands, followed
	/// by a WidthUnitOperand from offset 3; Size 6 leaves three bytes for that width.
	/// </summary>
	public class CellSpacingOperand {
		#region Static Members
		public const byte Size = 6;
		public static CellSpacingOperand FromByteArray(byte[] data) {
			CellSpacingOperand result = new CellSpacingOperand();
			result.Read(data);
			return result;
		}
		#endregion
		#region Fields
		byte startIndex;
		byte endIndex;
		DocTableCellBorders cellBorders;
		WidthUnitOperand widthUnit;
		#endregion
		public CellSpacingOperand() {
			this.widthUnit = new WidthUnitOperand();
		}
		#region Properties
		public int StartIndex { get { return startIndex; } set { startIndex = (byte)value; } }
		public int EndIndex { get { return endIndex; } set { endIndex = (byte)value; } }
		public DocTableCellBorders CellBorders { get { return cellBorders; } set { cellBorders = value; } }
		public WidthUnitOperand WidthUnit { get { return widthUnit; } }
		#endregion
		protected void Read(byte[] data) {
			Guard.ArgumentNotNull(data, "data");
			this.startIndex = data[0];
			this.endIndex = (byte)(data[1] - 1);
			this.cellBorders = (DocTableCellBorders)data[2];
			// Parsed with NonNegativeFromByteArray, the same call Clone uses, so both paths build
			// the width the same way.
			this.widthUnit = WidthUnitOperand.NonNegativeFromByteArray(data, 3);
		}
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			writer.Write(startIndex);
			writer.Write((byte)(endIndex + 1));
			writer.Write((byte)cellBorders);
			writer.Write(widthUnit.GetBytes());
		}
		public void ApplyProperties(CellMargins destination, DocumentModelUnitConverter unitConverter) {
			// The conversion runs once, before the sides, so every selected side gets the same
			// value. WidthUnit holds model units while the sides are set, and its twips value is
			// put back afterwards.
			var originalValue = WidthUnit.Value;
			// Only a ModelUnits width is converted; any other type is copied to the margins with
			// its stored value as is.
			if (WidthUnit.Type == WidthUnitType.ModelUnits)
				WidthUnit.Value = unitConverter.TwipsToModelUnits(WidthUnit.Value);
			if ((CellBorders & DocTableCellBorders.Bottom) == DocTableCellBorders.Bottom)
				ApplyPropertiesCore(destination.Bottom);
			if ((CellBorders & DocTableCellBorders.Left) == DocTableCellBorders.Left)
				ApplyPropertiesCore(destination.Left);
			if ((CellBorders & DocTableCellBorders.Right) == DocTableCellBorders.Right)
				ApplyPropertiesCore(destination.Right);
			if ((CellBorders & DocTableCellBorders.Top) == DocTableCellBorders.Top)
				ApplyPropertiesCore(destination.Top);
			WidthUnit.Value = originalValue;
		}
		/// <summary>
		/// Type and value are set inside one BeginUpdate/EndUpdate bracket, and the finally block
		/// closes it even if a setter throws.
		/// </summary>
		void ApplyPropertiesCore(MarginUnitBase margin) {
			margin.BeginUpdate();
			try {
				margin.Type = WidthUnit.Type;
				margin.Value = WidthUnit.Value;
			}
			finally {
				margin.EndUpdate();
			}
		}
		public CellSpacingOperand Clone() {
			CellSpacingOperand result = new CellSpacingOperand();
			result.cellBorders = this.cellBorders;
			result.endIndex = this.endIndex;
			result.startIndex = this.startIndex;
			// The width is rebuilt from its serialized bytes, so the clone gets its own
			// WidthUnitOperand and does not share the one whose Value ApplyProperties changes for
			// a while.
			result.widthUnit = WidthUnitOperand.NonNegativeFromByteArray(this.widthUnit.GetBytes(), 0);
			return result;
		}
	}
	#endregion
	#region CellRangeVerticalAlignmentOperand
	/// <summary>
	/// Cell-range vertical alignment: start byte, exclusive end byte and one alignment code byte,
	/// three bytes in all as Size states; the index properties take bytes directly, so nothing is
	/// truncated on set.
	/// </summary>
	public class CellRangeVerticalAlignmentOperand {
		#region Static Members
		public const byte Size = 3;
		public static CellRangeVerticalAlignmentOperand FromByteArray(byte[] data) {
			CellRangeVerticalAlignmentOperand result = new CellRangeVerticalAlignmentOperand();
			result.Read(data);
			return result;
		}
		#endregion
		#region Fields
		byte startIndex;
		byte endIndex;
		VerticalAlignment verticalAlignment;
		#endregion
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		#region Properties
		public byte StartIndex { get { return startIndex; } set { startIndex = value; } }
		public byte EndIndex { get { return endIndex; } set { endIndex = value; } }
		public VerticalAlignment VerticalAlignment { get { return verticalAlignment; } set { verticalAlignment = value; } }
		#endregion
		protected void Read(byte[] data) {
			this.startIndex = data[0];
			this.endIndex = (byte)(data[1] - 1);
			// The raw byte is mapped to a VerticalAlignment by AlignmentCalculator, and Write maps
			// it back with CalcVerticalAlignmentTypeCode.
			this.verticalAlignment = AlignmentCalculator.CalcVerticalAlignment(data[2]);
		}
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			writer.Write(startIndex);
			writer.Write((byte)(endIndex + 1));
			writer.Write(AlignmentCalculator.CalcVerticalAlignmentTypeCode(verticalAlignment));
		}
		public CellRangeVerticalAlignmentOperand Clone() {
			CellRangeVerticalAlignmentOperand result = new CellRangeVerticalAlignmentOperand();
			result.startIndex = this.startIndex;
			result.endIndex = this.endIndex;
			result.verticalAlignment = this.verticalAlignment;
			return result;
		}
	}
	#endregion
	#region CellRangeTextDirectionOperand
	/// <summary>
	/// Cell-range text direction: start byte, exclusive end byte, then a 16-bit direction code at
	/// offset 2, so data needs at least four bytes.
	/// </summary>
	public class CellRangeTextDirectionOperand {
		#region Static Members
		public static CellRangeTextDirectionOperand FromByteArray(byte[] data) {
			CellRangeTextDirectionOperand result = new CellRangeTextDirectionOperand();
			result.Read(data);
			return result;
		}
		#endregion
		#region Fields
		byte startIndex;
		byte endIndex;
		TextDirection textDirection;
		#endregion
		#region Properties
		public byte StartIndex { get { return startIndex; } set { startIndex = value; } }
		public byte EndIndex { get { return endIndex; } set { endIndex = value; } }
		public TextDirection TextDirection { get { return textDirection; } set { textDirection = value; } }
		#endregion
		protected void Read(byte[] data) {
			this.startIndex = data[0];
			this.endIndex = (byte)(data[1] - 1);
			// BitConverter reads the two bytes in the machine's byte order, and only the low byte
			// of the result reaches CalcTextDirection, so a value of 0x0105 is handled as 0x05.
			short verticalAlignment = BitConverter.ToInt16(data, 2);
			this.textDirection = TextDirectionCalculator.CalcTextDirection((byte)verticalAlignment);
		}
		public void Write(BinaryWriter writer) {
			Guard.ArgumentNotNull(writer, "writer");
			writer.Write(startIndex);
			writer.Write((byte)(endIndex + 1));
			writer.Write(TextDirectionCalculator.CalcTextDirectionCode(textDirection));
		}
		/// <summary>
		/// The clone copies the index bytes and the direction as they are, without re-encoding
		/// them.
		/// </summary>
		public CellRangeTextDirectionOperand Clone() {
			CellRangeTextDirectionOperand result = new CellRangeTextDirectionOperand();
			result.startIndex = this.startIndex;
			result.endIndex = this.endIndex;
			result.textDirection = this.textDirection;
			return result;
		}
	}
	#endregion
}
