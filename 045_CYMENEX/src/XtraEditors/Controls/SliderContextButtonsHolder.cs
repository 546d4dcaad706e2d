/*
 * Caches one context-button view info per slider image, so each image gets its own set of context
 * buttons. Keys hold the image through a weak reference plus its hash code, so the cache does not
 * keep images alive. On a miss, entries whose images were collected are purged, then every context
 * item of the slider is cloned, linked to its origin, and wrapped in a new view info that is
 * stored under the image. Reset drops every entry.
 */
using CYMENEX.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Controls;

public class SliderContextButtonsHolder {
    public SliderContextButtonsHolder(ImageSliderViewInfo sliderInfo) {
        Dictionary = new Dictionary<SliderContextButtonsInfo, ContextItemCollectionViewInfo>();
        InvalidKeys = new List<SliderContextButtonsInfo>();
        SliderInfo = sliderInfo;
    }
    public ContextItemCollectionViewInfo GetContextButtonsViewInfo(Image image) {
        SliderContextButtonsInfo info1 = new SliderContextButtonsInfo(image);
        ContextItemCollectionViewInfo info;
        if(Dictionary.TryGetValue(info1, out info))
            return info;
        // Dead entries are purged only on a miss, so a lookup that hits pays nothing extra.
        CheckInvalidKeys();
        ISupportContextItems owner = SliderInfo.ImageSlider;
        ContextItemCollection items = new ContextItemCollection();
        foreach(ContextItem item in owner.ContextItems) {
             ContextItem newItem = item.Clone() as ContextItem;
             // OriginItem links the per-image copy back to the slider's own item.
             newItem.OriginItem = item;
             items.Add(newItem);
        }
        items.Owner = SliderInfo.ImageSlider;
        info = new ContextItemCollectionViewInfo(items, owner.Options, owner);
        info.ScaleDpiProvider = ((CYMENEX.XtraEditors.ViewInfo.BaseControlViewInfo)(SliderInfo)).OwnerControl;
        Dictionary.Add(info1, info);
        return info;
    }

    List<SliderContextButtonsInfo> InvalidKeys { get; set; }
    void CheckInvalidKeys() {           
        // Dead keys are gathered first and removed afterwards, since removing from a Dictionary
        // while enumerating its keys throws.
        foreach(SliderContextButtonsInfo info in Dictionary.Keys) {
            if(!info.IsAlive) InvalidKeys.Add(info);
        }
        foreach(SliderContextButtonsInfo info in InvalidKeys) {
            Dictionary.Remove(info);
        }
        InvalidKeys.Clear();
    }
    internal void Reset() {
        Dictionary.Clear();
    }
    Dictionary<SliderContextButtonsInfo, ContextItemCollectionViewInfo> Dictionary { get; set; }
    ImageSliderViewInfo SliderInfo { get; set; }

    class SliderContextButtonsInfo {
        int hashCode;
        WeakReference imageRef;
        public SliderContextButtonsInfo(Image image) {
            this.imageRef = new WeakReference(image);
            // The hash is taken now because the image may be collected later; a null image throws
            // here.
            this.hashCode = image.GetHashCode();
        }
        public override int GetHashCode() {
            return this.hashCode;
        }
        public bool IsAlive { get { return this.imageRef.IsAlive; } }
        public override bool Equals(object obj) {
            if(ReferenceEquals(this, obj)) return true;
            SliderContextButtonsInfo info = obj as SliderContextButtonsInfo;
            if(info == null || info.hashCode != this.hashCode) return false;
            // A key whose image is gone equals only itself, so its entry can only be removed by
            // CheckInvalidKeys or Reset.
            return info.IsAlive && this.IsAlive;
        }
    }
}
