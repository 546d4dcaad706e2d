/*
 * Builds the tree view's only column, the name column, which is also its rename target and its
 * initial sort key.
 */
using CYMENEX.Data;
using CYMENEX.Dialogs.Core.Localization;
using CYMENEX.Dialogs.Core.PropertiesSystem;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
	internal sealed class TreeViewDefaultColumnInfoProvider : BaseColumnInfoProvider
	{
		public TreeViewDefaultColumnInfoProvider()
		{
			// The three-argument overload supplies no value type or formatter.
			ColumnInfo nameColumnInfo = new ColumnInfo(
				PredefinedProperties.ItemNameDisplay,
				"Name",
				DialogsLocalizer.GetString(DialogsStringId.DetailsView_NameColumnCaption));

			ColumnInfo[] columnInfoArray = new[]
			{
				nameColumnInfo,
			};

			this.VisibleColumns = columnInfoArray;
			this.RenameColumn = nameColumnInfo;

			// Order None: the column is the sort key but no direction is set yet.
			this.SortInfoList.Add(new SortInfo(nameColumnInfo, ColumnSortOrder.None));
		}
	}
}
