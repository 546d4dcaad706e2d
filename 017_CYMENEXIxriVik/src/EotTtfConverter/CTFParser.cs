/*
 * Both conversions reset dataReader to their input, parse the offset table, and load every
 * directory entry into tableDirectory through CtfTable.Create. Maxp and head are read first
 * because hdmx and glyf need the glyph count, units per em and loca format. Cvt, hdmx and glyf are
 * then transformed in place, VDMX and any entry with a four-zero-byte tag are removed, and
 * numTables is adjusted to match. DumpTables finally writes a fresh sfnt from the directory. The
 * Data and Code properties are filled only by TtfToCtf.
 */
using System.Collections.Generic;
using CYMENEX.Drawing.Internal.Fonts.Sfnt;
using CYMENEX.IxriVik.EotTtfConverter.CftTables;

namespace CYMENEX.IxriVik.EotTtfConverter
{
    /// <summary>
    /// Converts between plain sfnt table layout and a compact form where glyf travels as separate
    /// data and code streams and loca is rebuilt on decode. Each call rebuilds the table directory
    /// from its input.
    /// </summary>
    class CTFParser
    {
        /// <summary>
        /// Cleared on each conversion; DumpTables writes tables in this dictionary's enumeration
        /// order.
        /// </summary>
        readonly IDictionary<SfntTag, CtfTable> tableDirectory = new Dictionary<SfntTag, CtfTable>();
        /// <summary>
        /// Bytes per directory entry: tag, checksum, offset and length, four bytes each.
        /// </summary>
        const int tableInfoSize = 16;

        /// <summary>
        /// Both streams keep the values from the last TtfToCtf call that found a glyf table.
        /// </summary>
        byte[] data;
        public byte[] Data { get { return this.data; } }

        byte[] code;
        public byte[] Code { get { return this.code; } }

        SfntStreamReader dataReader;

        public CTFParser()
        {
        }

        /// <summary>
        /// rest is the sfnt holding the other tables; data and code are the glyf streams. Tables
        /// are created with decode set to true. Throws KeyNotFoundException if maxp or head is
        /// absent, or if hmtx is absent while hdmx is present.
        /// </summary>
        public byte[] CtfToTtf(byte[] rest, byte[] data, byte[] code)
        {
            dataReader = new SfntStreamReader(rest);
            SfntOffsetTable offsetTable = ParseOffsetTable();
            AddTables(offsetTable.numTables, true);

            MaxpCtfTable maxpTable = (MaxpCtfTable)this.tableDirectory[SfntTags.Maxp];
            HeadCtfTable headTable = (HeadCtfTable)this.tableDirectory[SfntTags.Head];

            if (this.tableDirectory.ContainsKey(SfntTags.Cvt))
                this.tableDirectory[SfntTags.Cvt].Unpack();

            // numTables must stay equal to the directory size, since DumpTables uses it for the
            // header and reserved directory space.
            if (this.tableDirectory.Remove(SfntTags.VDMX))
            {
                offsetTable.numTables -= 1;
            }

            if (this.tableDirectory.ContainsKey(SfntTags.Hdmx))
            {
                HdmxCftTable hdmxTable = (HdmxCftTable)this.tableDirectory[SfntTags.Hdmx];
                hdmxTable.SetHmtxData(
                    this.tableDirectory[SfntTags.Hmtx].Data,
                    maxpTable.SfntMaxpTable.NumGlyphs,
                    headTable.SfntHeadTable.UnitsPerEm);
                hdmxTable.Unpack();
            }

            if (this.tableDirectory.ContainsKey(SfntTags.Glyf))
            {
                GlyfCtfTable glyfTable = (GlyfCtfTable)this.tableDirectory[SfntTags.Glyf];
                glyfTable.SetDataForDecode(data, code, maxpTable.SfntMaxpTable.NumGlyphs, headTable.SfntHeadTable.IndexToLocFormat);
                glyfTable.Unpack();
                // The input may lack a loca entry, so the count grows only when a new key is about
                // to be added; an existing loca is replaced by the one rebuilt from glyf.
                if (!this.tableDirectory.ContainsKey(SfntTags.Loca))
                    offsetTable.numTables++;
                this.tableDirectory[SfntTags.Loca] = CtfTable.Create(SfntTags.Loca, glyfTable.GetLoca(), false);
            }

            if (this.tableDirectory.ContainsKey(new SfntTag(0, 0, 0, 0)))
            {
                this.tableDirectory.Remove(new SfntTag(0, 0, 0, 0));
                offsetTable.numTables -= 1;
            }
            return DumpTables(offsetTable.numTables);
        }

