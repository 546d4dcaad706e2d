/*
 * A caption tied to a picture-edit repository item that passes each of its own change
 * notifications on to that item.
 */
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
    public class PictureEditCaption : Caption
    {
        private RepositoryItemPictureEdit owner;

        public PictureEditCaption(RepositoryItemPictureEdit owner)
        {
            this.owner = owner;
        }
        protected internal RepositoryItemPictureEdit Owner { get { return owner; } }

        protected override void OnChanged()
        {
            base.OnChanged();
            // This runs after base.OnChanged, so the owner's property-change handling follows the
            // caption's own.
            this.Owner.OnPropertiesChangedCore();
        }
    }
}
