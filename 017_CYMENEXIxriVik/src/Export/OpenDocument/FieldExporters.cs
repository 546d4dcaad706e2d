/*
 * Writes the OpenDocument markup for each supported field type during export, one subclass per
 * type. FieldsExporter keeps one instance of each and calls ExportCodeStartRun when a field's code
 * starts; the subclass then writes the field-specific opening element and its attributes. When the
 * field result ends, ExportFieldResultEndRunCore closes what was opened. In between, ExportRun
 * writes each buffered run of the field result by run type.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CYMENEX.Drawing;
using CYMENEX.Drawing.Text;
using CYMENEX.Data;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenDocument {
	#region OpenDocumentFieldExporterBase (abstract class)
	/// <summary>
	/// One instance serves every field of its type within a FieldsExporter, so any per-field state
	/// in a subclass has to be reset in ExportCodeStartRun.
	/// </summary>
	public abstract class OpenDocumentFieldExporterBase {
		readonly FieldsExporter exporter;
		public abstract void ExportCodeStartRun(FieldCodeStartRun run);
		protected OpenDocumentFieldExporterBase(FieldsExporter exporter) { this.exporter = exporter; }
		public PieceTable PieceTable {
			get { return this.WriteHelper.Exporter.PieceTable; }
		}
		public ExportHelper WriteHelper {
			get { return exporter.WriteHelper; }
		}
		public FieldsExporter FieldsExporter {
			get { return exporter; }
		}
		/// <summary>
		/// Does nothing by default. FieldsExporter clears the buffered code runs right after this
		/// hook, so the field code text is not written unless a subclass writes it here.
		/// </summary>
		public virtual void ExportFieldCodeEndRunCore() {
		}
		/// <summary>
		/// Closes two elements. The inner one is the field element a subclass opens in
		/// ExportCodeStartRun. The outer one is the text run element that
		/// FieldsExporter.ExportCodeStartRunCore opens before calling that method.
		/// </summary>
		public virtual void ExportFieldResultEndRunCore() {
			this.WriteHelper.WriteEndElement();
			this.WriteHelper.WriteEndElement();
		}
		/// <summary>
		/// Dispatches on the concrete run type: text is written by the helper, while pictures and
		/// drawing objects go back to the main exporter. A run of any other type is skipped without
		/// output.
		/// </summary>
		public void ExportRun(TextRunBase run) {
			TextRun textRun = run as TextRun;
			if (textRun != null)
				this.WriteHelper.WriteTextRunContent(textRun);
			else
			{
				InlinePictureRun inlinePictureRun = run as InlinePictureRun;
				if (inlinePictureRun != null)
					exporter.Exporter.ExportInlinePictureRunCore(inlinePictureRun);
				else
				{
					DrawingObjectRun drawingObjectRun = run as DrawingObjectRun;
					if (drawingObjectRun != null)
						exporter.Exporter.ExportDrawingObjectRunCore(drawingObjectRun);
				}
			}
		}
	}
	#endregion
	#region PageFieldExporter
	public class PageFieldExporter : OpenDocumentFieldExporterBase {
		public PageFieldExporter(FieldsExporter exporter) : base(exporter) {
		}
		public override void ExportCodeStartRun(FieldCodeStartRun run) {
			this.WriteHelper.WritePageFieldStart();
			try {
				this.WriteHelper.WritePageFieldAttributes();
			}
			finally {
			}
		}		
	}
	#endregion
	#region PageRefFieldExporter
	public class PageRefFieldExporter : OpenDocumentFieldExporterBase {
		public PageRefFieldExporter(FieldsExporter exporter) : base(exporter) {
		}
		public override void ExportCodeStartRun(FieldCodeStartRun run) {
			// The bookmark name is read from the field code before anything is written, so the
			// start element and its attributes are emitted together.
			RunIndex index = run.GetRunIndex();
			string targetBookmarkRef = GetTargetBookmarkRef(index);
			this.WriteHelper.WritePageRefFieldStart();
			this.WriteHelper.WritePageRefFieldAttributes(targetBookmarkRef);
		}
		/// <summary>
		/// Takes the third space-separated word of the field code. For code text " PAGEREF
		/// _Toc123 \h" the split gives an empty string at index 0 from the leading space, the field
		/// name at index 1, and the bookmark at index 2. Fewer than three parts gives an empty
		/// reference.
		/// </summary>
		string GetTargetBookmarkRef(RunIndex index) {
			Field pageRefField = this.PieceTable.FindFieldByRunIndex(index);
			StringBuilder bookmarkRefBuilder = new StringBuilder();
			// Concatenates the text of the code runs from Code.Start up to but not including
			// Code.End. Run text is read from the exporter's main piece table.
			for (RunIndex runIndex = pageRefField.Code.Start; runIndex < pageRefField.Code.End; runIndex++) {
				bookmarkRefBuilder.Append(this.WriteHelper.Exporter.PieceTable.GetRunText(runIndex));
			}
			String refText = bookmarkRefBuilder.ToString();
			// Splitting on single spaces keeps empty entries. With two spaces between the field
			// name and the bookmark, index 2 is an empty string and the reference comes out empty.
			String[] splittedRef = refText.Split(' ');
			string result = string.Empty;
			if (splittedRef.Length >= 3)
				result = splittedRef[2];
			return result;
		}
	}
	#endregion
	#region TOCFieldExporter
	public class TOCFieldExporter : OpenDocumentFieldExporterBase {
		public TOCFieldExporter(FieldsExporter exporter) : base(exporter) {
		}
		public override void ExportCodeStartRun(FieldCodeStartRun run) {
			this.WriteHelper.WriteTextStart();
		}
	}
	#endregion
	#region NumPagesFieldExporter
	public class NumPagesFieldExporter : OpenDocumentFieldExporterBase {
		public NumPagesFieldExporter(FieldsExporter exporter) : base(exporter) {
		}
		public override void ExportCodeStartRun(FieldCodeStartRun run) {
		   this.WriteHelper.WritePageCountFieldStart();
		   this.WriteHelper.WritePageCountFieldAttributes();
		}
	}
	#endregion
	#region HyperlinkFieldExporter
	public class HyperlinkFieldExporter : OpenDocumentFieldExporterBase {
		/// <summary>
		/// Keeps the link data of the last hyperlink field started. It starts as
		/// HyperlinkInfo.Empty and is replaced at each code start.
		/// </summary>
		HyperlinkInfo info;
		public HyperlinkFieldExporter(FieldsExporter exporter) : base(exporter) {
			info = HyperlinkInfo.Empty; 
		}
		/// <summary>
		/// If any exception is thrown while finding the field or reading its link data,
		/// HyperlinkInfo.Empty is returned, so export continues with empty link attributes.
		/// </summary>
		HyperlinkInfo GetHyperlinkInfo(FieldCodeStartRun run) {
			try {
				RunIndex index = run.GetRunIndex();
				Field hyperlinkField = this.WriteHelper.Exporter.PieceTable.FindFieldByRunIndex(index);
				return this.WriteHelper.Exporter.PieceTable.GetHyperlinkInfo(hyperlinkField);
			}
			catch {
				return HyperlinkInfo.Empty;
			}
		}
		public override void ExportCodeStartRun(FieldCodeStartRun run) {
			info = GetHyperlinkInfo(run);
			this.WriteHelper.WriteHyperlinkStart();
			try {
				this.WriteHelper.WriteHyperlinkAttributes(info);
			}
			finally {
			}
		}
	}
	#endregion
	#region OpenDocumentFieldExportersCollection
	/// <summary>
	/// Maps a field type string to its exporter. FieldsExporter fills it once in its constructor; a
	/// type without an entry falls back to the expression exporter there.
	/// </summary>
	public class OpenDocumentFieldExportersCollection : Dictionary<string, OpenDocumentFieldExporterBase> {
		public OpenDocumentFieldExportersCollection() {
		}
	}
	#endregion
}
