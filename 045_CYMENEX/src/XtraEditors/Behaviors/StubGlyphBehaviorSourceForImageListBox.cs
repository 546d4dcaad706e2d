/*
 * Lets a stub glyph behavior supply generated images for an image list box. Subscribing to
 * StubGlyph hooks the draw, item list and style events, plus DPI change events when per-monitor
 * DPI is active, and then builds an image collection straight away. UpdateImageCollection asks the
 * handlers for one image per item and replaces the box's ImageList. In bound mode, Source_DrawItem
 * instead asks for an image for each drawn item and paints it over the default drawing.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Behaviors {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using CYMENEX.Utils.DPI;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.ViewInfo;

    public class StubGlyphBehaviorSourceForImageListBox : IStubGlyphBehaviorSource {
        protected ImageListBoxControl source;

        public static void Register() {
            BehaviorManager.Register<ImageListBoxControl, StubGlyphBehavior, StubGlyphBehaviorSourceForImageListBox>(source => new StubGlyphBehaviorSourceForImageListBox(source));
        }
        public static void Suppress(Type componentType) {
            BehaviorManager.Suppress(componentType, typeof(StubGlyphBehaviorSourceForImageListBox));
        }

        protected StubGlyphBehaviorSourceForImageListBox(ImageListBoxControl source) {
            // The handler is stored in a field so that the same delegate instance is passed to
            // both the add and the remove of the DPI event.
            this.LookAndFeel_StyleChangedHandlerRef = new EventHandler(LookAndFeel_StyleChanged);

            this.source = source;
        }
        void IDisposable.Dispose() {
            InternalEvent = null;
            this.source = null;

            GC.SuppressFinalize(this);
        }

        event EventHandler<StubGlyphEventArgs> IStubGlyphBehaviorSource.StubGlyph {
            add {
                source.DrawItem += Source_DrawItem;
                source.Items.ListChanged += Items_CollectionChanged;
                source.LookAndFeel.StyleChanged += LookAndFeel_StyleChanged;
                if(DpiAwarenessHelper.Default.IsPerMonitor()) {
                    DpiUtilities.Default.AddDpiChangedBeforeParentEventHandler(source, LookAndFeel_StyleChangedHandlerRef);
                }
                // The handler is added before the rebuild, because UpdateImageCollection does
                // nothing while InternalEvent is empty.
                InternalEvent += value;

                UpdateImageCollection(source);
            }
            remove {
                source.DrawItem -= Source_DrawItem;
                source.Items.ListChanged -= Items_CollectionChanged;
                source.LookAndFeel.StyleChanged -= LookAndFeel_StyleChanged;
                if(DpiAwarenessHelper.Default.IsPerMonitor()) {
                    DpiUtilities.Default.RemoveDpiChangedBeforeParentEventHandler(source, LookAndFeel_StyleChangedHandlerRef);
                }
                InternalEvent -= value;
            }
        }

        private void Source_DrawItem(object sender, ListBoxDrawItemEventArgs e) {
            // Outside bound mode the default drawing is left untouched.
            if(!source.IsBoundMode)
                return;

            ImageListBoxViewInfo.ImageItemInfo imageItemInfo = e.GetItemInfo() as ImageListBoxViewInfo.ImageItemInfo;
            if(imageItemInfo == null)
                return;

            // Default drawing runs first and Handled is set, then the glyph for the item text is
            // painted over the item's image area.
            e.DefaultDraw();
            e.Handled = true;

            Image imageToDraw = null;
            // The handler hands back its image through the callback, which stores it in the local
            // variable.
            InternalEvent(null, new StubGlyphEventArgs(image => imageToDraw = image, source.LookAndFeel, imageItemInfo.Text, source.ScaleDPI));
            if(imageToDraw != null) {
                e.Cache.DrawImage(imageToDraw, imageItemInfo.ImageRect);
            }
        }

        private event EventHandler<StubGlyphEventArgs> InternalEvent;
        private void Items_CollectionChanged(object sender, System.ComponentModel.ListChangedEventArgs e) {
            UpdateImageCollection(source);
        }
        private void LookAndFeel_StyleChanged(object sender, EventArgs e) {
            UpdateImageCollection(source);
        }

        private void UpdateImageCollection(ImageListBoxControl imageListBoxEdit) {
            if(InternalEvent == null)
                return;

            ImageCollection collection = new ImageCollection();
            Image fakeImageToSize = null;
            // A probe glyph for a sample text sets the collection's image size. If no image comes
            // back, the collection keeps its default size.
            InternalEvent(imageListBoxEdit, new StubGlyphEventArgs(image => fakeImageToSize = image, imageListBoxEdit.LookAndFeel, "A", imageListBoxEdit.ScaleDPI));
            if(fakeImageToSize != null)
                collection.ImageSize = fakeImageToSize.Size;
            imageListBoxEdit.ImageList = collection;
            foreach(ImageListBoxItem item in imageListBoxEdit.Items) {
                if(item == null)
                    continue;

                InternalEvent(imageListBoxEdit, new StubGlyphEventArgs(image => collection.Images.Add(image), imageListBoxEdit.LookAndFeel, (item.Value ?? string.Empty).ToString(), imageListBoxEdit.ScaleDPI));
                // The index points at the last image added. If the handler adds none for an item,
                // the item takes the previous image, or -1 when none was added yet; for example,
                // with two images added and none for this item, its index is 1.
                item.ImageIndex = collection.Images.Count - 1;
            }
        }
        #region Event Handler Portability support
        private readonly EventHandler LookAndFeel_StyleChangedHandlerRef;
        #endregion
    }
}
