/*
 * Opens an auto-sort scope inside a pivot field record and points the builder's current pivot area
 * at that field's sort area. Its factory accepts only a pivot-rule begin record and the matching
 * auto-sort-scope end record.
 */
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using SR = CYMENEX.SyvoRia.Localization.SyvoRiaStringId;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBeginAutoSortScopeCommand : XlsbBeginCommand {
        protected override XlsbCommandFactory CreateFactory() {
            XlsbCommandFactory factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtBeginPivotRule, typeof(XlsbBeginPivotRuleCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtEndAutoSortScope, typeof(XlsbEndCommand)));
            return factory;
        }
        public override void Initialize(XlsbContentBuilder contentBuilder) {
            // Depends on CurrentPivotField, which the pivot field command's Initialize assigns.
            // Records read inside this scope then see the sort area as CurrentPivotArea.
            contentBuilder.CurrentPivotArea = contentBuilder.CurrentPivotField.SortArea;
        }
        public override IXlsbCommand GetInstance() {
            return this;
        }
    }
}
