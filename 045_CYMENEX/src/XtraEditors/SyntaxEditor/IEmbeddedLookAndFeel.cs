/*
 * Exposes the active skin name, look and feel, and extended skin provider;
 * EditorBrowsableState.Never hides the interface from code completion.
 */
using System.ComponentModel;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IEmbeddedLookAndFeel
    {
        string ActiveSkinName { get; }
        UserLookAndFeel ActiveLookAndFeel { get; }
        ISkinProviderEx SkinProviderEx { get; }
    }
}
