/*
 * Reads and writes a scenario record. The base class holds the fixed fields and the input-cell
 * list, and Read drives the byte order. That order is the cell count, the locked and hidden bytes,
 * then three string-length bytes. Next come the strings (subclass), cell references (SlcRead) and
 * cell values (subclass), followed by two skipped bytes per cell. The subclass stores name, user
 * and comment as XLUnicodeString values limited to 255 characters, and its Write emits the same
 * layout. Equality compares the counts, lengths, flags and the three strings, but not the input
 * cells.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CYMENEX.Office;
using CYMENEX.XtraExport;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Utils.Diagnostics;

namespace CYMENEX.SyvoRia.Import.Xls {
	public abstract class XlsScenarioReWriterBase : IEquatable<XlsScenarioReWriterBase> {
		int numberCells = 0;
		bool locked;
		bool hidden;

		/// <summary>
		/// SlcRead fills this in record order, and ValueRead indexes it by position, so SlcRead
		/// must run before ValueRead.
		/// </summary>
		List<InputCell> iCells = new List<InputCell>();

		DocumentModel documentModel;

		/// <summary>
		/// Length bytes from the record. A zero makes ReadStrings skip that string, leaving it
		/// empty.
		/// </summary>
		int cName;
		int cComment;
		int cUser;

		public abstract string Name { get; set; }
		public abstract string User { get; set; }
		public abstract string Comment { get; set; }

		protected abstract void ReadStrings(BinaryReader reader);
		protected abstract void ValueRead(BinaryReader reader);

		public int NumberCells { get { return numberCells; } set { numberCells = value; } }
		public bool IsLocked { get { return locked; } set { locked = value; } }
		public bool IsHidden { get { return hidden; } set { hidden = value; } }
		public List<InputCell> InputCells { get { return iCells; } set { iCells = value; } }

		protected DocumentModel DocumentModel { get { return documentModel; } set { documentModel = value; } }

		protected int CName { get { return cName; } }
		protected int CComment { get { return cComment; } }
		protected int CUser { get { return cUser; } }

		#region Read
		protected void Read(BinaryReader reader) {
			// The strings are reset first so that any string skipped for zero length reads and
			// compares as empty.
			Name = string.Empty;
			User = string.Empty;
			Comment = string.Empty;

			numberCells = reader.ReadUInt16();
			locked = reader.ReadByte() == 1;
			hidden = reader.ReadByte() == 1;
			cName = reader.ReadByte();
			cComment = reader.ReadByte();
			cUser = reader.ReadByte();
			ReadStrings(reader);
			SlcRead(reader);
			ValueRead(reader);
			// This skips two trailing bytes per cell. Write emits the same number of zero bytes
			// there.
			reader.ReadBytes(numberCells * 2);
		}
		void SlcRead(BinaryReader reader) {
			for (int i = 0; i < numberCells; i++) {
				ushort row = reader.ReadUInt16();
				ushort column = reader.ReadUInt16();
				// The low 14 bits of the column word are the column, and the top two bits are
				// flags. For example, 0x4005 gives column 5; shifted right by 14 it gives 1, so
				// Deleted is true and Undone is false.
				InputCell cell = new InputCell(DocumentModel, new CellPosition(column & 0x3FFF, row));

				column = (ushort)(column >> 14);
				cell.SetDeletedCore((column & 0x01) != 0);
				cell.SetUndoneCore((column & 0x02) != 0);
				iCells.Add(cell);
			}
		}
		#endregion

		public virtual void Write(BinaryWriter writer) { }

		public override bool Equals(Object other) {
			if (GetType() != other.GetType())
				return false;
			return Equals((XlsScenarioReWriterBase)other);
		}
		public bool Equals(XlsScenarioReWriterBase other) {
			// InputCells and their values are not part of this comparison.
			return numberCells == other.numberCells &&
					cName == other.cName &&
					cComment == other.cComment &&
					cUser == other.cUser &&
					locked == other.locked &&
					hidden == other.hidden &&
					Name.Equals(other.Name) &&
					Comment.Equals(other.Comment) &&
					User.Equals(other.User);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public class XlsScenarioReWriter : XlsScenarioReWriterBase {
		/// <summary>
		/// This name has no count prefix, so its length must come from CName when reading.
		/// </summary>
		XLUnicodeStringNoCch name = new XLUnicodeStringNoCch();
		XLUnicodeString comment = new XLUnicodeString();
		XLUnicodeString user = new XLUnicodeString();

		#region FromSteam
		public static XlsScenarioReWriter FromStream(BinaryReader reader, Worksheet sheet) {
			XlsScenarioReWriter result = new XlsScenarioReWriter();
			result.DocumentModel = sheet.Workbook;
			result.Read(reader);
			return result;
		}
		#endregion

		public override string Name {
			get { return name.Value; }
			set {
				ValueChecker.CheckLength(value, 255, "Scenario Name");
				name.Value = value;
			}
		}
		public override string User {
			get { return user.Value; }
			set {
				ValueChecker.CheckLength(value, 255, "Scenario User");
				user.Value = value;
			}
		}
		public override string Comment {
			get { return comment.Value; }
			set {
				ValueChecker.CheckLength(value, 255, "Scenario Comment");
				comment.Value = value;
			}
		}

		protected override void ReadStrings(BinaryReader reader) {
			// Strings are read as name, user, comment, although the length bytes come as name,
			// comment, user. Write keeps the same string order.
			if (CName != 0) name = XLUnicodeStringNoCch.FromStream(reader, CName);
			if (CUser != 0) user = XLUnicodeString.FromStream(reader);
			if (CComment != 0) comment = XLUnicodeString.FromStream(reader);
		}
		protected override void ValueRead(BinaryReader reader) {
			for (int i = 0; i < NumberCells; i++) {
				XLUnicodeString value = XLUnicodeString.FromStream(reader);
				InputCells[i].SetDefaultValueCore(value.Value);
			}
		}

		#region Write
		public override void Write(BinaryWriter writer) {
			// The count is refreshed from the list before writing, so the header matches the cells
			// written below.
			NumberCells = InputCells.Count;

			writer.Write((ushort)NumberCells);
			writer.Write((byte)(IsLocked ? 1 : 0));
			writer.Write((byte)(IsHidden ? 1 : 0));
			// Lengths are cast to byte; the 255-character limit in the setters keeps them within
			// range.
			writer.Write((byte)Name.Length);
			writer.Write((byte)Comment.Length);
			writer.Write((byte)User.Length);
			if (Name.Length > 0) name.Write(writer);
			if (User.Length > 0) user.Write(writer);
			if (Comment.Length > 0) comment.Write(writer);
			SlcWrite(writer);
			ValueWrite(writer);
			writer.Write(new byte[NumberCells * 2]);
		}
		void SlcWrite(BinaryWriter writer) {
			for (int i = 0; i < NumberCells; i++) {
				InputCell item = InputCells[i];
				CellPosition pos = item.Reference;
				writer.Write((ushort)pos.Row);

				int column = pos.Column;
				// This packs the flags into the top bits that SlcRead decodes. For example, column
				// 5, deleted and undone, gives 0xC005.
				if (item.Deleted) column |= 0x4000;
				if (item.Undone) column |= 0x8000;
				writer.Write((ushort)column);
			}
		}
		void ValueWrite(BinaryWriter writer) {
			for (int i = 0; i < NumberCells; i++) {
				// A new string object is created per cell, and each value is written in the same
				// order as the references written by SlcWrite.
				XLUnicodeString v = new XLUnicodeString();
				v.Value = InputCells[i].DefaultValue;
				v.Write(writer);
			}
		}
		#endregion
	}
}
