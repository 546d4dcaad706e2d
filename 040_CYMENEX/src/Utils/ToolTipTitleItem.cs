/*
 * A tooltip item that identifies itself as a title, creates a view-info object bound to itself,
 * and can produce new blank instances of its own type.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using CYMENEX.Utils.ViewInfo;

namespace CYMENEX.Utils {
    [Serializable, TypeConverter(typeof(ToolTipTypeConverter))]
    public class ToolTipTitleItem : ToolTipItem {
        public ToolTipTitleItem() {}
        protected internal override ViewInfo.BaseToolTipItemViewInfo CreateViewInfo() {
            return new ToolTipTitleItemViewInfo(this);
        }
        /// <summary>
        /// Returns a fresh, empty title item; none of this item's state is carried over.
        /// </summary>
        protected internal override BaseToolTipItem CreateInstance() {
            return new ToolTipTitleItem();
        }
        protected override ToolTipItemType GetItemType() {
            return ToolTipItemType.Title;
        }
        /// <summary>
        /// Deserialization constructor; the base class reads all stored state.
        /// </summary>
        ToolTipTitleItem(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
