// ReSharper disable once CheckNamespace
internal class ResourceCustomizerLocator
{
    /// <summary>
    /// One instance shared by the whole assembly, created once at type initialization.
    /// </summary>
    internal static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
}
