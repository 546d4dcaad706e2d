/*
 * Reads and writes one pivot hierarchy record and builds a PivotHierarchy from it. The record
 * holds two flag bytes, then a four-byte group containing the caption-present flag, then the
 * optional caption. Initialize adds the new hierarchy to the builder's current pivot table and
 * makes it the current hierarchy, which the nested member, item and member-property records add
 * to.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotHierarchyCommand
	public class XlsbBeginPivotHierarchyCommand : XlsbBeginCommand {
		XLWideString caption;
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtBeginPivotTableHierarchyItems, typeof(XlsbBeginPivotHierarchyMembersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtBeginPivotTableHierarchyMember, typeof(XlsbBeginPivotHierarchyItemsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.brtEndPivotTableHierarchy, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool Outline { get; set; }
		public bool MultipleItemSelectionAllowed { get; set; }
		public bool SubtotalTop { get; set; }
		public bool ShowInFieldList { get; set; }
		public bool DragToRow { get; set; }
		public bool DragToColumn { get; set; }
		public bool DragToPage { get; set; }
		public bool DragOff { get; set; }
		public bool DragToData { get; set; }
		public bool IncludeNewItemsInFilter { get; set; }
		/// <summary>
		/// A null or empty value is ignored, so once the caption is set it can be replaced but not
		/// removed until GetInstance clears it.
		/// </summary>
		public string? Caption { get { return caption?.Value; } set { if(string.IsNullOrEmpty(value)) return; if (caption == null) caption = new XLWideString(value); else caption.Value = value; } }
		public override IXlsbCommand GetInstance() {
			// Drops the previous record's caption, because ReadCore only assigns one when the flag
			// byte says a caption follows.
			caption = null;
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			byte mask = reader.ReadByte();
			Outline = (mask & 0x01) > 0;
			MultipleItemSelectionAllowed = (mask & 0x02) > 0;
			SubtotalTop = (mask & 0x04) > 0;
			// Two flags are stored inverted. Bit 0x08 set means the hierarchy is hidden from the
			// field list, and bit 0x02 of the second byte set means new items are not included in
			// filters. WriteCore applies the same inversion.
			ShowInFieldList = (mask & 0x08) == 0;
			DragToRow = (mask & 0x10) > 0;
			DragToColumn = (mask & 0x20) > 0;
			DragToPage = (mask & 0x40) > 0;
			DragOff = (mask & 0x80) > 0;
			mask = reader.ReadByte();
			DragToData = (mask & 0x01) > 0;
			IncludeNewItemsInFilter = (mask & 0x02) <= 0;
			// In the four-byte group, two bytes are skipped, the third holds the caption flag, and
			// the fourth is skipped before the caption string.
			reader.Seek(2, SeekOrigin.Current);
			bool captionIsExist = reader.ReadByte() > 0;
			reader.Seek(1, SeekOrigin.Current);
			if (captionIsExist)
				caption = XLWideString.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			byte mask = 0;
			if (Outline) mask |= 0x01;
			if (MultipleItemSelectionAllowed) mask |= 0x02;
			if (SubtotalTop) mask |= 0x04;
			if (!ShowInFieldList) mask |= 0x08;
			if (DragToRow) mask |= 0x10;
			if (DragToColumn) mask |= 0x20;
			if (DragToPage) mask |= 0x40;
			if (DragOff) mask |= 0x80;
			writer.Write(mask);
			mask = 0;
			if (DragToData) mask |= 0x01;
			if(!IncludeNewItemsInFilter) mask |= 0x02;
			writer.Write(mask);
			bool captionIsExist = !string.IsNullOrEmpty(Caption);
			writer.Write(new byte[] { 0, 0, (byte)(captionIsExist ? 1 : 0), 0});
			if(captionIsExist)
				caption.Write(writer);
		}
		/// <summary>
		/// The hierarchy is attached to the table first and then has its flags copied in. Finally
		/// it becomes the current hierarchy that the later records rely on.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotHierarchy hierarchy = new PivotHierarchy(contentBuilder.DocumentModel);
			contentBuilder.CurrentPivotTable.Hierarchies.AddCore(hierarchy);
			hierarchy.SetOutlineCore(Outline);
			hierarchy.SetMultipleItemSelectionAllowedCore(MultipleItemSelectionAllowed);
			hierarchy.SetSubtotalTopCore(SubtotalTop);
			hierarchy.SetShowInFieldListCore(ShowInFieldList);
			hierarchy.SetDragToRowCore(DragToRow);
			hierarchy.SetDragToColCore(DragToColumn);
			hierarchy.SetDragToPageCore(DragToPage);
			hierarchy.SetDragOffCore(DragOff);
			hierarchy.SetDragToDataCore(DragToData);
			hierarchy.SetIncludeNewItemsInFilterCore(IncludeNewItemsInFilter);
			if(!string.IsNullOrEmpty(Caption))
				hierarchy.SetCaptionCore(Caption);
			contentBuilder.CurrentPivotHierarchy = hierarchy;
		}
		protected override int GetSize() {
			// The header is six bytes: two flag bytes plus the four-byte group. A caption adds its
			// own Size; for example, a caption of Size 12 gives 18.
			int size = 6;
			if(!string.IsNullOrEmpty(Caption)) size += caption.Size;
			return size;
		}
	}
	#endregion
}
