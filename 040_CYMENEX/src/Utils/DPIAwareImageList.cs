/*
 * Two owned collections: DefaultImageList holds default images and hands its owner to each item
 * and to that item's variant list, while DPIAwareImageList holds DPI variants and passes its own
 * owner to them. Adding or removing an item sets or clears both its owner and its back-reference
 * to the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.Utils {
    [ListBindable(false)]
    [Editor("CYMENEX.Utils.Design.DPIAwareImageCollectionEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
    public class DefaultImageList : XtraCollection<DefaultImage> {
        readonly IDPIAwareImageOwner owner;

        public DefaultImageList(IDPIAwareImageOwner owner) {
            this.owner = owner;
        }

        /// <summary>
        /// Merges default images with their nested variant lists into one list; the default owner
        /// derives image IDs from positions in it.
        /// </summary>
        public IList<DPIAwareImageBase> Flatten() { return this.Flatten<DPIAwareImageBase>(x => ((DefaultImage)x).ImageList).ToList(); }

        protected override void SetOwner(DefaultImage item) {
            item.Owner = item.ImageList.Owner = owner;
            item.SetOwnerCollection(this);
        }
        protected override void ResetOwner(DefaultImage item) {
            item.Owner = item.ImageList.Owner = null;
            item.ResetOwnerCollection();
        }
    }

    public class DPIAwareImageList : XtraCollection<DPIAwareImage> {
        IDPIAwareImageOwner owner;

        public DPIAwareImageList() { }
        public DPIAwareImageList(IList<DPIAwareImage> list) : base(list) { }

        internal Image GetImageOfSize(Size size) {
            return this.Find(x => x.Size.Equals(size), x => x.Image);
        }

        internal IDPIAwareImageOwner Owner {
            get { return owner; }
            set {
                owner = value;
                // Reassigning the owner updates every current item, so items added earlier stay in
                // step with the list.
                this.ForEach(x => x.Owner = Owner);
            }
        }

        protected override void SetOwner(DPIAwareImage item) {
            item.Owner = Owner;
            item.SetOwnerCollection(this);
        }
        protected override void ResetOwner(DPIAwareImage item) {
            item.Owner = null;
            item.ResetOwnerCollection();
        }
    }
}
