/*
 * Holds the parts of a structured table reference: the table name, first and last column names, a
 * row mask, an operand data type and a sheet definition index that starts at -1.
 * SetIncludedColumns stores unquoted column names. SetAllowedCol ORs further flags into the mask,
 * which starts as TableRowEnum.NotDefined and has no setter.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Core.Internal;

namespace CYMENEX.SyvoRia.Model {
	public class TableReference {
		string tableName;
		string firstColumnName;
		string lastColumnName;
		TableRowEnum includedRows = TableRowEnum.NotDefined;
		OperandDataType dataType;
		int sheetDefenitionIndex = -1;
		public string TableName {
			get { return tableName; }
			set { tableName = value; }
		}
		public string FirstColumnName {
			get { return firstColumnName; }
			set { firstColumnName = value; }
		}
		public string LastColumnName {
			get { return lastColumnName; }
			set { lastColumnName = value; }
		}
		public TableRowEnum IncludedRows { get { return includedRows; } }
		public OperandDataType DataType {
			get { return dataType; }
			set { dataType = value; }
		}
		/// <summary>
		/// Only the first column name decides this, so a null or empty first name means no columns
		/// even when a last name is set.
		/// </summary>
		public bool ColumnsDefined { get { return !String.IsNullOrEmpty(firstColumnName); } }
		public int SheetDefinitionIndex {
			get { return sheetDefenitionIndex; }
			set { sheetDefenitionIndex = value; }
		}
		public void SetIncludedColumns(string nameStart, string nameEnd) {
			this.firstColumnName = UnQuoteColumnName(nameStart);
			this.lastColumnName = UnQuoteColumnName(nameEnd);
		}
		public void SetAllowedCol(TableRowEnum mask) {
			this.includedRows |= mask;
		}
		string UnQuoteColumnName(string s) {
			int index = 0;
			string result = s;
			// A quote mark before a character listed in ParsedThingTableBase.QuotedColumnSymbols
			// is removed. The index still advances afterwards, so the escaped character is kept;
			// if '#' is in that list, a'#b becomes a#b. A null s throws on Length.
			while (index < result.Length - 1) {
				if (result[index] == '\'' && Array.IndexOf(ParsedThingTableBase.QuotedColumnSymbols, result[index + 1]) >= 0) 
					result = result.Remove(index, 1);
				index++;
			}
			return result;
		}
	}
}
