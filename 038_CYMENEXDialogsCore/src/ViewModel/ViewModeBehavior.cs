namespace CYMENEX.Dialogs.Core.ViewModel
{
    /// <summary>
    /// Policy for choosing a view mode: the default, or a predefined one.
    /// </summary>
    public enum ViewModeBehavior
    {
        Default,
        AlwaysUsePredefined,
        UsePredefinedIfOriginNotReaded
    }
}
