/*
 * Compile-time string constants describing the assembly: the base name of its localized string
 * resources, its name and product (both built from one shared prefix), a description, and the
 * build configuration.
 */
using System.Reflection;

// ReSharper disable once CheckNamespace
internal class AssemblyRef
{
    public const string BaseResourceName = "Infragistics.Win.UltraWinCalcManager.FormulaBuilder.strings";

    /// <summary>
    /// Prefix concatenated into AssemblyName and AssemblyProduct at compile time, so changing it
    /// renames both.
    /// </summary>
    private const string AssemblyPrefix = "Fensarix";

    internal const string AssemblyName = AssemblyPrefix + ".Win.UltraWinCalcManager.v14.2.FormulaBuilder";

    internal const string AssemblyProduct = AssemblyPrefix + ".Win.UltraWinCalcManager";
    internal const string AssemblyDescriptionBase = "Infragistics UltraCalcManager component designer library";

    internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";
}
