/*
 * Command factory service for WebSpreadsheetControl that passes the control to the base service
 * and fills the constructor table with only the base service's entries.
 */
using System;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.SyvoRia;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class WebFormsSpreadsheetCommandFactoryService : SpreadsheetCommandFactoryService {
        readonly static Type[] constructorParametersInterface = new Type[] { typeof(WebSpreadsheetControl) };

        public WebFormsSpreadsheetCommandFactoryService(WebSpreadsheetControl control) : base(control) { }
        protected internal override void PopulateConstructorTable(SpreadsheetCommandConstructorTable table) {
            base.PopulateConstructorTable(table);
        }
    }
}
