using System.Drawing.Drawing2D;
using CYMENEX.Data;
using CYMENEX.Data.Shared;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Images;
using CYMENEX.Drawing.Text;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Controls {
    /// <inheritdoc />
    /// <summary>
    /// Contains view information on the context items of a picture editor.
    /// </summary>
    public class PictureEditContextItemsViewInfo : ContextItemCollectionViewInfo {
        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the <see cref="PictureEditContextItemsViewInfo" /> class.
        /// </summary>
        /// <param name="col">A <see cref="ContextItemCollection" /> instance that specifies the context item collection.</param>
        /// <param name="options">A <see cref="ContextItemCollectionOptions" /> instance that specifies the collection options.</param>
        /// <param name="owner">An <see cref="ISupportContextItems" /> object that owns the context items.</param>
        public PictureEditContextItemsViewInfo(ContextItemCollection col, ContextItemCollectionOptions options, ISupportContextItems owner) : base(col, options, owner) {
        }

        /// <summary>
        /// Gets the hovered context item.
        /// </summary>
        /// <returns>A <see cref="ContextItemViewInfo" /> object that specifies the hovered context item.</returns>
        protected internal ContextItemViewInfo GetHoveredItem() {
            // Returns the inherited HoverItem unchanged, with no hit testing or filtering of its
            // own. Being protected internal, it lets code in the same assembly read the hover
            // state that the base class holds.
            return HoverItem;
        }
    }
}
