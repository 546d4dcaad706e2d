/*
 * Converts workbook window view records between the binary stream and the document model.
 * XlsbBeginBookViewsCommand opens the block: its factory maps id 158 to XlsbBookViewCommand and id
 * 136 to the end record, and Initialize empties the model's window properties list. Each
 * XlsbBookViewCommand decodes one 29-byte record into an XlsContentWorkbookWindow. Execute copies
 * that window into a new WorkbookWindowProperties and appends it to the same list. For export, the
 * command is built around an existing XlsContentWorkbookWindow, and WriteCore emits the fields in
 * the order ReadCore reads them.
 */
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Interfaces;
using CYMENEX.SyvoRia.Model;
using System;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBeginBookViewsCommand : XlsbBeginCommand {
        protected override XlsbCommandFactory CreateFactory()
        {
            var factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(158, typeof(XlsbBookViewCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(136, typeof(XlsbEndCommand)));

            return factory;
        }
        /// <summary>
        /// Clearing first drops any entries already in the list, so the list then holds the windows
        /// appended by the view records that follow.
        /// </summary>
        public override void Initialize(XlsbContentBuilder contentBuilder) {
            contentBuilder.DocumentModel.Properties.WorkbookWindowPropertiesList.Clear();
        }  
        public override IXlsbCommand GetInstance()
        {
            return this;
        }       
    }

    public class XlsbBookViewCommand : XlsbCommandBase {
        public XlsbBookViewCommand() {            
        }
        /// <summary>
        /// Used for export. ReadCore replaces this value with a freshly created window.
        /// </summary>
        public XlsbBookViewCommand(XlsContentWorkbookWindow content) {
            ContentWorkbookWindow = content;
        }
        public XlsContentWorkbookWindow ContentWorkbookWindow { get; set; }
        public override IXlsbCommand GetInstance()
        {
            return this;
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            ContentWorkbookWindow = new XlsContentWorkbookWindow();
            ContentWorkbookWindow.HorizontalPosition = reader.ReadInt32();
            ContentWorkbookWindow.VerticalPosition = reader.ReadInt32();
            // Width and height arrive as unsigned and are cast to int. A stored value above
            // int.MaxValue reaches ValueInRange as a negative int, and the range passed is
            // 0..int.MaxValue.
            ContentWorkbookWindow.WidthInTwips = ValueInRange((int)reader.ReadUInt32(), 0, int.MaxValue);
            ContentWorkbookWindow.HeightInTwips = ValueInRange((int)reader.ReadUInt32(), 0, int.MaxValue);
            // Tab ratio and both tab indexes are cast from uint to int without a range check.
            ContentWorkbookWindow.TabRatio = (int)reader.ReadUInt32();
            ContentWorkbookWindow.FirstDisplayedTabIndex = (int)reader.ReadUInt32();
            ContentWorkbookWindow.SelectedTabIndex = (int)reader.ReadUInt32();
            // One option byte. Bits 0x01 to 0x40 map in turn to hidden, very hidden, minimized,
            // horizontal scroll, vertical scroll, sheet tabs and no auto-filter date grouping, and
            // bit 0x80 is ignored. For example, 0x38 sets both scroll bars and the sheet tabs and
            // nothing else.
            byte options = reader.ReadByte();
            ContentWorkbookWindow.IsHidden = (options & 0x0001) != 0;
            ContentWorkbookWindow.IsVeryHidden = (options & 0x0002) != 0;
            ContentWorkbookWindow.IsMinimized = (options & 0x0004) != 0;
            ContentWorkbookWindow.HorizontalScrollDisplayed = (options & 0x0008) != 0;
            ContentWorkbookWindow.VerticalScrollDisplayed = (options & 0x0010) != 0;
            ContentWorkbookWindow.SheetTabsDisplayed = (options & 0x0020) != 0;
            ContentWorkbookWindow.NoAutoFilterDateGrouping = (options & 0x0040) != 0;
        }
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            WorkbookWindowProperties wwp = new WorkbookWindowProperties(contentBuilder.DocumentModel);
            // BeginUpdate and EndUpdate bracket the property changes. The finally block makes
            // EndUpdate run even if a setter throws.
            wwp.BeginUpdate();
            try
            {
                wwp.HorizontalPosition = ContentWorkbookWindow.HorizontalPosition;
                wwp.VerticalPosition = ContentWorkbookWindow.VerticalPosition;
                wwp.WidthInTwips = ContentWorkbookWindow.WidthInTwips;
                wwp.HeightInTwips = ContentWorkbookWindow.HeightInTwips;
                wwp.Minimized = ContentWorkbookWindow.IsMinimized;
                wwp.ShowHorizontalScroll = ContentWorkbookWindow.HorizontalScrollDisplayed;
                wwp.ShowVerticalScroll = ContentWorkbookWindow.VerticalScrollDisplayed;
                wwp.ShowSheetTabs = ContentWorkbookWindow.SheetTabsDisplayed;
                // The record stores the negated flag, so it is inverted to get the model's
                // AutoFilterDateGrouping.
                wwp.AutoFilterDateGrouping = !ContentWorkbookWindow.NoAutoFilterDateGrouping;
                // VeryHidden is checked first, so a record with both hidden bits set becomes
                // VeryHidden.
                if (ContentWorkbookWindow.IsVeryHidden)
                    wwp.Visibility = SheetVisibleState.VeryHidden;
                else if (ContentWorkbookWindow.IsHidden)
                    wwp.Visibility = SheetVisibleState.Hidden;
                else
                    wwp.Visibility = SheetVisibleState.Visible;
                wwp.SelectedTabIndex = ContentWorkbookWindow.SelectedTabIndex;
                wwp.FirstDisplayedTabIndex = ContentWorkbookWindow.FirstDisplayedTabIndex;
                // SelectedTabsCount is not part of the record. It takes whatever value the
                // XlsContentWorkbookWindow created in ReadCore holds.
                wwp.SelectedTabsCount = ContentWorkbookWindow.SelectedTabsCount;
                wwp.TabRatio = ContentWorkbookWindow.TabRatio;
            }
            finally
            {
                wwp.EndUpdate();
            }            
            // The properties are appended only after EndUpdate has run.
            contentBuilder.DocumentModel.Properties.WorkbookWindowPropertiesList.Add(wwp);
            return XlsbCommandReturnCode.None;
        }
        protected override void WriteCore(BinaryWriter writer) {
            // A command made with the parameterless constructor and never read has no window to
            // export.
            if(ContentWorkbookWindow == null)
                throw new InvalidOperationException("Error exporting content workbook reader - it is Null (XLSB export).");
            writer.Write(ContentWorkbookWindow.HorizontalPosition);
            writer.Write(ContentWorkbookWindow.VerticalPosition);
            writer.Write((uint)ContentWorkbookWindow.WidthInTwips);
            writer.Write((uint)ContentWorkbookWindow.HeightInTwips);
            writer.Write((uint)ContentWorkbookWindow.TabRatio);
            writer.Write((uint)ContentWorkbookWindow.FirstDisplayedTabIndex);
            writer.Write((uint)ContentWorkbookWindow.SelectedTabIndex);
            // Rebuilds the option byte with the same bit assignments ReadCore uses, leaving bit
            // 0x80 clear.
            byte options = 0;
            if (ContentWorkbookWindow.IsHidden)
                options |= 0x0001;
            if (ContentWorkbookWindow.IsVeryHidden)
                options |= 0x0002;
            if (ContentWorkbookWindow.IsMinimized)
                options |= 0x0004;
            if (ContentWorkbookWindow.HorizontalScrollDisplayed)
                options |= 0x0008;
            if (ContentWorkbookWindow.VerticalScrollDisplayed)
                options |= 0x0010;
            if (ContentWorkbookWindow.SheetTabsDisplayed)
                options |= 0x0020;
            if (ContentWorkbookWindow.NoAutoFilterDateGrouping)
                options |= 0x0040;
            writer.Write(options);
        }
        protected override int GetSize() {
            // 29 bytes: two Int32 positions (8), five UInt32 values for width, height, tab ratio,
            // first tab and selected tab (20), and the option byte (1).
            return 29;
        }
    }
}
