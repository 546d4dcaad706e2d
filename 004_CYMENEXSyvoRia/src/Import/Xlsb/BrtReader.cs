/*
 * Reads a sequence of binary records and hands each one to a command object. A stack of begin
 * commands tracks the current node, and the factory of the top one chooses the command for each
 * type code, so the same code can mean different things in different nodes. Begin commands are
 * pushed without being executed. When a later command returns ExitFromNode, the innermost begin
 * command is popped and executed against the XlsbContentBuilder.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xlsb {
    public class BrtReader {
        private readonly Stack<XlsbBeginCommand> stack;
        private readonly XlsbContentBuilder contentBuilder;
        private readonly XlReader reader;

        /// <summary>
        /// initialCommand stays at the bottom of the stack and supplies the factory for top-level
        /// records.
        /// </summary>
        public BrtReader(Stream stream, XlsbContentBuilder contentBuilder, XlsbBeginCommand initialCommand) {
            this.reader = new XlReader(new BinaryReader(stream));
            this.contentBuilder = contentBuilder;
            this.stack = new Stack<XlsbBeginCommand>();
            this.stack.Push(initialCommand);
        }

        public void Execute() {
            // Each pass consumes one record, and the loop stops once the reader reaches the end of
            // the stream.
            while (reader.Position < reader.StreamLength)
                ReadNextCommand();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void ReadNextCommand() {
            var typeCode = ReadTypeCode();

            var commandFactory = stack.Peek().GetFactory();
            var currentCommand = commandFactory.CreateCommand((short)typeCode);

            // The command reads its own data and is then initialized, and both steps happen before
            // it is pushed or executed.
            currentCommand.Read(this.reader, this.contentBuilder);
            currentCommand.Initialize(this.contentBuilder);

            var beginCommand = currentCommand as XlsbBeginCommand;

            if (beginCommand != null) {
                stack.Push(beginCommand);
            }
            else if (currentCommand.Execute(this.contentBuilder) == XlsbCommandReturnCode.ExitFromNode) {
                var command = stack.Pop();
                command.Execute(this.contentBuilder);
            }
        }
            
        /// <summary>
        /// A type code takes one or two bytes of 7 bits each, low bits first, and a set high bit in
        /// the first byte means a second byte follows. Example: 0x81 0x01 gives 1 + (1 &lt;&lt; 7)
        /// = 129. The high bit of the second byte is ignored.
        /// </summary>
        private int ReadTypeCode() {
            var b = this.reader.ReadByte();
            if ((b & 0x80) == 0) {
                return b;
            }

            var result = b & 0x7f;

            b = this.reader.ReadByte();
            result += (b & 0x7f) << 7;

            return result;
        }
    }
}
