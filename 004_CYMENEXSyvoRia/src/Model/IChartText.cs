/*
 * Declares chart text and its owners. IChartText has only read-only properties, so changes come
 * through methods: TryReplaceText returns a bool, and CloneTo yields a text for a given parent
 * chart. It also receives range insertion, range removal and sheet removal notifications. Owners
 * expose a settable Text plus SetTextCore, and the Ex owner adds text properties.
 */
#region Using Directives
using System;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.ExcelInterop.VBA;
using CYMENEX.SyvoRia.Model.Charts;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Model.Internal;
using CYMENEX.SyvoRia.Utils;
#endregion
namespace CYMENEX.SyvoRia.Model {
	public interface IChartText : IEquatable<IChartText> {
		ChartTextType TextType { get; }
		ChartAutoTextType AutoTextType { get; }
		IChartBase Parent { get; }
		string PlainText { get; }
		string[] Lines { get; }
		IChartText CloneTo(IChartBase parent);
		void Visit(IChartTextVisitor visitor);
		bool CheckUpdates(DataLabelNumberFormat dataLabelFormat);
		void OnRangeInserting(InsertRangeNotificationContext context);
		void OnRangeRemoving(RemoveRangeNotificationContext context);
		void OnSheetRemoving(SheetRemovedFormulaWalker visitor);
		bool TryReplaceText(string text);
	}
	public interface IChartTextOwner {
		IChartText Text { get; set; }
		IChartBase Parent { get; }
		void SetTextCore(IChartText value);
	}
	public interface IChartTextOwnerEx : IChartTextOwner {
		TextProperties TextProperties { get; }
	}
}
