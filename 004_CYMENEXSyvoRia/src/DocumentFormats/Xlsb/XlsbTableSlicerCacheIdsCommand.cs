/*
 * Represents a table slicer cache id list record. Its ReadCore and WriteCore are empty, so this
 * class neither parses nor writes any payload.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbTableSlicerCacheIdsCommand : XlsbCommandBase
    {
        public override IXlsbCommand GetInstance()
        {
            return this;
        }

        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
        }

        protected override void WriteCore(BinaryWriter writer)
        {
        }
    }
}
