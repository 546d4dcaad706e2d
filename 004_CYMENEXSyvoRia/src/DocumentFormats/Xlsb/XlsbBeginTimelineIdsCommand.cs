/*
 * Opens the list of timeline ids. Each nested record 2089 becomes an XlsbBeginTimelineIdCommand
 * and record 2088 ends the list; this class reads no fields of its own.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginTimelineIdsCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(2089, typeof(XlsbBeginTimelineIdCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(2088, typeof(XlsbEndCommand)));
            return commandFactory;
        }
        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
