/*
 * Provides a chainable AddSpreadsheet hook that runs the caller's setup delegate on a new, empty
 * SpreadsheetOptions and returns the same ApplicationOptions.
 */
using System;

namespace CYMENEX.AspNetCore {
    using CYMENEX.AspNetCore;
    using CYMENEX.AspNetCore.Spreadsheet;

    public static class ApplicationOptionsSpreadsheetExtensions {
        public static ApplicationOptions AddSpreadsheet(this ApplicationOptions applicationOptions, Action<SpreadsheetOptions> spreadsheetOptions) {
            spreadsheetOptions(new SpreadsheetOptions());
            return applicationOptions;
        }

    }

    public class SpreadsheetOptions {
    }
}
