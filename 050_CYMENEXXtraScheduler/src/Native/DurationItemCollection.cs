/*
 * Item list for a duration editor that shows TimeSpan items as human-readable text and leaves
 * other items to the base formatting.
 */
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.UI;
using System;
namespace CYMENEX.XtraScheduler.Native {
	#region DurationItemCollection
	public class DurationItemCollection : ComboBoxItemCollection {
		public DurationItemCollection(RepositoryItemDuration properties) : base(properties) {
		}
		new public RepositoryItemDuration Properties { get { return (RepositoryItemDuration)base.Properties; } }
		public override string GetItemDescription(object item) {
			if (item is TimeSpan) {
				TimeSpan timeSpan = (TimeSpan)item;
				// TimeSpan.MinValue marks the empty item and gets the localized none text only
				// while ShowEmptyItem is on; otherwise it is formatted like any other span.
				if (timeSpan == TimeSpan.MinValue && Properties.ShowEmptyItem)
					return SchedulerLocalizer.GetString(SchedulerStringId.DurationListBoxNoneItem);
				return HumanReadableTimeSpanHelper.ToString(timeSpan);
			}
			return base.GetItemDescription(item);
		}
	}
	#endregion
}
