/*
 * Reads and writes one pivot data field record and turns it into a PivotDataField on the builder's
 * current pivot table. ReadCore fills the properties from six 32-bit integers, a presence byte and
 * an optional wide string. Execute then builds the field and appends it to the table's DataFields.
 * The two code maps convert between record codes and model enums in both directions, and unknown
 * values fall back to Sum, Normal or code 0. WriteCore and GetSize mirror the read layout, so the
 * name is written and counted only when it is non-empty.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBeginPivotDataFieldCommand : XlsbBeginCommand {
        /// <summary>
        /// Holds the optional display name, and null means the record carried none. GetInstance and
        /// Clear reset it, so a reused instance does not carry a name over from an earlier record.
        /// </summary>
        XLWideString name;
        #region XlsbBeginCommand
        protected override XlsbCommandFactory CreateFactory() {
            XlsbCommandFactory factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtEndPivotDataField, typeof(XlsbEndCommand)));
            return factory;
        }
        #endregion
        #region Properties
        public int FieldIndex { get; set; }
        public PivotDataConsolidateFunction Subtotal { get; set; }
        public PivotShowDataAs ShowDataAs { get; set; }
        public int BaseField { get; set; }
        public int BaseItem { get; set; }
        public int NumberFormat { get; set; }
        public string Name {
            get { return name == null ? null : name.Value; }
            // Creates the wrapper on the first assignment and otherwise changes its Value in
            // place.
            set {
                if(name == null)
                    name = new XLWideString(value);
                else
                    name.Value = value;
            }
        }
        #endregion
        #region XlsbCommandBase
        /// <summary>
        /// Returns this same object, so one instance serves every data field record. Only name is
        /// cleared here; the other properties are overwritten by ReadCore.
        /// </summary>
        public override IXlsbCommand GetInstance() {
            name = null;
            return this;
        }
        /// <summary>
        /// Layout is field index, subtotal code, show-as code, base field, base item and number
        /// format id, each a 32-bit integer, then a byte that is 1 when a name follows.
        /// </summary>
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            FieldIndex = reader.ReadInt32();
            Subtotal = ToConsolidateFunction(reader.ReadInt32());
            ShowDataAs = ToShowDataAs(reader.ReadInt32());
            BaseField = reader.ReadInt32();
            BaseItem = reader.ReadInt32();
            NumberFormat = reader.ReadInt32();
            // Any byte other than 1 is treated as no name.
            bool hasName = reader.ReadByte() == 1;
            if(hasName)
                name = XLWideString.FromStream(reader);
        }
        /// <summary>
        /// Maps codes 0 to 10 onto the subtotal functions. Any other code falls back to Sum, so a
        /// code of 0x0B reads as Sum.
        /// </summary>
        PivotDataConsolidateFunction ToConsolidateFunction(int code) {
            switch(code) {
                case 0x00://DataConsolidateFunction.Sum:
                    return PivotDataConsolidateFunction.Sum;
                case 0x01://DataConsolidateFunction.Count:
                    return PivotDataConsolidateFunction.Count;
                case 0x02://DataConsolidateFunction.Average:
                    return PivotDataConsolidateFunction.Average;
                case 0x03://DataConsolidateFunction.Max:
                    return PivotDataConsolidateFunction.Max;
                case 0x04://DataConsolidateFunction.Min:
                    return PivotDataConsolidateFunction.Min;
                case 0x05://DataConsolidateFunction.Product:
                    return PivotDataConsolidateFunction.Product;
                case 0x06://DataConsolidateFunction.CountNums:
                    return PivotDataConsolidateFunction.CountNums;
                case 0x07://DataConsolidateFunction.StdDev:
                    return PivotDataConsolidateFunction.StdDev;
                case 0x08://DataConsolidateFunction.StdDevP:
                    return PivotDataConsolidateFunction.StdDevp;
                case 0x09://DataConsolidateFunction.Var:
                    return PivotDataConsolidateFunction.Var;
                case 0x0A://DataConsolidateFunction.VarP:
                    return PivotDataConsolidateFunction.Varp;
            }
            return PivotDataConsolidateFunction.Sum;
        }
        PivotShowDataAs ToShowDataAs(int code) {
            // Codes of 8 or less are cast straight to the enum, so those members are taken to
            // share the code's numeric value. A negative code also takes this branch.
            if(code <= 8)
                return (PivotShowDataAs)code;
            switch(code) {
                case 0x09://ShowDataAs.PercentOfDataFieldParentRow:
                    return PivotShowDataAs.PercentOfParentRow;
                case 0x0A://ShowDataAs.PercentOfDataFieldParentColumn:
                    return PivotShowDataAs.PercentOfParentColumn;
                case 0x0B://ShowDataAs.PercentOfParent:
                    return PivotShowDataAs.PercentOfParent;
                case 0x0C://ShowDataAs.PercentOfRunningTotal:
                    return PivotShowDataAs.PercentOfRunningTotal;
                case 0x0D://ShowDataAs.RankAscending:
                    return PivotShowDataAs.RankAscending;
                case 0x0E://ShowDataAs.RankDescending:
                    return PivotShowDataAs.RankDescending;
            }
            // Codes above 14 fall back to Normal.
            return PivotShowDataAs.Normal;
        }
        /// <summary>
        /// Needs CurrentPivotTable to be set on the builder. The number format id is translated
        /// through the style sheet into a model format index before it is stored.
        /// </summary>
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            PivotDataField field = new PivotDataField(contentBuilder.CurrentPivotTable, FieldIndex);
            field.SetSubtotalCore(Subtotal);
            field.SetShowDataAsCore(ShowDataAs);
            field.SetBaseFieldCore(BaseField);
            field.SetBaseItemCore(BaseItem);
            field.SetNumberFormatIndexCore(contentBuilder.StyleSheet.GetNumberFormatIndex(NumberFormat));
            // An empty name is treated like no name, so SetNameCore is not called.
            if (!string.IsNullOrEmpty(Name))
                field.SetNameCore(Name);
            contentBuilder.CurrentPivotTable.DataFields.AddCore(field);
            return XlsbCommandReturnCode.None;
        }
        /// <summary>
        /// Resets the properties to -1 for field, base field and base item, to Sum and Normal, and
        /// to format 0.
        /// </summary>
        public void Clear() {
            FieldIndex = -1;
            Subtotal = PivotDataConsolidateFunction.Sum;
            ShowDataAs = PivotShowDataAs.Normal;
            BaseField = -1;
            BaseItem = -1;
            NumberFormat = 0;
            name = null;
        }
        #endregion
        /// <summary>
        /// Writes in the same order that ReadCore reads. The presence byte is 1 only for a
        /// non-empty name, which matches GetSize.
        /// </summary>
        protected override void WriteCore(BinaryWriter writer) {
            writer.Write(FieldIndex);
            writer.Write(SubtotalToCode(Subtotal));
            writer.Write(ShowDataAsToCode(ShowDataAs));
            writer.Write(BaseField);
            writer.Write(BaseItem);
            writer.Write(NumberFormat);
            // A non-empty Name implies that name is non-null, so name.Write is reached only when
            // the wrapper exists.
            if (!string.IsNullOrEmpty(Name)) {
                writer.Write((byte)1);
                name.Write(writer);
            } else
                writer.Write((byte)0);
        }
        /// <summary>
        /// Inverse of ToConsolidateFunction. Any value not listed is written as 0, which reads back
        /// as Sum.
        /// </summary>
        int SubtotalToCode(PivotDataConsolidateFunction subtotal) {
            switch(subtotal) {
                case PivotDataConsolidateFunction.Sum: return 0x00;
                case PivotDataConsolidateFunction.Count: return 0x01;
                case PivotDataConsolidateFunction.Average: return 0x02;
                case PivotDataConsolidateFunction.Max: return 0x03;
                case PivotDataConsolidateFunction.Min: return 0x04;
                case PivotDataConsolidateFunction.Product: return 0x05;
                case PivotDataConsolidateFunction.CountNums: return 0x06;
                case PivotDataConsolidateFunction.StdDev: return 0x07;
                case PivotDataConsolidateFunction.StdDevp: return 0x08;
                case PivotDataConsolidateFunction.Var: return 0x09;
                case PivotDataConsolidateFunction.Varp: return 0x0A;
            }
            return 0x00;
        }
        int ShowDataAsToCode(PivotShowDataAs showDataAs) {
            // Mirrors ToShowDataAs by writing enum values up to 8 as their numeric value.
            if((int)showDataAs <= 8)
                return (int)showDataAs;
            switch(showDataAs) {
                case PivotShowDataAs.PercentOfParentRow:
                    return 0x09;
                case PivotShowDataAs.PercentOfParentColumn:
                    return 0x0A;
                case PivotShowDataAs.PercentOfParent:
                    return 0x0B;
                case PivotShowDataAs.PercentOfRunningTotal:
                    return 0x0C;
                case PivotShowDataAs.RankAscending:
                    return 0x0D;
                case PivotShowDataAs.RankDescending:
                    return 0x0E;
            }
            // Unlisted values are written as 0, which ToShowDataAs reads back through its cast
            // branch.
            return 0x00;
        }
        protected override int GetSize() {
            // The fixed 25 bytes are six 4-byte integers plus the presence byte, so a record
            // without a name is 25 bytes and one with a name adds the name's Size.
            return 25 + (!string.IsNullOrEmpty(Name) ? name.Size : 0);
        }
    }
}
