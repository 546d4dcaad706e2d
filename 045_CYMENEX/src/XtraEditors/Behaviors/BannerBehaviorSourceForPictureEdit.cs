/*
 * Adapts a PictureEdit to the banner behavior: Register tells BehaviorManager how to wrap each
 * PictureEdit, and the behavior reads the current picture through SourceImages and writes the
 * picture to show through Image. Dispose drops the editor reference, after which writes to Image
 * are ignored.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Behaviors {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class BannerBehaviorSourceForPictureEdit : IBannerBehaviorSource {
        private PictureEdit source;
        private List<Image> sourceImages;

        public static void Register() {
            BehaviorManager.Register<PictureEdit, BannerBehavior, BannerBehaviorSourceForPictureEdit>(source => new BannerBehaviorSourceForPictureEdit(source));
        }

        public BannerBehaviorSourceForPictureEdit(PictureEdit source) {
            this.source = source;
        }
        void IDisposable.Dispose() {
            this.source = null;

            GC.SuppressFinalize(this);
        }

        Image IBannerBehaviorSource.Image {
            set {
                if(source == null)
                    return;
                source.Image = value;
            }
        }
        IEnumerable<Image> IBannerBehaviorSource.SourceImages {
            get {
                // The list is built on first read and then cached, so it keeps the editor's image
                // from that moment; an editor with no image gives an empty list.
                if(sourceImages == null) {
                    sourceImages = new List<Image>();
                    if (source.Image != null)
                        sourceImages.Add(source.Image);
                }
                return sourceImages;
            }
        }
    }
}
