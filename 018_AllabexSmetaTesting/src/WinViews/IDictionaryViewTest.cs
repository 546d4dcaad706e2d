/*
 * Contract for dictionary views: an Opened flag plus a parameterless Execute action.
 */
using Infragistics.Win.UltraWinGrid;
using Allabex.Core.Testing.WinViews;

namespace Allabex.Smeta.Testing.WinViews
{
    public interface IDictionaryViewTest
    {
        bool Opened { get; }

        void Execute();
    }
}
