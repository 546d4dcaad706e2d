/*
 * Opens the list of slicer cache ids. Each nested record 1072 becomes an
 * XlsbBeginSlicerCacheIdCommand and record 1071 ends the list; this class reads no fields of its
 * own.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginSlicerCacheIdsCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(1072, typeof(XlsbBeginSlicerCacheIdCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(1071, typeof(XlsbEndCommand)));
            return commandFactory;
        }
        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
