/*
 * Adds Spreadsheet entry points to BuilderFactory: each creates a SpreadsheetBuilder over the
 * factory's HtmlHelper, and the named overload then applies Name to that new builder.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace CYMENEX.AspNetCore {
    using CYMENEX.AspNetCore;
    using CYMENEX.AspNetCore.Spreadsheet;
    using CYMENEX.Spreadsheet;
    using CYMENEX.SyvoRia;
    using CYMENEX.Web.Office;

    public static class BuilderFactorySpreadsheetExtensions {
        public static SpreadsheetBuilder Spreadsheet(this BuilderFactory builderFactory)
        {
            return new SpreadsheetBuilder(builderFactory.HtmlHelper);
        }

        public static SpreadsheetBuilder Spreadsheet(this BuilderFactory builderFactory, string name)
        {
            // Goes through the parameterless overload, so both entry points build from the same
            // HtmlHelper.
            return builderFactory.Spreadsheet().Name(name);
        }
    }
}
