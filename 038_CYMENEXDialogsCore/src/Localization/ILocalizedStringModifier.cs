/*
 * Transforms a localized string and returns the changed text.
 */
namespace CYMENEX.Dialogs.Core.Localization
{
    internal interface ILocalizedStringModifier
    {
        string Modify(string str);
    }
}
