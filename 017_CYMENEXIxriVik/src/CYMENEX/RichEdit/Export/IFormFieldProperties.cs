/*
 * Declares read-only form-field metadata: name, entry and exit macros, help and status text, the
 * enabled flag and calculate-on-exit.
 */
namespace CYMENEX.RichEdit.Export {
    public interface IFormFieldProperties {
        string Name { get; }
        string EntryMacro { get; }
        string ExitMacro { get; }
        string HelpText { get; }
        string StatusText { get; }
        bool Enabled { get; }
        bool CalculateOnExit { get; }
    }
}
