/*
 * Lets a provider replace an editor's display text while it is animated.
 */
namespace CYMENEX.XtraEditors.ViewInfo
{
    public interface IAnimatedDisplayStringProvider
    {
        string GetDisplayString(string editorDisplayText);
    }
}
