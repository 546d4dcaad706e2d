/*
 * Turns the operands of binary property modifiers for pictures, paragraphs and tables into command
 * objects, and writes those commands back out as bytes. Each command follows the same path: Read
 * parses the operand bytes into fields, Execute copies those fields into the matching part of a
 * DocPropertyContainer, and Write encodes opcode and operand again. Table-level and
 * paragraph-level commands overwrite one property on the container. Most row-level commands append
 * their operand to a list on TableRowInfo, so the order of Execute calls decides the order of
 * those lists. Lengths in twips become model units through the container's UnitConverter.
 */
using System;
using System.Text;
using System.IO;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Drawing;
using CYMENEX.Office.Import.Formats.Doc.BinaryReaders;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Commands.Internal;
namespace CYMENEX.IxriVik.Import.Doc
{
	#region DocCommandPictureBulletProperties
	/// <summary>
	/// Stores three picture-bullet flags that are packed into one 16-bit operand.
	/// </summary>
	public class DocCommandPictureBulletProperties : IDocCommand {
		const short opcode = 0x4888;
		/// <summary>
		/// Keeps the raw bit field between Read and Write. Write only ORs bits into it and never
		/// clears it, so bits already set by Read stay set.
		/// </summary>
		short pictureBulletInformationBitField;
		#region Properties
		public bool DefaultPicture { get; set; }
		public bool PictureBullet { get; set; }
		public bool SuppressBulletResize { get; set; }
		#endregion
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public void Read(byte[] sprm) {
			// BitConverter needs at least two bytes at offset 0, or it throws.
			pictureBulletInformationBitField = BitConverter.ToInt16(sprm, 0);
			// Each flag is one bit. For example, 0x05 gives PictureBullet true,
			// SuppressBulletResize false and DefaultPicture true.
			this.PictureBullet = (pictureBulletInformationBitField & 0x01) != 0;
			this.SuppressBulletResize = (pictureBulletInformationBitField & 0x02) != 0;
			this.DefaultPicture = (pictureBulletInformationBitField & 0x04) != 0;
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Only the three flags are copied. The rest of the character's picture bullet
			// information is left as it is.
			DocPictureBulletInformation info = propertyContainer.CharacterInfo.PictureBulletInformation;
			info.DefaultPicture = this.DefaultPicture;
			info.PictureBullet = this.PictureBullet;
			info.SuppressBulletResize = this.SuppressBulletResize;
		}
		/// <summary>
		/// Builds the operand from whichever flags are true. For example, on a fresh command with
		/// PictureBullet and DefaultPicture set, the field becomes 0x05 before it is written.
		/// </summary>
		public void Write(BinaryWriter writer) {
			if (PictureBullet)
				pictureBulletInformationBitField |= 0x01;
			if (SuppressBulletResize)
				pictureBulletInformationBitField |= 0x02;
			if (DefaultPicture)
				pictureBulletInformationBitField |= 0x04;
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, BitConverter.GetBytes(pictureBulletInformationBitField)));
		}
		#endregion
	}
	#endregion
	#region DocCommandTableDefinition
	/// <summary>
	/// Holds a whole table definition that TableDefinitionOperand parses. The field stays null
	/// until Read runs, so Execute must follow Read or it stores null.
	/// </summary>
	public class DocCommandTableDefinition : IDocCommand {
		const short opcode = -0x29F8;
		TableDefinitionOperand tableDefinition;
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public void Read(byte[] sprm) {
			tableDefinition = TableDefinitionOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Replaces the container's table definition as a whole rather than merging into it.
			propertyContainer.TableInfo.TableDefinition = tableDefinition;
		}
		public void Write(BinaryWriter writer) { }
		#endregion
	}
	#endregion
	#region DocCommandInTable
	/// <summary>
	/// The Boolean paragraph and table commands that follow take Value from their base class and
	/// differ only in the property they set.
	/// </summary>
	public class DocCommandInTable : DocCommandBoolPropertyValueBase {
		const short opcode = 0x2416;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.ParagraphInfo.InTable = Value;
		}
		#endregion
	}
	#endregion
	#region DocCommandTableTrailer
	public class DocCommandTableTrailer : DocCommandBoolPropertyValueBase {
		const short opcode = 0x2417;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.ParagraphInfo.TableTrailer = Value;
		}
		#endregion
	}
	#endregion
	#region DocCommandTableDepth
	/// <summary>
	/// Copies the integer Value into the paragraph's TableDepth unchanged, with no unit conversion.
	/// </summary>
	public class DocCommandTableDepth : DocCommandIntPropertyValueBase {
		const short opcode = 0x6649;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.ParagraphInfo.TableDepth = Value;
		}
		#endregion
	}
	#endregion
	#region DocCommandPreferredTableCellWidth
	/// <summary>
	/// The constructor supplies an empty operand, so Write and Execute work even when Read has not
	/// run. Read then replaces that operand with the parsed one.
	/// </summary>
	public class DocCommandPreferredTableCellWidth : IDocCommand {
		const short opcode = -0x29CB;
		TableCellWidthOperand tableCellWidth;
		public DocCommandPreferredTableCellWidth() {
			tableCellWidth = new TableCellWidthOperand();
		}
		public TableCellWidthOperand TableCellWidth { get { return tableCellWidth; } }
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public void Read(byte[] sprm) {
			tableCellWidth = TableCellWidthOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Appends the operand instead of replacing anything. Executing the command twice adds
			// two entries, and the list order follows command order.
			propertyContainer.TableRowInfo.PreferredCellWidths.Add(TableCellWidth);
		}
		public void Write(BinaryWriter writer) {
			byte[] widthBytes = DocCommandHelper.CreateSinglePropertyModifier(Opcode, TableCellWidth.GetBytes());
			writer.Write(widthBytes);
		}
		#endregion
	}
	#endregion
	#region DocCommandInnerTableCell
	public class DocCommandInnerTableCell : DocCommandBoolPropertyValueBase {
		const short opcode = 0x244B;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.ParagraphInfo.InnerTableCell = Value;
		}
		#endregion
	}
	#endregion
	#region DocCommandInnerTableTrailer
	public class DocCommandInnerTableTrailer : DocCommandBoolPropertyValueBase {
		const short opcode = 0x244C;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.ParagraphInfo.NestedTableTrailer = Value;
		}
		#endregion
	}
	#endregion
	#region DocCommandInsertTableCell
	/// <summary>
	/// Queues an insert operand on the row in the same way the preferred-width command queues its
	/// width.
	/// </summary>
	public class DocCommandInsertTableCell : IDocCommand {
		const short opcode = 0x7621;
		#region Properties
		public InsertOperand Insert { get; protected internal set; }
		#endregion
		public DocCommandInsertTableCell() {
			this.Insert = new InsertOperand();
		}
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public void Read(byte[] sprm) {
			this.Insert = InsertOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Each Execute adds one entry to InsertActions, so repeated commands accumulate.
			propertyContainer.TableRowInfo.InsertActions.Add(Insert);
		}
		public void Write(BinaryWriter writer) {
			byte[] insert = DocCommandHelper.CreateSinglePropertyModifier(Opcode, Insert.GetBytes());
			writer.Write(insert);
		}
		#endregion
	}
	#endregion
	#region DocCommandTableRowHeight
	/// <summary>
	/// The sign of Value encodes the height kind and its magnitude is the height in twips. Type is
	/// used only when writing.
	/// </summary>
	public class DocCommandTableRowHeight : DocCommandShortPropertyValueBase {
		const short opcode = -0x6BF9;
		#region Properties
		public HeightUnitType Type { get; set; }
		#endregion
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Execute takes the kind from the sign of Value, not from the Type property.
			propertyContainer.TableRowInfo.TableRowProperties.Height.Type = CalcHeightUnitType();
			// Math.Abs removes the sign that stood for the kind. For example, -360 becomes an
			// Exact height of TwipsToModelUnits(360).
			propertyContainer.TableRowInfo.TableRowProperties.Height.Value = propertyContainer.UnitConverter.TwipsToModelUnits(Math.Abs(Value));
		}
		/// <summary>
		/// Write negates Value when Type is Exact, so a height of 360 with Type Exact is written as
		/// -360. Reading that back gives Exact through CalcHeightUnitType. Value is narrowed to
		/// short before it is encoded.
		/// </summary>
		public override void Write(BinaryWriter writer) {
			if (Type == HeightUnitType.Exact)
				Value *= -1;
			byte[] tblHeader = DocCommandHelper.CreateSinglePropertyModifier(Opcode, BitConverter.GetBytes((short)Value));
			writer.Write(tblHeader);
		}
		/// <summary>
		/// A positive value means Minimum, a negative value means Exact and zero means Auto.
		/// </summary>
		HeightUnitType CalcHeightUnitType() {
			if (Value > 0)
				return HeightUnitType.Minimum;
			else if (Value < 0)
				return HeightUnitType.Exact;
			else
				return HeightUnitType.Auto;
		}
		#endregion
	}
	#endregion
	#region DocCommandTableCellWidth
	/// <summary>
	/// ColumnWidth is null until Read runs, because no constructor creates it. Write before Read
	/// would throw.
	/// </summary>
	public class DocCommandTableCellWidth : IDocCommand {
		const short opcode = 0x7623;
		#region TableCellWidth
		public ColumnWidthOperand ColumnWidth { get; protected internal set; }
		#endregion
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public void Read(byte[] sprm) {
			ColumnWidth = ColumnWidthOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Queues the width operand on the row. Repeated commands accumulate in
			// ColumnWidthActions.
			propertyContainer.TableRowInfo.ColumnWidthActions.Add(ColumnWidth);
		}
		public void Write(BinaryWriter writer) {
			byte[] width = DocCommandHelper.CreateSinglePropertyModifier(Opcode, ColumnWidth.GetBytes());
			writer.Write(width);
		}
		#endregion
	}
	#endregion
	#region DocCommandMergeTableCells
	/// <summary>
	/// Merge and split share the index range parsed by the base class. They differ only in the
	/// third HorizontalMergeInfo argument, which is false here.
	/// </summary>
	public class DocCommandMergeTableCells : DocCommandMergeTableCellsBase {
		const short opcode = 0x5624;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.TableRowInfo.HorizontalMerging.Add(new HorizontalMergeInfo(FirstMergedIndex, LastMergedIndex, false));
		}
		#endregion
	}
	#endregion
	#region DocCommandSplitTableCells
	/// <summary>
	/// Same as the merge command, except that HorizontalMergeInfo receives true.
	/// </summary>
	public class DocCommandSplitTableCells : DocCommandMergeTableCellsBase {
		const short opcode = 0x5625;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.TableRowInfo.HorizontalMerging.Add(new HorizontalMergeInfo(FirstMergedIndex, LastMergedIndex, true));
		}
		#endregion
	}
	#endregion
	#region DocCommandVerticalMergeTableCells
	/// <summary>
	/// The operand is two bytes: the first holds the cell index and the second a merging code that
	/// MergingStateCalculator converts.
	/// </summary>
	public class DocCommandVerticalMergeTableCells : IDocCommand {
		const short opcode = -0x29D5;
		public byte CellIndex { get; set; }
		public MergingState VerticalMerging { get; set; }
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public void Read(byte[] sprm) {
			// Needs at least two bytes in sprm, or indexing throws IndexOutOfRangeException.
			CellIndex = sprm[0];
			VerticalMerging = MergingStateCalculator.CalcVerticalMergingState(sprm[1]);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.TableRowInfo.VerticalMerging.Add(new VerticalMergeInfo(CellIndex, VerticalMerging));
		}
		public void Write(BinaryWriter writer) {
			// Reverses Read by writing the cell index and then the code computed back from
			// VerticalMerging.
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, new byte[] { CellIndex, MergingStateCalculator.CalcVerticalMergingTypeCode(VerticalMerging) }));
		}
		#endregion
	}
	#endregion
	#region DocCommandTableAutoFit
	public class DocCommandTableAutoFit : DocCommandBoolPropertyValueBase {
		const short opcode = 0x3615;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// True selects Autofit and false selects Fixed, so every Value sets a layout.
			if (Value)
				propertyContainer.TableInfo.TableProperties.TableLayout = TableLayoutType.Autofit;
			else
				propertyContainer.TableInfo.TableProperties.TableLayout = TableLayoutType.Fixed;
		}
		#endregion
	}
	#endregion
	#region DocCommandTableDxaLeft
	/// <summary>
	/// ChangeAction is None, yet Execute writes row data. It first creates a default TableRowInfo
	/// if none exists yet.
	/// </summary>
	public class DocCommandTableDxaLeft : DocCommandXASPropertyValueBase {
		const short opcode = -0x69FF;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.None; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (propertyContainer.TableRowInfo == null)
				propertyContainer.TableRowInfo = TableRowInfo.CreateDefault(propertyContainer.DocumentModel);
			// Converts the left position from twips. The flag on the next line lets later code
			// tell an explicit value from the default.
			propertyContainer.TableRowInfo.RowLeft = propertyContainer.UnitConverter.TwipsToModelUnits(Value);
			propertyContainer.TableRowInfo.RowLeftSetted = true;
		}
		#endregion
	}
	#endregion
	#region DocCommandTableDxaGapHalf
	/// <summary>
	/// Works like the left-position command but sets the row's left offset.
	/// </summary>
	public class DocCommandTableDxaGapHalf : DocCommandXASPropertyValueBase {
		const short opcode = -0x69FE;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.None; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// A negative value is ignored completely: no row info is created and the flag stays
			// unset. For example, -10 returns here.
			if (Value < 0)
				return;
			if (propertyContainer.TableRowInfo == null)
				propertyContainer.TableRowInfo = TableRowInfo.CreateDefault(propertyContainer.DocumentModel);
			propertyContainer.TableRowInfo.RowLeftOffset = propertyContainer.UnitConverter.TwipsToModelUnits(Value);
			propertyContainer.TableRowInfo.RowLeftOffsetSetted = true;
		}
		#endregion
	}
	#endregion
	#region DocCommandTableBorders80
	/// <summary>
	/// Parses borders with TableBordersOperand80 and applies them straight into the table's border
	/// properties, using the container's color provider and unit converter.
	/// </summary>
	public class DocCommandTableBorders80 : IDocCommand {
		const short opcode = -0x29FB;
		TableBordersOperand80 tableBorders;
		public DocCommandTableBorders80() {
			tableBorders = new TableBordersOperand80();
		}
		public TableBordersOperand80 TableBorders { get { return tableBorders; } }
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public void Read(byte[] sprm) {
			tableBorders = TableBordersOperand80.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// ApplyProperties writes into the Borders object that the container's table properties
			// already hold.
			TableBorders.ApplyProperties(propertyContainer.ColorProvider, propertyContainer.TableInfo.TableProperties.Borders, propertyContainer.UnitConverter);
		}
		public void Write(BinaryWriter writer) { }
		#endregion
	}
	#endregion
	#region DocCommandTableBorders
	public class DocCommandTableBorders : IDocCommand {
		const short opcode = -0x29ED;
		/// <summary>
		/// Written as the single byte that follows the opcode.
		/// </summary>
		const byte tableBordersOperandSize = 48;
		TableBordersOperand tableBorders;
		public DocCommandTableBorders() {
			tableBorders = new TableBordersOperand();
		}
		public TableBordersOperand TableBorders { get { return tableBorders; } }
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public void Read(byte[] sprm) {
			tableBorders = TableBordersOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			TableBorders.ApplyProperties(propertyContainer.ColorProvider, propertyContainer.TableInfo.TableProperties.Borders, propertyContainer.UnitConverter);
		}
		/// <summary>
		/// Writes the bytes by hand instead of through DocCommandHelper: a two-byte opcode, the
		/// size byte, then the operand's own bytes. Nothing is written when the operand is null.
		/// </summary>
		public void Write(BinaryWriter writer) {
			if (tableBorders != null) {
				writer.Write(Opcode);
				writer.Write(tableBordersOperandSize);
				tableBorders.Write(writer);
			}
		}
		#endregion
	}
	#endregion
	#region DocCommandSetCellRangeBorders
	/// <summary>
	/// Queues a cell-range border operand on the row. The Operand property is private, so only this
	/// class reads it.
	/// </summary>
	public class DocCommandSetCellRangeBorders : IDocCommand {
		const short opcode = -0x29E0;
		CellRangeBordersOperand operand;
		public DocCommandSetCellRangeBorders() {
			operand = new CellRangeBordersOperand();
		}
		#region Properties
		CellRangeBordersOperand Operand { get { return operand; } }
		#endregion
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public void Read(byte[] sprm) {
			operand = CellRangeBordersOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Each Execute adds one entry to CellRangeBordersActions.
			propertyContainer.TableRowInfo.CellRangeBordersActions.Add(Operand);
		}
		/// <summary>
		/// Writes the opcode, then a fixed byte, then the operand's own encoding, in the same
		/// layout as the table borders command.
		/// </summary>
		public void Write(BinaryWriter writer) {
			writer.Write(Opcode);
			writer.Write((byte)7);
			Operand.Write(writer);
		}
		#endregion
	}
	#endregion
	#region DocCommandOverrideCellBorders
	/// <summary>
	/// Queues overridden cell borders on the row. The constructor gives Write an empty operand to
	/// work with when Read has not run.
	/// </summary>
	public class DocCommandOverrideCellBorders : IDocCommand {
		const short opcode = -0x29D1;
		TableBordersOverrideOperand bordersOverrideOperand;
		public DocCommandOverrideCellBorders() {
			bordersOverrideOperand = new TableBordersOverrideOperand();
		}
		public TableBordersOverrideOperand OverriddenBorders { get { return bordersOverrideOperand; } }
		#region IDocCommand Members
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		public void Read(byte[] sprm) {
			bordersOverrideOperand = TableBordersOverrideOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.TableRowInfo.OverrideCellBordersActions.Add(OverriddenBorders);
		}
		/// <summary>
		/// Same layout as the cell-range command, with a different fixed byte between the opcode
		/// and the operand.
		/// </summary>
		public void Write(BinaryWriter writer) {
			writer.Write(Opcode);
			writer.Write((byte)11);
			OverriddenBorders.Write(writer);
		}
		#endregion
	}
	#endregion
	#region DocCommandTableBackgroundColor
	public class DocCommandTableBackgroundColor : DocCommandShadingPropertyValueBase {
		const short opcode = -0x29A0;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Stores an index computed from the shading descriptor and the color provider, not the
			// color itself.
			propertyContainer.TableInfo.TableProperties.ShadingInfoIndex = DocShadingInfoHelper.GetShadingInfoIndex(propertyContainer.ColorProvider, ShadingDescriptor);
		}
		#endregion
	}
	#endregion
	#region DocCommandDefineTableShadings
	/// <summary>
	/// The three table-shading commands differ only in opcode and in the StartIndex they give their
	/// shared base: 0, 22 and 44, each 22 apart.
	/// </summary>
	public class DocCommandDefineTableShadings : DocCommandDefineTableShadingsBase {
		const short opcode = -0x2990;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override int StartIndex { get { return 0; } }
	}
	#endregion
	#region DocCommandDefineTableShadings2nd
	public class DocCommandDefineTableShadings2nd : DocCommandDefineTableShadingsBase {
		const short opcode = -0x298F;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override int StartIndex { get { return 22; } }
	}
	#endregion
	#region DocCommandDefineTableShadings3rd
	public class DocCommandDefineTableShadings3rd : DocCommandDefineTableShadingsBase {
		const short opcode = -0x298E;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		#endregion
		protected override int StartIndex { get { return 44; } }
	}
	#endregion
	#region DocCommandTableAlignment
	public class DocCommandTableAlignment : DocCommandShortPropertyValueBase {
		const short opcode = 0x548A;
		/// <summary>
		/// Maps between the raw Value and the alignment enum in both directions. Setting Center
		/// stores 1 in Value.
		/// </summary>
		public TableRowAlignment TableAlignment {
			get { return CalcAlignmentType(); }
			set { Value = CalcAlignmentTypeCode(value); }
		}
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			CalcAlignmentType();
			// Reading TableAlignment recomputes the alignment from the current Value.
			propertyContainer.TableInfo.TableProperties.TableAlignment = this.TableAlignment;
		}
		#endregion
		/// <summary>
		/// Codes 0, 1 and 2 map to Left, Center and Right. Any other code also reads as Left, so a
		/// Value of 5 becomes Left.
		/// </summary>
		TableRowAlignment CalcAlignmentType() {
			switch (Value) {
				case 0x0000:
					return TableRowAlignment.Left;
				case 0x0001:
					return TableRowAlignment.Center;
				case 0x0002:
					return TableRowAlignment.Right;
				default:
					return TableRowAlignment.Left;
			}
		}
		/// <summary>
		/// Enum values outside the three handled ones are encoded as 0, the code for Left.
		/// </summary>
		int CalcAlignmentTypeCode(TableRowAlignment alignment) {
			switch (alignment) {
				case TableRowAlignment.Left:
					return 0x0000;
				case TableRowAlignment.Center:
					return 0x0001;
				case TableRowAlignment.Right:
					return 0x0002;
				default:
					return 0x0000;
			}
		}
	}
	#endregion
	#region DocCommandTableOverlap
	public class DocCommandTableOverlap : DocCommandBoolPropertyValueBase {
		const short opcode = 0x3465;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// The flag is stored inverted: a Value of true sets IsTableOverlap to false, and false
			// sets it to true.
			propertyContainer.TableInfo.TableProperties.IsTableOverlap = !Value;
		}
		#endregion
	}
	#endregion
	#region DocCommandTableHorizontalPosition
	public class DocCommandTableHorizontalPosition : DocCommandShortPropertyValueBase {
		const short opcode = -0x6BF2;
		/// <summary>
		/// Reserved codes for keyword alignments. Any other Value is treated as an offset in twips.
		/// </summary>
		public const int LeftAligned = 0x0000;
		public const int Centered = -4;
		public const int RightAligned = -8;
		public const int Inside = -12;
		public const int Outside = -16;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			TableFloatingPosition position = propertyContainer.TableInfo.TableProperties.FloatingPosition;
			// Any horizontal position marks the table as floating with text wrapped around it,
			// whatever the Value.
			position.TextWrapping = TextWrapping.Around;
			// A reserved code sets only HorizontalAlign, while any other value sets only
			// TableHorizontalPosition. For example, -4 selects Center, and 1440 becomes
			// TwipsToModelUnits(1440).
			switch (Value) {
				case Outside:
					position.HorizontalAlign = HorizontalAlignMode.Outside;
					break;
				case Inside:
					position.HorizontalAlign = HorizontalAlignMode.Inside;
					break;
				case RightAligned:
					position.HorizontalAlign = HorizontalAlignMode.Right;
					break;
				case Centered:
					position.HorizontalAlign = HorizontalAlignMode.Center;
					break;
				// Zero selects Left alignment, so an offset of exactly zero is never stored as a
				// position.
				case LeftAligned:
					position.HorizontalAlign = HorizontalAlignMode.Left;
					break;
				default:
					position.TableHorizontalPosition = propertyContainer.UnitConverter.TwipsToModelUnits(Value);
					break;
			}
		}
		#endregion
	}
	#endregion
	#region DocCommandTableVerticalPosition
	public class DocCommandTableVerticalPosition : DocCommandShortPropertyValueBase {
		const short opcode = -0x6BF1;
		/// <summary>
		/// Reserved codes for vertical keyword alignments. Zero means Inline and any other
		/// unreserved value is an offset in twips.
		/// </summary>
		public const int Inline = 0x0000;
		public const int Top = -4;
		public const int Center = -8;
		public const int Bottom = -12;
		public const int Inside = -16;
		public const int Outside = -20;
		#region IDocCommand Members
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			TableFloatingPosition position = propertyContainer.TableInfo.TableProperties.FloatingPosition;
			// As with the horizontal command, any vertical position also sets wrapping to Around.
			position.TextWrapping = TextWrapping.Around;
			// For example, -8 selects Center, and 720 sets TableVerticalPosition to
			// TwipsToModelUnits(720) while VerticalAlign is left unchanged.
			switch (Value) {
				case Outside:
					position.VerticalAlign = VerticalAlignMode.Outside;
					break;
				case Inside:
					position.VerticalAlign = VerticalAlignMode.Inside;
					break;
				case Bottom:
					position.VerticalAlign = VerticalAlignMode.Bottom;
					break;
				case Center:
					position.VerticalAlign = VerticalAlignMode.Center;
					break;
				case Top:
					position.VerticalAlign = VerticalAlignMode.Top;
					break;
				case Inline:
					position.VerticalAlign = VerticalAlignMode.Inline;
					break;
				default:
					position.TableVerticalPosition = propertyContainer.UnitConverter.TwipsToModelUnits(Value);
					break;
			}
		}
		#endregion
	}
	#endregion
}
