/*
 * Adapts the time editor's view info to a time-span editor, whose buttons appear only when at
 * least one of days, hours, minutes or seconds may be edited.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class TimeSpanEditViewInfo : TimeEditViewInfo {
        RepositoryItemTimeSpanEdit properties;
        public TimeSpanEditViewInfo(RepositoryItem item) : base(item) {
            properties = (RepositoryItemTimeSpanEdit)item;
        }
        /// <summary>
        /// The btn argument is not consulted, so all buttons are shown or hidden together.
        /// </summary>
        protected override bool CanDisplayButton(EditorButton btn) {
            return properties.AllowEditDays || properties.AllowEditHours || properties.AllowEditMinutes || properties.AllowEditSeconds;
        }
        /// <summary>
        /// True only for this exact type, so any subclass reports false.
        /// </summary>
        protected override bool IsTryGetThreadSafeFuncValid { get { return typeof(TimeSpanEditViewInfo) == GetType(); } }
    }
}
