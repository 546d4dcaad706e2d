using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation;
/// <summary>
/// Represents a set of options that can be used in a range copy operation.
/// </summary>
public class RangeCopyOptions
{
    /// <summary>
    /// One shared default object. Its properties are settable, so a change made through Instance is
    /// seen by every later user of it.
    /// </summary>
    static readonly RangeCopyOptions instance = new RangeCopyOptions();

    /// <summary>
    /// Gets the instance of the <see cref="RangeCopyOptions"/> which specifies default parameters.
    /// </summary>
    public static RangeCopyOptions Instance { get { return instance; } }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:RangeCopyOptions"/> class with default property values.
    /// </summary>
    public RangeCopyOptions()
    {
        // Defaults: paste every component, respect locked worksheets, and use
        // UseExternalReferences for sheet references that are invalid after copying.
        PasteOptions = PasteSpecial.All;
        OverwriteProtectionOnLockedWorksheet = false;
        InvalidFormulaReplacementMode = FormulaReplacementMode.UseExternalReferences;
        // Each constructed instance gets its own dictionary, so mappings are not shared between
        // separately created options.
        ReferencedSheetMappings = new Dictionary<string, string>();
    }

    /// <summary>
    /// Gets or sets a conjunction of <see cref="PasteSpecial"/> values which specifies which components of the copied range should be pasted.
    /// </summary>
    public PasteSpecial PasteOptions { get; set; }
    /// <summary>
    /// Gets or sets a value indicating whether to allow overwriting of a locked worksheet range with another range.
    /// </summary>
    public bool OverwriteProtectionOnLockedWorksheet { get; set; }
    /// <summary>
    /// Gets or sets a value that specifies how to treat sheet name references which are invalid after copying.
    /// </summary>
    public FormulaReplacementMode InvalidFormulaReplacementMode { get; set; }
    /// <summary>
    /// Gets or sets the dictionary which contains worksheet references and their corresponding replacement references.
    /// </summary>
    public Dictionary<string, string> ReferencedSheetMappings { get; set; }
}
