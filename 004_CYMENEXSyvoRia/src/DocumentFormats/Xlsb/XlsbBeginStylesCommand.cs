/*
 * Handles the header record of a block of cell-style records. ReadCore reads the style count as an
 * unsigned 32-bit value and checks it against 1..65430, and WriteCore writes it back as unsigned.
 * CreateFactory maps record id 48 to XlsbStyleCommand and id 620 to XlsbEndCommand. Execute adds
 * nothing to the document model.
 */
using System;
using System.IO;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBeginStylesCommand : XlsbBeginCommand {
        protected override XlsbCommandFactory CreateFactory()
        {
            var factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(48, typeof(XlsbStyleCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(620, typeof(XlsbEndCommand)));

            return factory;
        }
        public int StylesCount { get; set; }

        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) 
        {
            // A stored value above int.MaxValue turns negative in this cast and so falls outside
            // the 1..65430 range handed to CheckParameterBounds.
            StylesCount = (int)reader.ReadUInt32();
            CheckParameterBounds(StylesCount, 1, 65430,
                                 "stylesheets", "styles count");
        }
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            return XlsbCommandReturnCode.None;
        }
        protected override void WriteCore(BinaryWriter writer) {
            writer.Write((System.UInt32)StylesCount);
        }
        /// <summary>
        /// Four bytes, for the one UInt32 count.
        /// </summary>
        protected override Int32 GetSize()
        {
            return 4;
        }
        public override IXlsbCommand GetInstance() {
            return this;
        }
    }
}
