/*
 * Writes the cell-level paragraph commands that mark a paragraph as table content into a
 * caller-supplied memory stream through one binary writer. CreateTableCellPropertyModifiers is the
 * entry point. It writes the in-table flag, then the nesting depth, then the inner-cell marker for
 * the final paragraph of a nested cell, and last a table position command when the table floats.
 * The merged table properties are fetched once, on first use, and reused after that. Disposing
 * closes the writer and, with it, the stream passed in.
 */
namespace CYMENEX.IxriVik.Export.Doc {
	using System;
	using System.IO;

	using CYMENEX.Utils;
	using CYMENEX.IxriVik.Import.Doc;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Tables.Native;

	#region DocTableCellActions
	public class DocTableCellActions : IDisposable {
		readonly BinaryWriter writer;
		readonly TableCell cell;
		MergedTableProperties tableProperties;
		/// <summary>
		/// The writer wraps output with the default BinaryWriter constructor, so disposing this
		/// object also closes output.
		/// </summary>
		public DocTableCellActions(MemoryStream output, TableCell cell) {
			Guard.ArgumentNotNull(cell, "cell");
			this.writer = new BinaryWriter(output);
			this.cell = cell;
		}
		protected TableCell Cell { get { return cell; } }
		/// <summary>
		/// Merged with the table style on first read and kept for the lifetime of this object.
		/// </summary>
		protected MergedTableProperties TableProperties {
			get {
				if(tableProperties == null)
					tableProperties = cell.Table.GetMergedWithStyleTableProperties();
				return tableProperties;
			}
		}
		#region CreateTableCellPropertyModifiers
		public void CreateTableCellPropertyModifiers(int tableDepth, bool finalParagraphInCell) {
			InTableAction();
			TableDepthAction(tableDepth, finalParagraphInCell);
			 TableAnchorsAction();
		}
		#endregion
		void InTableAction() {
			DocCommandInTable docCommandInTable = new DocCommandInTable();
			docCommandInTable.Value = true;
			docCommandInTable.Write(writer);
		}
		void TableDepthAction(int tableDepth, bool finalParagraphInCell) {
			DocCommandTableDepth docCommandTableDepth = new DocCommandTableDepth();
			docCommandTableDepth.Value = tableDepth;
			docCommandTableDepth.Write(writer);
			// The inner-cell marker is written only for a nested cell (depth 2 or more) and only
			// on its final paragraph; depth 1 never gets it.
			if(tableDepth > 1 & finalParagraphInCell)
				InnerTableCellAction();
		}
		void InnerTableCellAction() {
			DocCommandInnerTableCell docCommandInnerTableCell = new DocCommandInnerTableCell();
			docCommandInnerTableCell.Value = true;
			docCommandInnerTableCell.Write(writer);
		}
		void TableAnchorsAction() {
			// Non-floating tables write nothing here, and so does a floating table whose
			// horizontal and vertical absolute positions are both in use.
			if(!TableProperties.Options.UseFloatingPosition) return;
			TableFloatingPositionInfo floatingPosition = TableProperties.Info.FloatingPosition;
			if(floatingPosition.IsHorizontalAbsolutePositionUse && floatingPosition.IsVerticalAbsolutePositionUse) return;
			DocCommandTablePosition command = new DocCommandTablePosition(floatingPosition);
			command.Write(writer);
		}
		#region IDisposable Members
		protected virtual void Dispose(bool disposing) {
			if(disposing) {
				if(writer != null)
					writer.Dispose();
			}
		}
		public void Dispose() {
			Dispose(true);
		}
		#endregion
	}
	#endregion
}
