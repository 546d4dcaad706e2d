/*
 * Exposes a TileControl to PagerBehavior by handing the control itself over as the page-navigation
 * client. Register supplies a factory for the behavior manager. Once disposed, the stored control
 * is cleared and PagerClient returns null.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using System;
    using System.ComponentModel;

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class PagerBehaviorSourceForTileControl : IPagerBehaviorSource {
        TileControl source;
        public static void Register() {
            BehaviorManager.Register<TileControl, PagerBehavior, PagerBehaviorSourceForTileControl>((TileControl source) => {
                return new PagerBehaviorSourceForTileControl(source);
            });
        }
        public PagerBehaviorSourceForTileControl(TileControl source) {
            this.source = source;
        }
        void IDisposable.Dispose() {
            this.source = null;
            GC.SuppressFinalize(this);
        }
        Utils.ISupportPageNavigation IPagerBehaviorSource.PagerClient { get { return this.source; } }
    }
}
