/*
 * Imports and writes a sparkline group record. ReadCore parses a header, a 16-bit flag word, eight
 * colors, three doubles and a group type into properties. Initialize creates the SparklineGroup
 * for the current worksheet, opens a batch update and points the content builder's
 * SparklineCollection at the group's list, so nested XlsbSparklineCommand records add to that
 * list. Execute then copies the parsed values onto the group, sets its data range, closes the
 * update and adds the group to the worksheet. Record 1042 ends the group, and WriteCore emits the
 * fields in the order ReadCore reads them.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginSparklineGroupCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo((int)RecordType.BrtBeginSparklines, typeof(XlsbBeginSparklinesCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(1042, typeof(XlsbEndCommand)));
            return commandFactory;
        }
        /// <summary>
        /// Created in Initialize and dereferenced by Execute and its helpers, so Initialize has to
        /// run before Execute.
        /// </summary>
        public SparklineGroup Group { get; set; }
        public bool DateAxisSpecified { get; set; }
        /// <summary>
        /// Holds the two-bit DisplayBlanksAs value taken from flag bits 1 and 2.
        /// </summary>
        public DisplayBlanksAs ShowEmptyCellAsZero { get; set; }
        public bool DisplayMarkers { get; set; }
        public bool High { get; set; }
        public bool Low { get; set; }
        public bool First { get; set; }
        public bool Last { get; set; }
        public bool Negative { get; set; }
        public bool DisplayAxis { get; set; }
        public bool DisplayHidden { get; set; }
        /// <summary>
        /// This flag, the one after it and the two GroupAuto flags are parsed from the flag word,
        /// but SetFlags does not apply them to Group.
        /// </summary>
        public bool IndividualAutoMax { get; set; }
        public bool IndividualAutoMin { get; set; }
        public bool GroupAutoMax { get; set; }
        public bool GroupAutoMin { get; set; }
        public bool RightToLeftManner { get; set; }
        public ColorModelInfo ColorSeries { get; set; }
        public ColorModelInfo ColorNegative { get; set; }
        public ColorModelInfo ColorAxis { get; set; }
        public ColorModelInfo ColorMarkers { get; set; }
        public ColorModelInfo ColorFirst { get; set; }
        public ColorModelInfo ColorLast { get; set; }
        public ColorModelInfo ColorHigh { get; set; }
        public ColorModelInfo ColorLow { get; set; }
        public double ManualMax { get; set; }
        public double ManualMin { get; set; }
        public double LineWeight { get; set; }
        public SparklineGroupType Type { get; set; }

        /// <summary>
        /// The field order is fixed by the record layout: header, flags, eight colors, three
        /// doubles, then the type as an Int32. WriteCore writes the fields back in this same order.
        /// </summary>
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            Header = FRTHeader.FromStream(reader);
            ParseFlags(reader.ReadInt16());
            ReadColors(reader);
            ManualMax = reader.ReadDouble();
            ManualMin = reader.ReadDouble();
            LineWeight = reader.ReadDouble();
            Type = (SparklineGroupType)reader.ReadInt32();
        }
        /// <summary>
        /// The colors come in the order series, negative, axis, markers, first, last, high, low;
        /// WriteColors and SetColorIndexes follow the same order.
        /// </summary>
        void ReadColors(XlReader reader)
        {
            ColorSeries = BrtColor.FromStream(reader, false);
            ColorNegative = BrtColor.FromStream(reader, false);
            ColorAxis = BrtColor.FromStream(reader, false);
            ColorMarkers = BrtColor.FromStream(reader, false);
            ColorFirst = BrtColor.FromStream(reader, false);
            ColorLast = BrtColor.FromStream(reader, false);
            ColorHigh = BrtColor.FromStream(reader, false);
            ColorLow = BrtColor.FromStream(reader, false);
        }
        /// <summary>
        /// BeginUpdate here pairs with EndUpdate in Execute, so the group stays in update mode
        /// while nested sparkline records are added through contentBuilder.SparklineCollection.
        /// </summary>
        public override void Initialize(XlsbContentBuilder contentBuilder)
        {
            Group = new SparklineGroup(contentBuilder.CurrentWorksheet);
            Group.BeginUpdate();
            contentBuilder.SparklineCollection = Group.Sparklines;
        }
        /// <summary>
        /// Expects the nested records to have filled Group.Sparklines already; a group with no
        /// sparklines is rejected as an invalid file.
        /// </summary>
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            if (Group.Sparklines.Count < 1)
                contentBuilder.Importer.ThrowInvalidFile("Zero sparklines in collection");
            // SetFlags must run before the formula step, because the check below reads
            // Group.UseDateAxis, which SetFlags copies from DateAxisSpecified.
            SetFlags();
            SetColorIndexes();
            if (Header.FormulasExist)
            {
                // Only the first formula in the header is used; its bytes go to the RPN context to
                // be parsed.
                byte[] data = Header.Formulas.Elements[0].Formula.GetCommonFormat();
                // The range is parsed when the date axis is on or the formula has bytes. With the
                // axis off and an empty formula, the step is skipped; if parsing returns nothing,
                // the file is rejected.
                if (Group.UseDateAxis || data.Length > 0)
                    if (!TrySetDataRange(Group, data, contentBuilder))
                        contentBuilder.Importer.ThrowInvalidFile("Invalid data range formula");
            }
            // Adjusts the group's expression against its sheet before EndUpdate;
            // XlsbSparklineCommand applies the same helper to the expression of each sparkline.
            SparklineValidationHelper.ModifyExpressionFrom3D(Group.Expression, Group.Sheet);
            Group.EndUpdate();
            // The worksheet receives the group only after EndUpdate, with its flags, colors and
            // range already in place.
            contentBuilder.CurrentWorksheet.SparklineGroups.AddCore(Group);
            return XlsbCommandReturnCode.None;
        }
        void SetFlags()
        {
            Group.MaxAxisValue = ManualMax;
            Group.MinAxisValue = ManualMin;
            Group.LineWeightInPoints = LineWeight;
            Group.Type = Type;
            Group.UseDateAxis = DateAxisSpecified;
            Group.DisplayBlanksAs = ShowEmptyCellAsZero;
            Group.ShowMarkers = DisplayMarkers;
            Group.ShowHighest = High;
            Group.ShowLowest = Low;
            Group.ShowFirst = First;
            Group.ShowLast = Last;
            Group.ShowNegative = Negative;
            Group.ShowXAxis = DisplayAxis;
            Group.ShowHidden = DisplayHidden;
            Group.RightToLeft = RightToLeftManner;
        }
        /// <summary>
        /// Returns false when BinaryToExpression yields null, leaving the group's expression
        /// unchanged; on success it stores the parsed expression through SetExpressionCore.
        /// </summary>
        public bool TrySetDataRange(SparklineGroup sparklineGroup, byte[] data, XlsbContentBuilder contentBuilder)
        {
            ParsedExpression expression = contentBuilder.RPNContext.BinaryToExpression(data);
            if (expression != null)
            {
                sparklineGroup.SetExpressionCore(expression);
                return true;
            }
            return false;
        }
        void SetColorIndexes()
        {
            Group.SetColorIndexCore(ColorSeries, SparklineColorType.Series);
            Group.SetColorIndexCore(ColorNegative, SparklineColorType.Negative);
            Group.SetColorIndexCore(ColorAxis, SparklineColorType.Axis);
            Group.SetColorIndexCore(ColorMarkers, SparklineColorType.Markers);
            Group.SetColorIndexCore(ColorFirst, SparklineColorType.First);
            Group.SetColorIndexCore(ColorLast, SparklineColorType.Last);
            Group.SetColorIndexCore(ColorHigh, SparklineColorType.Highest);
            Group.SetColorIndexCore(ColorLow, SparklineColorType.Lowest);
        }
        /// <summary>
        /// Unpacks the flag word bit by bit from the lowest bit. For example, flags 0x0019 (16 + 8
        /// + 1) give DateAxisSpecified true, a blanks value of 0, DisplayMarkers true and High
        /// true, and every other flag false.
        /// </summary>
        void ParseFlags(short flags)
        {
            DateAxisSpecified = (flags & 1) != 0;
            // Bits 1 and 2 form one value. For flags 0x0005, 5 & 6 is 4, and shifting right by one
            // gives DisplayBlanksAs value 2.
            ShowEmptyCellAsZero = (DisplayBlanksAs)((flags & 6) >> 1);

            DisplayMarkers = (flags & 8) != 0;
            High = (flags & 16) != 0;
            Low = (flags & 32) != 0;
            First = (flags & 64) != 0;
            Last = (flags & 128) != 0;
            Negative = (flags & 256) != 0;
            DisplayAxis = (flags & 512) != 0;
            DisplayHidden = (flags & 1024) != 0;
            IndividualAutoMax = (flags & 2048) != 0;
            IndividualAutoMin = (flags & 4096) != 0;
            GroupAutoMax = (flags & 8192) != 0;
            GroupAutoMin = (flags & 16384) != 0;
            // Bit 15 is the sign bit of the short. The short widens to a negative int that still
            // has bit 15 set, so this test still works.
            RightToLeftManner = (flags & 32768) != 0;
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            Header.Write(writer);
            writer.Write(CombineFlags());
            WriteColors(writer);
            writer.Write(ManualMax);
            writer.Write(ManualMin);
            writer.Write(LineWeight);
            writer.Write((int)Type);
        }
        void WriteColors(BinaryWriter writer)
        {
            BrtColor.WriteColor(writer, ColorSeries);
            BrtColor.WriteColor(writer, ColorNegative);
            BrtColor.WriteColor(writer, ColorAxis);
            BrtColor.WriteColor(writer, ColorMarkers);
            BrtColor.WriteColor(writer, ColorFirst);
            BrtColor.WriteColor(writer, ColorLast);
            BrtColor.WriteColor(writer, ColorHigh);
            BrtColor.WriteColor(writer, ColorLow);
        }
        /// <summary>
        /// Rebuilds the flag word in the bit layout that ParseFlags reads.
        /// </summary>
        short CombineFlags()
        {
            int flags = 0;
            if (DateAxisSpecified)
                flags = flags | 1;
            // Shifts the blanks value into bits 1 and 2. At this point only bit 0 can be set, so
            // adding gives the same result as OR: a value of 2 becomes 4, and with the date axis
            // on the flags are 5.
            flags += (short)((short)ShowEmptyCellAsZero << 1);
            if (DisplayMarkers)
                flags = flags | 8;
            if (High)
                flags = flags | 16;
            if (Low)
                flags = flags | 32;
            if (First)
                flags = flags | 64;
            if (Last)
                flags = flags | 128;
            if (Negative)
                flags = flags | 256;
            if (DisplayAxis)
                flags = flags | 512;
            if (DisplayHidden)
                flags = flags | 1024;
            flags = flags | 2048;
            flags = flags | 4096;
            if (GroupAutoMax)
                flags = flags | 8192;
            if (GroupAutoMin)
                flags = flags | 16384;
            if (RightToLeftManner)
                flags = flags | 32768;
            // Once bit 15 is set, the int exceeds the range of short. In the default unchecked
            // context the cast keeps the low 16 bits, so 32768 becomes -32768, which ParseFlags
            // reads back as bit 15 set.
            return (short)flags;
        }
        /// <summary>
        /// The 94 bytes after the header are 2 for the flags, 24 for the three doubles and 4 for
        /// the type, which leaves 64 for the eight colors, 8 bytes each. This total must stay in
        /// step with WriteCore.
        /// </summary>
        protected override int GetSize()
        {
            return Header.GetSize() + 94;
        }

        /// <summary>
        /// Replaced by ReadCore; its FormulasExist and Formulas supply the data range that Execute
        /// sets.
        /// </summary>
        public FRTHeader Header { get; set; } = new FRTHeader();

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
