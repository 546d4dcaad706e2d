/*
 * Fluent setter for a shared ConfirmOnLosingChangesSettings: each call writes straight into that
 * object and returns the same builder, and only this assembly can construct one.
 */
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.Office {

    public class ConfirmOnLosingChangesBuilder {
        protected ConfirmOnLosingChangesSettings Settings { get; }

        internal ConfirmOnLosingChangesBuilder(ConfirmOnLosingChangesSettings settings) {
            Settings = settings;
        }

        public ConfirmOnLosingChangesBuilder Enabled(bool value) {
            Settings.Enabled = value;
            return this;
        }

        public ConfirmOnLosingChangesBuilder Message(string value) {
            Settings.Message = value;
            return this;
        }
    }
}
