/*
 * Builds the default details-view columns: Name, DateModified, TypeName and Size. The dates go
 * through DateFormatter and the nullable long sizes through SizeFormatter.
 */
using System;
using System.Drawing;
using CYMENEX.Data;
using CYMENEX.Dialogs.Core.Localization;
using CYMENEX.Dialogs.Core.PropertiesSystem;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
	internal sealed class ListViewDefaultColumnInfoProvider : BaseColumnInfoProvider
	{
		public ListViewDefaultColumnInfoProvider()
		{
			// Built separately so that the same instance can be the first visible column, the
			// rename target and the initial sort key.
			ColumnInfo nameColumnInfo = new ColumnInfo(
				PredefinedProperties.ItemNameDisplay,
				"Name",
				DialogsLocalizer.GetString(DialogsStringId.DetailsView_NameColumnCaption),
				typeof(string), 
				null,
				false);

			ColumnInfo[] columnInfoArray = new[]
			{
				nameColumnInfo,
				new ColumnInfo(
					PredefinedProperties.DateModified, 
					"DateModified",
					DialogsLocalizer.GetString(DialogsStringId.DetailsView_DateModifiedColumnCaption),
					typeof(DateTime), 
					new DateFormatter()),
				new ColumnInfo(
					PredefinedProperties.ItemType, 
					"TypeName",
					DialogsLocalizer.GetString(DialogsStringId.DetailsView_TypeColumnCaption)),
				new ColumnInfo(
					PredefinedProperties.Size, 
					"Size",
					DialogsLocalizer.GetString(DialogsStringId.DetailsView_SizeColumnCaption),
					typeof(long?),
					new SizeFormatter()),
			};
			
			this.VisibleColumns = columnInfoArray;
			this.RenameColumn = nameColumnInfo;

			// The sort entry starts with order None, so the name column is the sort key but no
			// direction is applied yet.
			this.SortInfoList.Add(new SortInfo(nameColumnInfo, ColumnSortOrder.None));
		}
	}
}
