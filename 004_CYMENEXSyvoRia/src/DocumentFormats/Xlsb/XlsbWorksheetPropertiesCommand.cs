/*
 * Imports a worksheet's general properties: three flag bytes, a tab colour, two skipped 32-bit
 * values and a code name. Execute spreads these over the print setup, the group-and-outline
 * settings, the active view, the transition options, the tab colour and the code name, and batches
 * each group in BeginUpdate/EndUpdate. For dialog sheets, import leaves the outline sums, outline
 * symbols and code name untouched. On export for dialog sheets, the summary and outline-symbol
 * bits are forced on and a zero int replaces the code name.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	[SuppressMessage("Microsoft.Maintainability","CA1506:AvoidExcessiveClassCoupling")]
	public class XlsbWorksheetPropertiesCommand : XlsbCommandBase {
		#region Properties
		public bool ShowAutoBreaks { get; set; }
		public bool Dialog { get; set; }
		public bool ApplyStyles { get; set; }
		public bool RowSumsBelow { get; set; }
		public bool ColSumsBelow { get; set; }
		public bool FitToPage { get; set; }
		public bool ShowOutlineSymbols { get; set; }
		public bool SyncHoriz { get; set; }
		public bool SyncVert { get; set; }
		public bool AltExprEval { get; set; }
		public bool AltFormulaEntry { get; set; }
		public bool AutoFilter { get; set; }
		public ColorModelInfo TabColor { get; set; }
		public XLWideString CodeName { get; set; }
		#endregion
		public override IXlsbCommand GetInstance() {
			return this;
		}
		/// <summary>
		/// Bits 0x02 to 0x08 of the first byte, bits 0x02 and 0x08 of the second byte, and all but
		/// the lowest bit of the third byte are not read.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			byte flags = reader.ReadByte();
			ShowAutoBreaks = (flags & 0x01) > 0;
			Dialog = (flags & 0x10) > 0;
			ApplyStyles = (flags & 0x20) > 0;
			RowSumsBelow = (flags & 0x40) > 0;
			ColSumsBelow = (flags & 0x80) > 0;
			flags = reader.ReadByte();
			FitToPage = (flags & 0x01) > 0;
			ShowOutlineSymbols = (flags & 0x04) > 0;
			SyncHoriz = (flags & 0x10) > 0;
			SyncVert = (flags & 0x20) > 0;
			AltExprEval = (flags & 0x40) > 0;
			AltFormulaEntry = (flags & 0x80) > 0;
			flags = reader.ReadByte();
			AutoFilter = (flags & 0x01) > 0;
			TabColor = BrtColor.FromStream(reader);
			// Two 32-bit values are read and discarded so that the reader is positioned at the
			// code name.
			reader.ReadInt32();
			reader.ReadInt32();
			CodeName = XLWideString.FromStream(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			WorksheetProperties worksheetProperties = contentBuilder.CurrentWorksheet.Properties;
			worksheetProperties.PrintSetup.BeginUpdate();
			worksheetProperties.PrintSetup.AutoPageBreaks = ShowAutoBreaks;
			worksheetProperties.PrintSetup.FitToPage = FitToPage;
			worksheetProperties.PrintSetup.EndUpdate();
			worksheetProperties.IsDialog = Dialog;
			worksheetProperties.FilterMode = AutoFilter;
			worksheetProperties.GroupAndOutlineProperties.BeginUpdate();
			worksheetProperties.GroupAndOutlineProperties.ApplyStyles = ApplyStyles;
			if(!Dialog) {
				// ColSumsBelow feeds ShowColumnSumsRight.
				worksheetProperties.GroupAndOutlineProperties.ShowColumnSumsRight = ColSumsBelow;
				worksheetProperties.GroupAndOutlineProperties.ShowRowSumsBelow = RowSumsBelow;
			}
			worksheetProperties.GroupAndOutlineProperties.EndUpdate();
			ModelWorksheetView view = contentBuilder.CurrentWorksheet.ActiveView;
			view.BeginUpdate();
			if(!Dialog)
				view.ShowOutlineSymbols = ShowOutlineSymbols;
			view.SynchronizeVerticalScrolling = SyncVert;
			view.SynchronizeHorizontalScrolling = SyncHoriz;
			view.EndUpdate();
			worksheetProperties.TransitionOptions.TransitionFormulaEntry = AltFormulaEntry;
			worksheetProperties.TransitionOptions.TransitionFormulaEvaluation = AltExprEval;
			// An automatic tab colour leaves the worksheet's current tab colour as it is.
			if(!TabColor.Auto)
				worksheetProperties.SetTabColor(TabColor);
			if (!Dialog) {
				var newCodeName = CodeName.Value;
				// A code name that is not valid is cleaned up before it is stored; it is not
				// rejected.
				if(!CodeNameHelper.IsValidCodeName(newCodeName))
					newCodeName = CodeNameHelper.CleanUp(newCodeName);
				worksheetProperties.CodeName = newCodeName;
			}
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			byte flags = 0;
			if(ShowAutoBreaks)
				flags |= 0x01;
			// Bit 0x08 of the first byte is always set on export, although ReadCore does not read
			// it. The same holds for bit 0x02 of the third byte.
			flags |= 0x8;
			if(Dialog)
				flags |= 0x10;
			if(ApplyStyles)
				flags |= 0x20;
			if(RowSumsBelow || Dialog)
				flags |= 0x40;
			if(ColSumsBelow || Dialog)
				flags |= 0x80;
			writer.Write(flags);
			flags = 0;
			if(FitToPage)
				flags |= 0x01;
			if(ShowOutlineSymbols || Dialog)
				flags |= 0x04;
			if(SyncHoriz)
				flags |= 0x10;
			if(SyncVert)
				flags |= 0x20;
			if(AltExprEval)
				flags |= 0x40;
			if(AltFormulaEntry)
				flags |= 0x80;
			writer.Write(flags);
			flags = 0;
			if(AutoFilter)
				flags |= 1;
			flags |= 0x02;
			writer.Write(flags);
			BrtColor.WriteColor(writer, TabColor);
			// When either scroll-sync flag is set, the two skipped ints are written as zero;
			// otherwise both are written as 0xFFFFFFFF.
			if (SyncVert || SyncHoriz) {
				writer.Write(0);
				writer.Write(0);
			}
			else {
				writer.Write(uint.MaxValue);
				writer.Write(uint.MaxValue);
			}
			// Dialog sheets write a zero int in place of the code name.
			if(!Dialog)
				CodeName.Write(writer);
			else
				writer.Write(0);
		}
		protected override int GetSize() {
			// Three flag bytes, 8 bytes counted for the tab colour, 4 + 4 for the two ints, plus
			// the code name's size.
			return 1 + 1 + 1 + 8 + 4 + 4 + CodeName.Size;
		}
	}
}
