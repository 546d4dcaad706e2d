/*
 * Generates placeholder glyphs for ImageComboBoxEdit items through StubGlyphBehavior. Adding a
 * StubGlyph handler hooks item-collection changes, look-and-feel changes and, on per-monitor DPI
 * setups, DPI changes, then rebuilds the glyphs at once. Each of these changes builds a new image
 * collection by asking the handlers for one sizing glyph and one glyph per item. The item image
 * indexes point into that collection, which becomes the editor's LargeImages.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using CYMENEX.Utils.DPI;
    using CYMENEX.XtraEditors.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;

    public class StubGlyphBehaviorSourceForImageComboBox : IStubGlyphBehaviorSource {
        protected ImageComboBoxEdit source;
        protected StubGlyphBehaviorSourceForImageComboBox(ImageComboBoxEdit source) {
            this.source = source;
        }
        event EventHandler<StubGlyphEventArgs> IStubGlyphBehaviorSource.StubGlyph {
            add {
                source.Properties.Items.CollectionChanged += Items_CollectionChanged;
                source.LookAndFeel.StyleChanged += LookAndFeel_StyleChanged;
                if(DpiAwarenessHelper.Default.IsPerMonitor()) {
                    DpiUtilities.Default.AddDpiChangedBeforeParentEventHandler(source, new EventHandler(LookAndFeel_StyleChanged));
                }
                InternalEvent += value;
                UpdateImageCollection(source);
            }
            remove {
                source.Properties.Items.CollectionChanged -= Items_CollectionChanged;
                source.LookAndFeel.StyleChanged -= LookAndFeel_StyleChanged;
                if(DpiAwarenessHelper.Default.IsPerMonitor()) {
                    // A new delegate for the same method and target compares equal, so this call
                    // removes the handler added above.
                    DpiUtilities.Default.RemoveDpiChangedBeforeParentEventHandler(source, new EventHandler(LookAndFeel_StyleChanged));
                }
                InternalEvent -= value;
            }
        }
        event EventHandler<StubGlyphEventArgs> InternalEvent;
        void IDisposable.Dispose() {
            if(this.source != null) {
                OnDisposing();
            }
            this.source = null;
            GC.SuppressFinalize(this);
        }
        void Items_CollectionChanged(object sender, CollectionChangeEventArgs e) {
            UpdateImageCollection(source);
        }
        void LookAndFeel_StyleChanged(object sender, EventArgs e) {
            UpdateImageCollection(source);
        }
        void UpdateImageCollection(ImageComboBoxEdit imageComboBoxEdit) {
            // Without subscribers nothing is rebuilt and the current images stay in place.
            if(InternalEvent == null) return;
            ImageCollection imageCollection = new ImageCollection();
            Image fakeImageToSize = null;
            // This first request, with the text "A", only captures the returned image to size the
            // collection; that image is not added.
            InternalEvent(imageComboBoxEdit, new StubGlyphEventArgs((image) => fakeImageToSize = image, imageComboBoxEdit.LookAndFeel, "A", imageComboBoxEdit.ScaleDPI));
            if(fakeImageToSize != null) {
                imageCollection.ImageSize = fakeImageToSize.Size;
            }
            imageComboBoxEdit.Properties.LargeImages = imageCollection;
            foreach(ImageComboBoxItem item in imageComboBoxEdit.Properties.Items) {
                if(item == null) continue;
                // A null item value is rendered from an empty string.
                InternalEvent(imageComboBoxEdit, new StubGlyphEventArgs((image) => imageCollection.Images.Add(image), imageComboBoxEdit.LookAndFeel, item.Value != null ? item.Value.ToString() : string.Empty, imageComboBoxEdit.ScaleDPI));
                // The index points at the last image in the collection, so it matches this item
                // only if the handler added one. For example, the first item that adds an image
                // gets 0, while an item whose handler adds none reuses the previous index, or -1
                // if no image has been added yet.
                item.ImageIndex = imageCollection.Images.Count - 1;
            }
        }

        protected virtual void OnDisposing() { }

        public static void Register() {
            BehaviorManager.Register<ImageComboBoxEdit, StubGlyphBehavior, StubGlyphBehaviorSourceForImageComboBox>((ImageComboBoxEdit source) => {
                return new StubGlyphBehaviorSourceForImageComboBox(source);
            });
        }
        public static void Suppress(Type componentType) {
            BehaviorManager.Suppress(componentType, typeof(StubGlyphBehaviorSourceForImageComboBox));
        }
    }
}
