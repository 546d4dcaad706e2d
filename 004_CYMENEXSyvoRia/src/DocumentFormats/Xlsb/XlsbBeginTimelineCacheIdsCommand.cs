/*
 * Opens the list of timeline cache ids. Each nested record 2085 becomes an
 * XlsbBeginTimelineCacheIdCommand and record 2084 ends the list; this class reads no fields of its
 * own.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginTimelineCacheIdsCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(2085, typeof(XlsbBeginTimelineCacheIdCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(2084, typeof(XlsbEndCommand)));
            return commandFactory;
        }
        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
