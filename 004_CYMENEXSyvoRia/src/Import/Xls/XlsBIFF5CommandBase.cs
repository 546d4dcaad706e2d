using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls
{
    #region XlsBIFF5CommandBase
    public abstract class XlsBIFF5CommandBase : XlsCommandBase
    {
        public const int MaxRecordDataSizeBiff5 = 2080;
        protected override void WriteCore(System.IO.BinaryWriter writer)
        {
        }
        protected string ReadString(XlReader reader, XlsContentBuilder contentBuilder)
        {
            // The length prefix is a single byte, so the text is at most 255 bytes.
            int count = reader.ReadByte();
            byte[] rawData = reader.ReadBytes(count);
            return contentBuilder.ActualEncoding.GetString(rawData, 0, count);
        }
        protected bool CheckCommandBoundary()
        {
            return Size == MaxRecordDataSizeBiff5;
        }
        protected XlReader ComposeRecords(XlReader reader)
        {

            System.Collections.Generic.List<byte> byteList = new System.Collections.Generic.List<byte>();
            // Call only when CheckCommandBoundary holds, since the first chunk is read at full
            // size; e.g. 2080 bytes plus a 300-byte CONTINUE give a 2380-byte buffer.
            int realSize = MaxRecordDataSizeBiff5;
            while (true)
            {
                byteList.AddRange(reader.ReadBytes(realSize));
                if (realSize == MaxRecordDataSizeBiff5)
                {//if PrevSize == maxDataSize, it means we will have to analyze the next command. If it is CONTINUE command, it will be added to the previous string command
                    int commandKey = reader.ReadNotCryptedInt16();
                    if (commandKey == (ushort)CommandIdentifier.CONTINUE)
                    {
                        // A CONTINUE shorter than the maximum is the last piece; one of exactly
                        // 2080 bytes makes the loop check the next header too.
                        realSize = reader.ReadNotCryptedInt16();
                        //we set real command Size by reading CONTINUE command bytes count
                        reader.SetRecordSize(realSize);
                    }
                    else
                    {
                        // We have to return to the start position of the command after the command
                        reader.Seek(-2, System.IO.SeekOrigin.Current);
                        break;
                    }
                }
                else
                    break;
            }

            //it makes more real command size. //the idea is to create new sequence bytes and construct command based on it.
            //but because of reader limitation it is required to construct structure from stream. For this purpose a MemoryStream is created
            System.IO.MemoryStream stream = new System.IO.MemoryStream(byteList.ToArray());
            System.IO.BinaryReader readerTemp = new System.IO.BinaryReader(stream);
            // The returned reader covers only the joined bytes, while the caller's reader stays
            // after the last consumed piece.
            return new XlReader(readerTemp);
        }
    }
    #endregion

    #region XlsBIFF5CommandStringValueBase
    public abstract class XlsBIFF5CommandStringValueBase : XlsBIFF5CommandBase
    {
        #region properties
        public string Value { get; private set; }
        #endregion
        protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder)
        {
            // An empty record has no length byte, so it yields an empty string.
            if (Size > 0)
                Value = ReadString(reader, contentBuilder);
            else
                Value = string.Empty;
        }
    }
    #endregion
}
