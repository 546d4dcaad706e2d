/*
 * Supplies list data by first resolving DataSource and DataMember through its own DataContext.
 * When that yields nothing, it falls back to the base OfficeDataController lookup. The context
 * lives as long as the controller and is released on Dispose.
 */
using System.Collections;
using CYMENEX.Data.Browsing;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
    public class RichDataController : OfficeDataController {
        DataContext context;
        public RichDataController() {
            context = new DataContext();
        }
        protected override System.Collections.IList GetListSource() {
            IList result = GetListSourceByContext();
            if(result != null)
                return result;
            return base.GetListSource();
        }
        /// <summary>
        /// Any exception from the context lookup is swallowed and leaves a null result, so
        /// GetListSource falls back to the base lookup.
        /// </summary>
        IList GetListSourceByContext() {
            DataBrowser browser = null;
            try {
                browser = this.context[DataSource, DataMember];
            }
            catch {
            }
            object value = browser?.GetValue();
            return value != null ? GetListSource(value) : null;
        }
        public override void Dispose() {
            base.Dispose();
            if (this.context != null) {
                this.context.Dispose();
                this.context = null;
            }
        }
    }
}
