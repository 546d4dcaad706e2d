/*
 * Reads and writes one pivot field record and builds the matching PivotField on the builder.
 * ReadCore takes an axis byte, 24 flag bits, a number format id, 32 more flag bits, an auto-show
 * count and a rank-by value. Up to three optional wide strings follow, and Flags1 bits 21, 22 and
 * 19 say which are present. Initialize creates the field as the builder's CurrentPivotField and
 * calls BeginInit, so nested auto-sort scope and item records can reach it. Execute calls EndInit
 * and adds the field to the table's Fields, while WriteCore and GetSize use the same flag bits to
 * decide which strings follow.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xls;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBeginPivotFieldCommand : XlsbBeginCommand {
        /// <summary>
        /// These three strings are each read, written and counted only when their Flags1 presence
        /// bit is set.
        /// </summary>
        XLWideString name;
        XLWideString subtotalsLabel;
        XLWideString memberPropertyCaption;
        #region XlsbBeginCommand
        protected override XlsbCommandFactory CreateFactory() {
            XlsbCommandFactory factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtFRTBegin, typeof(XlsbFRTBeginCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtBeginAutoSortScope, typeof(XlsbBeginAutoSortScopeCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtBeginPivotItems, typeof(XlsbBeginPivotItemsCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtEndPivotField, typeof(XlsbEndCommand)));
            return factory;
        }
        #endregion
        #region Properties
        public PivotTableAxis Axis { get; set; }
        public BitwiseContainer Flags1 { get; set; }
        public int NumberFormat { get; set; }
        public BitwiseContainer Flags2 { get; set; }
        public int AutoShowItemsCount { get; set; }
        public int RankBy { get; set; }
        public string Name {
            get { return name == null ? null : name.Value; }
            set {
                // Replaces the wrapper whenever the text changes. Setting a value does not touch
                // the Flags1 presence bit, so WriteCore writes the string only if bit 21 is
                // already set.
                if(name == null || name.Value != value)
                    name = new XLWideString(value);
            }
        }
        public string SubtotalsLabel {
            get { return subtotalsLabel == null ? null : subtotalsLabel.Value; }
            set {
                if(subtotalsLabel == null || subtotalsLabel.Value != value)
                    subtotalsLabel = new XLWideString(value);
            }
        }
        public string MemberPropertyCaption {
            get { return memberPropertyCaption == null ? null : memberPropertyCaption.Value; }
            set {
                if(memberPropertyCaption == null || memberPropertyCaption.Value != value)
                    memberPropertyCaption = new XLWideString(value);
            }
        }
        #endregion
        #region XlsbCommandBase
        /// <summary>
        /// Clears the three strings so that a reused instance does not keep them for a record whose
        /// presence bits are clear. Flags1 and Flags2 are replaced on each read.
        /// </summary>
        public override IXlsbCommand GetInstance() {
            name = null;
            subtotalsLabel = null;
            memberPropertyCaption = null;
            return this;
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            // The axis byte is cast directly to the enum.
            Axis = (PivotTableAxis)reader.ReadByte();
            // Three bytes give 24 flag bits. Bits 0 to 11 are subtotal kinds, bits 16, 17, 18, 20
            // and 23 are display options, and bits 19, 21 and 22 mark the optional strings.
            Flags1 = new BitwiseContainer(24);
            Flags1.Container = reader.ReadBytes(3);
            NumberFormat = reader.ReadInt32();

            // Four bytes give 32 flag bits, which ApplyFlags reads. Bit 10 and bits 25 to 31 are
            // not read here.
            Flags2 = new BitwiseContainer(32);
            Flags2.Container = reader.ReadBytes(4);
            AutoShowItemsCount = reader.ReadInt32();
            RankBy = reader.ReadInt32();

            // The strings follow in the order name, subtotal label, member property caption, which
            // is not the order of their bits.
            if(Flags1.GetBoolValue(21))
                name = XLWideString.FromStream(reader);
            if(Flags1.GetBoolValue(22))
                subtotalsLabel = XLWideString.FromStream(reader);
            if(Flags1.GetBoolValue(19))
                memberPropertyCaption = XLWideString.FromStream(reader);
        }
        public override void Initialize(XlsbContentBuilder contentBuilder) {
            // The field becomes the builder's current field at once, so nested item records, which
            // add to CurrentPivotField.Items, attach to it before Execute adds it to the table.
            contentBuilder.CurrentPivotField = new PivotField(contentBuilder.CurrentPivotTable);
            PivotField field = contentBuilder.CurrentPivotField;
            // Paired with the EndInit call in Execute.
            field.BeginInit();
            field.Axis = Axis;
            // Axis is tested as bit flags, so any axis value that includes the Value bit marks the
            // field as a data field.
            if((Axis & PivotTableAxis.Value) != 0)
                field.IsDataField = true;
            ApplyFlags(field);
            field.SetNumberFormatIndex(contentBuilder.StyleSheet.GetNumberFormatIndex(NumberFormat));
            field.RankBy = RankBy;
            field.ItemPageCount = AutoShowItemsCount;
            if(Flags1.GetBoolValue(21))//fNamePresent
                field.SetNameCore(Name);
            if(Flags1.GetBoolValue(22))//fSubtotalPresent
                field.SetSubtotalCaptionCore(SubtotalsLabel);
            if(Flags1.GetBoolValue(19))//fMemberPropertyFieldPresent
                field.SetUniqueMemberPropertyCore(MemberPropertyCaption);
        }
        void ApplyFlags(PivotField field) {
            field.SetSubtotalCore(GetSubtotal());
            field.AllDrilled = Flags1.GetBoolValue(16);
            // The stored bit is inverted, so bit 17 set turns the drop-downs off.
            field.SetShowDropDowns(!Flags1.GetBoolValue(17));
            field.HiddenLevel = Flags1.GetBoolValue(18);
            field.SetCompact(Flags1.GetBoolValue(20));
            field.DataSourceSort = Flags1.GetBoolValue(23);

            field.DragToRow = Flags2.GetBoolValue(0);
            field.DragToCol = Flags2.GetBoolValue(1);
            field.DragToPage = Flags2.GetBoolValue(2);
            field.DragOff = Flags2.GetBoolValue(3);
            field.DragToData = Flags2.GetBoolValue(4);
            field.SetShowItemsWithNoDataNoChecksWithHistory(Flags2.GetBoolValue(5));
            field.SetOutline(Flags2.GetBoolValue(6));
            field.SetInsertBlankRow(Flags2.GetBoolValue(7));
            field.SetSubtotalTop(Flags2.GetBoolValue(8));
            field.ServerField = Flags2.GetBoolValue(9);
            field.InsertPageBreak = Flags2.GetBoolValue(11);
            // Bits 12 and 13 are combined into one sort type by GetSortType.
            field.SetSortType(GetSortType());
            field.AutoShow = Flags2.GetBoolValue(14);
            field.TopAutoShow = Flags2.GetBoolValue(15);
            field.HideNewItems = Flags2.GetBoolValue(16);
            field.MeasureFilter = Flags2.GetBoolValue(17);
            // Also inverted, so bit 18 set means new items are not included in the filter.
            field.IncludeNewItemsInFilter = !Flags2.GetBoolValue(18);
            field.MultipleItemSelectionAllowed = Flags2.GetBoolValue(19);
            field.NonAutoSortDefault = Flags2.GetBoolValue(20);
            field.ShowPropCell = Flags2.GetBoolValue(21);
            field.ShowPropTip = Flags2.GetBoolValue(22);
            field.ShowPropAsCaption = Flags2.GetBoolValue(23);
            field.DefaultAttributeDrillState = Flags2.GetBoolValue(24);
        }
        /// <summary>
        /// Starts from Blank and ORs in one PivotFieldItemType flag for each set bit among Flags1
        /// bits 0 to 11. For example, bits 1 and 3 give Sum | Avg.
        /// </summary>
        PivotFieldItemType GetSubtotal() {
            PivotFieldItemType subtotal = PivotFieldItemType.Blank;
            if(Flags1.GetBoolValue(0))//fDefaultSubtotal
                subtotal |= PivotFieldItemType.DefaultValue;
            if(Flags1.GetBoolValue(1))//fSumSubtotal
                subtotal |= PivotFieldItemType.Sum;
            if(Flags1.GetBoolValue(2))//fCountASubtotal
                subtotal |= PivotFieldItemType.CountA;
            if(Flags1.GetBoolValue(3))//fAverageSubtotal
                subtotal |= PivotFieldItemType.Avg;
            if(Flags1.GetBoolValue(4))//fMaxSubtotal fMax
                subtotal |= PivotFieldItemType.Max;
            if(Flags1.GetBoolValue(5))//fMinSubtotal fMin
                subtotal |= PivotFieldItemType.Min;
            if(Flags1.GetBoolValue(6))//fProductSubtotal
                subtotal |= PivotFieldItemType.Product;
            if(Flags1.GetBoolValue(7))//fCountSubtotal
                subtotal |= PivotFieldItemType.Count;
            if(Flags1.GetBoolValue(8))//fStdDevSubtotal
                subtotal |= PivotFieldItemType.StdDev;
            if(Flags1.GetBoolValue(9))//fStdDevPSubtotal
                subtotal |= PivotFieldItemType.StdDevP;
            if(Flags1.GetBoolValue(10))//fVarSubtotal
                subtotal |= PivotFieldItemType.Var;
            if(Flags1.GetBoolValue(11))//fVarPSubtotal
                subtotal |= PivotFieldItemType.VarP;
            return subtotal;
        }
        /// <summary>
        /// Bit 12 turns sorting on and bit 13 then picks ascending. Without bit 12, bit 13 is
        /// ignored.
        /// </summary>
        PivotTableSortTypeField GetSortType() {
            if(!Flags2.GetBoolValue(12))
                return PivotTableSortTypeField.Manual;
            if(Flags2.GetBoolValue(13))
                return PivotTableSortTypeField.Ascending;
            return PivotTableSortTypeField.Descending;
        }
        /// <summary>
        /// Completes the field begun in Initialize and only then adds it to the current table's
        /// Fields collection.
        /// </summary>
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            PivotField field = contentBuilder.CurrentPivotField;
            field.EndInit();
            contentBuilder.CurrentPivotTable.Fields.AddCore(field);
            return XlsbCommandReturnCode.None;
        }
        protected override void WriteCore(BinaryWriter writer) {
            // Writes Flags1 and Flags2 back as raw bytes, so the flag bits round-trip unchanged.
            // Flags1 must hold 3 bytes and Flags2 must hold 4 for the output to match GetSize.
            writer.Write((byte)(int)Axis);
            writer.Write(Flags1.Container);
            writer.Write(NumberFormat);
            writer.Write(Flags2.Container);
            writer.Write(AutoShowItemsCount);
            writer.Write(RankBy);
            // Each string is written only when its presence bit is set, so the bit must agree with
            // the string being non-null.
            if(Flags1.GetBoolValue(21))//fNamePresent
                name.Write(writer);
            if(Flags1.GetBoolValue(22))//fSubtotalPresent
                subtotalsLabel.Write(writer);
            if(Flags1.GetBoolValue(19))//fMemberPropertyFieldPresent
                memberPropertyCaption.Write(writer);
        }
        /// <summary>
        /// Nulls the flag containers' byte arrays but keeps the container objects, and sets RankBy
        /// to -1. ReadCore replaces both containers anyway.
        /// </summary>
        public void Clear() {
            Axis = PivotTableAxis.None;
            if(Flags1 != null)
                Flags1.Container = null;
            NumberFormat = 0;
            if(Flags2!=null)
                Flags2.Container = null;
            AutoShowItemsCount = 0;
            RankBy = -1;
            name = null;
            subtotalsLabel = null;
            memberPropertyCaption = null;
        }
        #endregion
        protected override int GetSize() {
            int descriptorsSize = 0;
            if (Flags1.GetBoolValue(21))//fNamePresent
                descriptorsSize += name.Size;
            if (Flags1.GetBoolValue(22))//fSubtotalPresent
                descriptorsSize += subtotalsLabel.Size;
            if (Flags1.GetBoolValue(19))//fMemberPropertyFieldPresent
                descriptorsSize += memberPropertyCaption.Size;
            // For example, with only the name bit set the size is 20 plus the name's Size.
            return 20/*1 + 3 + 4 + 4 + 4 + 4*/ + descriptorsSize;
        }
    }
}
