/*
 * Adds a hover-checked image slot on top of the rating context button image options. The
 * collection creates the ItemHoverChecked options and reports changes to its Image under the name
 * HoverCheckedGlyph. The options class reads and writes HoverCheckedImage through that collection.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using System.Drawing;

namespace CYMENEX.Utils
{
    #region Glyph
    public class CheckContextButtonImageOptionsCollection : RatingContextButtonImageOptionsCollection
    {
        protected override string ConvertPropertyName(ImageOptionsCollectionItemChangedEventArgs e)
        {
            // Every other change, including other properties of ItemHoverChecked, keeps the base
            // class name mapping.
            if (e.ImageOptions == ItemHoverChecked && e.PropertyName == "Image") return "HoverCheckedGlyph";
            return base.ConvertPropertyName(e);
        }
        public CheckContextButtonImageOptionsCollection(IContextItemChanged owner)
            : base(owner)
        {
            itemHoverChecked = CreateImageOptions("ItemHoverChecked");
        }
        ImageOptions itemHoverChecked;
        [Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageOptions ItemHoverChecked
        {
            get { return itemHoverChecked; }
        }
        /// <summary>
        /// The designer finds the ShouldSerialize and Reset methods by name through reflection,
        /// which decides whether the nested options are persisted.
        /// </summary>
        bool ShouldSerializeItemHoverChecked() { return ItemHoverChecked.ShouldSerialize(); }
        void ResetItemHoverChecked() { ItemHoverChecked.Reset(); }
    }
    public class CheckContextButtonImageOptions : RatingContextButtonImageOptions
    {
        public CheckContextButtonImageOptions(CheckContextButtonImageOptionsCollection collection)
            : base(collection)
        {
        }
        protected CheckContextButtonImageOptionsCollection Collection
        {
            // The as-cast yields null when the base collection is another type, and
            // HoverCheckedImage would then throw.
            get { return base.Collection as CheckContextButtonImageOptionsCollection; }
        }
        [DXCategory("Appearance"), DefaultValue(null), Description(""), Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
        public Image HoverCheckedImage
        {
            get { return Collection.ItemHoverChecked.Image; }
            set { Collection.ItemHoverChecked.Image = value; }
        }
    }
    #endregion
}
