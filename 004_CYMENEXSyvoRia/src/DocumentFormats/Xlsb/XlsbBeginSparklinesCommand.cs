/*
 * Opens the list of sparklines inside a group. Each nested BrtSparkline record becomes an
 * XlsbSparklineCommand and BrtEndSparklines ends the list; this class adds no fields or import
 * logic of its own.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginSparklinesCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo((int)RecordType.BrtSparkline, typeof(XlsbSparklineCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo((int)RecordType.BrtEndSparklines, typeof(XlsbEndCommand)));
            return commandFactory;
        }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
