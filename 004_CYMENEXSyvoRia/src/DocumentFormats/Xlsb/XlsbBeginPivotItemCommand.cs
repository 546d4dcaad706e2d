/*
 * Reads and writes one pivot item record and appends the matching PivotItem to the builder's
 * current field. The record holds an item-type byte, a 16-bit flag word, a cache item index and,
 * when the display-name flag is set, a wide string caption. ReadCore turns the type byte into a
 * single-bit PivotFieldItemType and the flag word into booleans. WriteCore and GetFlags pack them
 * back the same way.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBeginPivotItemCommand : XlsbBeginCommand {
        /// <summary>
        /// Holds the caption, which is present only when DisplayName is set. GetInstance and Clear
        /// null it so that a reused instance does not carry it over.
        /// </summary>
        XLWideString name;
        protected override XlsbCommandFactory CreateFactory() {
            XlsbCommandFactory factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtEndPivotItem, typeof(XlsbEndCommand)));
            return factory;
        }
        #region Properties
        public PivotFieldItemType ItemType { get; set; }
        public bool Hidden { get; set; }
        public bool HideDetail { get; set; }
        public bool Formula { get; set; }
        public bool Missing { get; set; }
        public bool DisplayName { get; set; }
        public bool DrilledMember { get; set; }
        public bool HasChildren { get; set; }
        public bool CollapsedMember { get; set; }
        public bool OlapFilterSelected { get; set; }
        public int CacheItemIndex { get; set; }
        public string Name {
            get { return name == null ? null : name.Value; }
            set {
                if(name == null)
                    name = new XLWideString(value);
                else
                    name.Value = value;
            }
        }
        #endregion
        public override IXlsbCommand GetInstance() {
            name = null;
            return this;
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            // The byte is a bit position, so a byte of 3 becomes the type whose value is 1 << 3,
            // that is 8, and a byte of 0 gives 1.
            ItemType = (PivotFieldItemType)(1 << reader.ReadByte());
            // The nine flags use bits 0 to 8 of this word, and higher bits are ignored.
            short flags = reader.ReadInt16();
            Hidden = (flags & 0x0001) != 0;
            HideDetail = (flags & 0x0002) != 0;
            Formula = (flags & 0x0004) != 0;
            Missing = (flags & 0x0008) != 0;
            DisplayName = (flags & 0x0010) != 0;
            DrilledMember = (flags & 0x0020) != 0;
            HasChildren = (flags & 0x0040) != 0;
            CollapsedMember = (flags & 0x0080) != 0;
            OlapFilterSelected = (flags & 0x0100) != 0;
            CacheItemIndex = reader.ReadInt32();
            if (DisplayName)
                name = XLWideString.FromStream(reader);
        }
        /// <summary>
        /// Needs CurrentPivotField, which the pivot field command's Initialize assigns.
        /// CollapsedMember and OlapFilterSelected are kept for writing but are not passed to the
        /// item.
        /// </summary>
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            PivotItem item = new PivotItem(contentBuilder.CurrentPivotTable);
            item.SetItemTypeCore(ItemType);
            item.SetIsHiddenCore(Hidden);
            item.SetHideDetailsCore(HideDetail);
            item.SetCalculatedMemberCore(Formula);
            item.SetChildItemsCore(HasChildren);
            item.SetHasExpandedViewCore(DrilledMember);
            item.SetHasMissingValueCore(Missing);
            item.SetItemIndexCore(CacheItemIndex);
            if (DisplayName)
                item.SetItemUserCaptionCore(Name);
            contentBuilder.CurrentPivotField.Items.AddCore(item);
            return XlsbCommandReturnCode.None;
        }
        protected override void WriteCore(BinaryWriter writer) {
            byte itemType = 0;
            while((int)ItemType != (1 << itemType)) itemType++;
            writer.Write(itemType);
            writer.Write(GetFlags());
            writer.Write(CacheItemIndex);
            // Presence follows DisplayName, and GetSize follows the same flag.
            if(DisplayName)
                name.Write(writer);
        }
        /// <summary>
        /// Packs the booleans into the same bit positions that ReadCore tests, so the flags
        /// round-trip.
        /// </summary>
        short GetFlags() {
            short flags = 0;
            if(Hidden) flags |= 0x0001;
            if(HideDetail) flags |= 0x0002;
            if(Formula) flags |= 0x0004;
            if(Missing) flags |= 0x0008;
            if(DisplayName) flags |= 0x0010;
            if(DrilledMember) flags |= 0x0020;
            if(HasChildren) flags |= 0x0040;
            if(CollapsedMember) flags |= 0x0080;
            if(OlapFilterSelected) flags |= 0x0100;
            return flags;
        }
        public void Clear() {
            // Resets every flag to false and the index to 0. Nulling name keeps it consistent with
            // DisplayName being false.
            ItemType = PivotFieldItemType.Blank;
            Hidden = false;
            HideDetail = false;
            Formula = false;
            Missing = false;
            DisplayName = false;
            DrilledMember = false;
            HasChildren = false;
            CollapsedMember = false;
            OlapFilterSelected = false;
            CacheItemIndex = 0;
            name = null;
        }
        protected override int GetSize() {
            // The fixed 7 bytes are the type byte, the 2-byte flags and the 4-byte index. The
            // caption adds its Size only when DisplayName is set, which matches WriteCore.
            return 7 + (DisplayName ? name.Size : 0);
        }
    }
}
