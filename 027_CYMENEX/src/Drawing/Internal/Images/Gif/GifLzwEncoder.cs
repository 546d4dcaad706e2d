/*
 * Compresses color indices with GIF-style LZW. The code table holds one entry per root index plus
 * two null slots for the clear and end codes, and it grows by one string for each emitted code.
 * Codes widen from minimumCodeSize + 1 bits up to 12 and go out through GifBitCodeWriter.
 * ClearCode must run first to fill the table, then WriteIndex for each pixel, then End.
 */
using System.Collections.Generic;

namespace CYMENEX.Drawing.Internal.Images.Gif
{
    internal class GifLzwEncoder
    {
        private const int maxCodeLen = 12;
        private readonly List<List<byte>> codeTable = new List<List<byte>>(1 << maxCodeLen);
        private readonly List<byte> indexBuffer = new List<byte>();
        private readonly GifBitCodeWriter codeWriter;
        private readonly int minimumCodeSize;
        private int currentCodeLen;
        private readonly int clearCode;
        private readonly int endCode;
        private int indexBufferCode;

        public GifLzwEncoder(GifBinaryWriter writer, int minimumCodeSize)
        {
            this.minimumCodeSize = minimumCodeSize;
            codeWriter = new GifBitCodeWriter(writer);
            currentCodeLen = minimumCodeSize + 1;
            // Example: minimumCodeSize 2 gives clear code 4, end code 5 and a first code length of
            // 3 bits.
            clearCode = 1 << minimumCodeSize;
            endCode = clearCode + 1;
        }

        public void ClearCode()
        {
            WriteCode(clearCode);

            currentCodeLen = minimumCodeSize + 1;
            codeTable.Clear();
            for (int a = 0; a < 1 << minimumCodeSize; a++)
            {
                codeTable.Add(new List<byte>() { (byte)a });
            }

            // null entries are needed since clearCode and endCode are included in the code table
            codeTable.Add(null);
            codeTable.Add(null);
        }

        private void WriteCode(int code)
        {
            codeWriter.WriteBitCode(code, currentCodeLen);
        }

        /// <summary>
        /// indexBuffer keeps the longest string already in the table, with its code. When adding
        /// index makes a string the table lacks, that code is emitted, the extended string is
        /// stored, and index starts a new buffer.
        /// </summary>
        public void WriteIndex(byte index)
        {
            if (indexBuffer.Count == 0)
            {
                InitIndexBuffer(index);
                return;
            }

            int bufferCode = CheckNewIndex(index);
            if (bufferCode >= 0)
            {
                indexBufferCode = bufferCode;
                indexBuffer.Add(index);
            }
            else
            {
                WriteCode(indexBufferCode);
                AddBufferToCodeTable(index);
                InitIndexBuffer(index);
            }
        }

        private void InitIndexBuffer(byte index)
        {
            indexBuffer.Clear();
            indexBufferCode = CheckNewIndex(index);
            indexBuffer.Add(index);
        }

        private int CheckNewIndex(byte k)
        {
            for (var a = 0; a < codeTable.Count; a++)
            {
                if (CheckTableItem(k, codeTable[a]))
                    return a;
            }
            return -1;
        }

        private bool CheckTableItem(byte k, List<byte> tableItem)
        {
            if (tableItem == null)
            {
                return false;
            }

            if (tableItem.Count != indexBuffer.Count + 1)
            {
                return false;
            }

            for (int a = 0; a < indexBuffer.Count; a++)
            {
                if (indexBuffer[a] != tableItem[a])
                {
                    return false;
                }
            }

            if (k != tableItem[tableItem.Count - 1])
            {
                return false;
            }

            return true;
        }

        private void AddBufferToCodeTable(byte k)
        {
            // With minimum code size 2, six initial entries fit in 3 bits, and reaching eight
            // entries moves to 4 bits before the next string is added.
            if (codeTable.Count == 1 << currentCodeLen)
            {
                currentCodeLen++;
            }

            // Past 12 bits no string is stored. The length is set back to 12 first, so ClearCode
            // writes the clear code at 12 bits before it resets the table.
            if (currentCodeLen > maxCodeLen)
            {
                currentCodeLen = maxCodeLen;
                ClearCode();
            }
            else
            {
                List<byte> newTableItem = new List<byte>(indexBuffer) { k };
                codeTable.Add(newTableItem);
            }
        }

        public void End()
        {
            // A non-empty buffer's string has not been emitted yet, so its code must precede the
            // end code.
            if (indexBuffer.Count != 0)
            {
                WriteCode(indexBufferCode);
            }

            WriteCode(endCode);
            codeWriter.Flush();
        }
    }
}
