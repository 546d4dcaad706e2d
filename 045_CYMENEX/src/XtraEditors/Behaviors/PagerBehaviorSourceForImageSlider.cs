/*
 * Exposes an ImageSlider to PagerBehavior by handing the slider itself to the behavior as its
 * page-navigation client. Register gives the behavior manager a factory for this source. After
 * Dispose the stored slider is cleared and PagerClient returns null.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using CYMENEX.XtraEditors.Controls;
    using System;
    using System.ComponentModel;

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class PagerBehaviorSourceForImageSlider : IPagerBehaviorSource {
        ImageSlider source;
        public static void Register() {
            BehaviorManager.Register<ImageSlider, PagerBehavior, PagerBehaviorSourceForImageSlider>((ImageSlider source) => {
                return new PagerBehaviorSourceForImageSlider(source);
            });
        }
        public PagerBehaviorSourceForImageSlider(ImageSlider source) {
            this.source = source;
        }
        void IDisposable.Dispose() {
            this.source = null;
            GC.SuppressFinalize(this);
        }
        Utils.ISupportPageNavigation IPagerBehaviorSource.PagerClient { get { return this.source; } }
    }
}