        /// <summary>
        /// Reverse direction: returns the remaining tables and leaves the split glyf streams in
        /// Data and Code. Loca must be present whenever glyf is.
        /// </summary>
        public byte[] TtfToCtf(byte[] data)
        {
            dataReader = new SfntStreamReader(data);
            SfntOffsetTable offsetTable = ParseOffsetTable();
            AddTables(offsetTable.numTables, false);
            MaxpCtfTable maxpTable = (MaxpCtfTable)this.tableDirectory[SfntTags.Maxp];
            HeadCtfTable headTable = (HeadCtfTable)this.tableDirectory[SfntTags.Head];
            if (this.tableDirectory.ContainsKey(SfntTags.Cvt))
            {
                this.tableDirectory[SfntTags.Cvt].Pack();
            }

            if (this.tableDirectory.ContainsKey(SfntTags.Hdmx))
            {
                HdmxCftTable hdmxTable = (HdmxCftTable)this.tableDirectory[SfntTags.Hdmx];
                hdmxTable.SetHmtxData(
                    this.tableDirectory[SfntTags.Hmtx].Data,
                    maxpTable.SfntMaxpTable.NumGlyphs,
                    headTable.SfntHeadTable.UnitsPerEm);
                hdmxTable.Pack();
            }

            if (this.tableDirectory.ContainsKey(SfntTags.Glyf))
            {
                GlyfCtfTable glyfTable = (GlyfCtfTable)this.tableDirectory[SfntTags.Glyf];
                glyfTable.SetDataForEncode(this.tableDirectory[SfntTags.Loca].Data, maxpTable.SfntMaxpTable.NumGlyphs, headTable.SfntHeadTable.IndexToLocFormat);
                glyfTable.Pack();
                this.data = glyfTable.GetDataData();
                code = glyfTable.GetCodeData();

                // Loca stays in the directory but empty, so the table count is unchanged; CtfToTtf
                // rebuilds it from glyf.
                this.tableDirectory.Remove(SfntTags.Loca);
                this.tableDirectory[SfntTags.Loca] = CtfTable.Create(SfntTags.Loca, EmptyArray<byte>.Instance, false);
            }

            if (this.tableDirectory.Remove(SfntTags.VDMX))
            {
                offsetTable.numTables -= 1;
            }

            if (this.tableDirectory.ContainsKey(new SfntTag(0, 0, 0, 0)))
            {
                this.tableDirectory.Remove(new SfntTag(0, 0, 0, 0));
                offsetTable.numTables -= 1;
            }
            return DumpTables(offsetTable.numTables);
        }

        /// <summary>
        /// Writes the header, skips tablesCount * 16 bytes for the directory, writes each table
        /// back to back while recording its offset, length and checksum, then seeks back to fill
        /// the directory. Example: 10 tables give a 12-byte header and 160 directory bytes, so the
        /// first table starts at offset 172.
        /// </summary>
        private byte[] DumpTables(int tablesCount)
        {
            SfntStreamWriter writer = new SfntStreamWriter(new System.IO.MemoryStream());
            WriteOffsetTable(writer, tablesCount);
            long tableInfoOffset = writer.Position;
            writer.Position += tablesCount * tableInfoSize;

            List<TableInfo> tableInfos = new List<TableInfo>();
            foreach (KeyValuePair<SfntTag, CtfTable> entry in this.tableDirectory)
            {
                int offset = (int)writer.Position;
                int checksum = WriteTable(writer, entry.Value.Data);
                tableInfos.Add(new TableInfo(entry.Key, offset, (int)writer.Position - offset, checksum));
            }
            writer.Position = tableInfoOffset;
            WriteTableInfos(writer, tableInfos);
            return writer.GetData();
        }

        void WriteTableInfos(SfntStreamWriter writer, List<TableInfo> tableInfos)
        {
            for (int i = 0; i < tableInfos.Count; i++)
            {
                TableInfo tableInfo = tableInfos[i];
                writer.WriteTag(tableInfo.name);
                writer.WriteInt(tableInfo.checksum);
                writer.WriteInt(tableInfo.offset);
                writer.WriteInt(tableInfo.size);
            }
        }

