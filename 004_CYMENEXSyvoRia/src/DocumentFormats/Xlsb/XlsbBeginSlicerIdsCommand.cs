/*
 * Opens the list of slicer ids. Each nested record 1081 becomes an XlsbBeginSlicerIdCommand and
 * record 1080 ends the list; this class reads no fields of its own.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginSlicerIdsCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(1081, typeof(XlsbBeginSlicerIdCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(1080, typeof(XlsbEndCommand)));
            return commandFactory;
        }
        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
