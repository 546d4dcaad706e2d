/*
 * Assembly-level attribute whose registration hook calls SpreadsheetWorkSession.RegisterInFactory,
 * so spreadsheet work sessions are registered with the shared work-session factory.
 */
using System;
using CYMENEX.Web.Office.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    [AttributeUsage(AttributeTargets.Assembly)]
    public class SpreadsheetWorkSessionRegistrationAttribute : WorkSessionRegistrationAttributeBase {
        protected override void RegisterWorkSessionFactory() {
            SpreadsheetWorkSession.RegisterInFactory();
        }
    }
}