        /// <summary>
        /// Copies the table and sums it as 32-bit words; a 1 to 3 byte tail is added as its byte
        /// and short values. Example: a 7-byte table adds one int, then its fifth byte, then the
        /// short made of bytes six and seven.
        /// </summary>
        int WriteTable(SfntStreamWriter writer, byte[] tableData)
        {
            int checksum = 0;
            SfntStreamReader reader = new SfntStreamReader(tableData);

            int parts = tableData.Length / 4;
            for (int i = 0; i < parts; i++)
            {
                int data = reader.ReadInt();
                writer.WriteInt(data);
                checksum += data;
            }

            int remainsCount = tableData.Length % 4;
            if (remainsCount > 0)
            {
                int data = 0;
                switch (remainsCount)
                {
                    case 1:
                        data = reader.ReadByte();
                        writer.WriteByte((byte)data);
                        break;
                    case 2:
                        data = reader.ReadShort();
                        writer.WriteShort((short)data);
                        break;
                    case 3:
                        data = reader.ReadByte();
                        writer.WriteByte((byte)data);
                        checksum += data;
                        data = reader.ReadShort();
                        writer.WriteShort((short)data);
                        break;
                }
                checksum += data;
            }
            return checksum;
        }

        /// <summary>
        /// searchRange is the largest power of two not above tablesCount, times 16; entrySelector
        /// is that power's log2. For 10 tables: 8 * 16 = 128, entrySelector 3, rangeShift 160 - 128
        /// = 32.
        /// </summary>
        void WriteOffsetTable(SfntStreamWriter writer, int tablesCount)
        {
            int version = 0x10000;
            short searchRange = (short)(MaxPower2(tablesCount) * tableInfoSize);
            short entrySelector = (short)LogOfPower2(tablesCount);
            short rangeShift = (short)(tablesCount * tableInfoSize - searchRange);

            writer.WriteInt(version);
            writer.WriteShort((short)tablesCount);
            writer.WriteShort(searchRange);
            writer.WriteShort(entrySelector);
            writer.WriteShort(rangeShift);
        }

        /// <summary>
        /// Returns 1 for any n of 1 or less.
        /// </summary>
        int MaxPower2(int n)
        {
            int result = 1;
            while (n > 1)
            {
                result *= 2;
                n /= 2;
            }
            return result;
        }

        int LogOfPower2(int n)
        {
            int result = 0;
            while (n > 1)
            {
                n /= 2;
                result++;
            }
            return result;
        }

        /// <summary>
        /// Reads the 12-byte header from the reader's start, leaving it on the first directory
        /// entry that AddTables reads next.
        /// </summary>
        SfntOffsetTable ParseOffsetTable()
        {
            SfntOffsetTable table = new SfntOffsetTable();

            table.scalarType = dataReader.ReadInt();
            table.numTables = dataReader.ReadShort();
            table.searchRange = dataReader.ReadShort();
            table.entrySelector = dataReader.ReadShort();
            table.rangeShift = dataReader.ReadShort();
            return table;
        }

        /// <summary>
        /// Each entry's stored checksum is read and discarded. For a repeated tag only the first
        /// entry is kept. decode selects which direction CtfTable.Create prepares the table for.
        /// </summary>
        void AddTables(int tablesCount, bool decode)
        {
            this.tableDirectory.Clear();
            for (int i = 0; i < tablesCount; i++)
            {
                SfntTag name = dataReader.ReadTag();
                dataReader.ReadInt();
                int offset = dataReader.ReadInt();
                int size = dataReader.ReadInt();
                byte[] tableData = ReadTableData(offset, size);
                if (!this.tableDirectory.ContainsKey(name))
                    this.tableDirectory.Add(name, CtfTable.Create(name, tableData, decode));
            }
        }

        /// <summary>
        /// Restores the position afterwards so the directory walk continues at the next entry.
        /// </summary>
        byte[] ReadTableData(int offset, int size)
        {
            int curr = (int)dataReader.Position;
            dataReader.Position = offset;
            byte[] data = dataReader.ReadArray(size);
            dataReader.Position = curr;
            return data;
        }
    }
}
