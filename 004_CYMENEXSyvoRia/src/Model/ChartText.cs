/*
 * Models chart text in four forms: shared parentless singletons for no text and auto text, a
 * mutable plain-text value owned by a chart object, and a fixed axis-title placeholder.
 * ChartTextBase funnels every PlainText assignment through GetPlainText and SetPlainText,
 * normalizing null to empty and skipping unchanged values. ChartPlainText implements the setter by
 * recording a history item in the parent's DocumentModel and executing it. SetPlainTextCore stores
 * the text directly and invalidates the parent.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Formulas;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartText : IChartText, IEquatable<IChartText> {
		/// <summary>
		/// Both singletons are shared and never copied; CloneTo hands them back, so their Parent is
		/// always null.
		/// </summary>
		public static IChartText Empty { get; } = new ChartText(ChartTextType.None);
		public static IChartText Auto { get; } = new ChartText(ChartTextType.Auto);
		ChartText(ChartTextType textType) {
			this.TextType = textType;
		}
		#region IChartText Members
		public ChartTextType TextType { get; }
		/// <summary>
		/// Auto maps to Other; any other type, including None, maps to None.
		/// </summary>
		public ChartAutoTextType AutoTextType { get { return TextType == ChartTextType.Auto ? ChartAutoTextType.Other : ChartAutoTextType.None; } }
		public IChartBase Parent { get { return null; } }
		public string PlainText { get { return String.Empty; } }
		public string[] Lines { get { return EmptyArray<string>.Instance; } }
		/// <summary>
		/// Compares TextType only, so ChartText.Auto equals AxisTitleAutoText.Instance, whose
		/// TextType is also Auto.
		/// </summary>
		public bool Equals(IChartText value) {
			if (value == null)
				return false;
			return TextType == value.TextType;
		}
		public IChartText CloneTo(IChartBase parent) {
			// The parent argument is ignored because the result is one of the parentless
			// singletons.
			return TextType == ChartTextType.Auto ? Auto : Empty;
		}
		public void Visit(IChartTextVisitor visitor) { visitor.Visit(this); }
		public bool CheckUpdates(DataLabelNumberFormat dataLabelFormat) { return false; }
		public bool TryReplaceText(string text) { return false; }
		#endregion
		public void OnRangeInserting(InsertRangeNotificationContext context) {
		}
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
		}
		public void OnSheetRemoving(SheetRemovedFormulaWalker visitor) {
		}
	}
	#region ChartTextBase
	public abstract class ChartTextBase : ISpreadsheetChildObject {
		protected ChartTextBase(IChartBase parent) {
			this.Parent = parent;
		}
		public IChartBase Parent { get; }
		protected internal DocumentModel DocumentModel { get { return Parent.DocumentModel; } }
		public string PlainText {
			get {
				return GetPlainText();
			}
			// Null and empty both become empty, so assigning null to text that is already empty
			// returns early and adds no history entry.
			set {
				if (String.IsNullOrEmpty(value))
					value = String.Empty;
				if (GetPlainText() == value)
					return;
				SetPlainText(value);
			}
		}
		protected abstract string GetPlainText();
		protected abstract void SetPlainText(string value);
		public void OnRangeInserting(InsertRangeNotificationContext context) {
		}
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
		}
		public void OnSheetRemoving(SheetRemovedFormulaWalker visitor) {
		}
		object ISpreadsheetChildObject.Parent { get { return Parent; } }
	}
	#endregion
	#region ChartPlainText
	public abstract class ChartPlainText : ChartTextBase {
		string plainText;
		protected ChartPlainText(IChartBase parent)
			: base(parent) {
			this.plainText = String.Empty;
		}
		#region Properties
		protected override string GetPlainText() { return plainText; }
		protected override void SetPlainText(string value) {
			// The history item gets both the old and the new text, and it is added to the history
			// before it is executed.
			ChartTextPlainTextPropertyChangedHistoryItem historyItem = new ChartTextPlainTextPropertyChangedHistoryItem(DocumentModel, this, plainText, value);
			this.DocumentModel.History.Add(historyItem);
			historyItem.Execute();
		}
		/// <summary>
		/// Writes the field without touching the history and then invalidates the parent chart
		/// object.
		/// </summary>
		protected internal void SetPlainTextCore(string value) {
			this.plainText = value;
			Parent.Invalidate();
		}
		/// <summary>
		/// Always a single-element array holding the whole text; line breaks inside it are not
		/// split out.
		/// </summary>
		public string[] Lines { get { return new string[] { PlainText }; } }
		#endregion
	}
	#endregion
	#region ChartTextValue
	public class ChartTextValue : ChartPlainText, IChartText, IEquatable<IChartText>, ISupportsCopyFrom<ChartTextValue> {
		/// <summary>
		/// The name is assigned through the PlainText setter, so creating a title also records a
		/// history item.
		/// </summary>
		internal static ChartTextValue Create(IChartBase chart, string seriesName) {
			ChartTextValue title = new ChartTextValue(chart);
			title.PlainText = seriesName;
			return title;
		}
		public ChartTextValue(IChartBase parent)
			: base(parent) {
		}
		public ChartTextType TextType { get { return ChartTextType.Value; } }
		public ChartAutoTextType AutoTextType { get { return ChartAutoTextType.None; } }
		#region IEquatable<ChartText> Members
		/// <summary>
		/// Only another ChartTextValue can be equal; the texts are compared with an exact,
		/// case-sensitive string comparison.
		/// </summary>
		public bool Equals(IChartText value) {
			ChartTextValue other = value as ChartTextValue;
			if(other == null)
				return false;
			return TextType == other.TextType &&
				PlainText == other.PlainText;
		}
		#endregion
		#region CloneTo
		/// <summary>
		/// The copy is bound to the given parent, and its text is set through the setter, so the
		/// change goes to that parent's document history.
		/// </summary>
		public IChartText CloneTo(IChartBase parent) {
			ChartTextValue clonedValue = new ChartTextValue(parent);
			clonedValue.CopyFrom(this);
			return clonedValue;
		}
		#endregion
		public void Visit(IChartTextVisitor visitor) {
			visitor.Visit(this);
		}
		public bool CheckUpdates(DataLabelNumberFormat dataLabelFormat) { return false; }
		/// <summary>
		/// Always reports success; an identical text is still reported as replaced even though the
		/// setter records nothing.
		/// </summary>
		public bool TryReplaceText(string text) {
			PlainText = text;
			return true;
		}
		#region ISupportsCopyFrom<ChartTextValue> Members
		public void CopyFrom(ChartTextValue value) {
			Guard.ArgumentNotNull(value, "value");
			this.PlainText = value.PlainText;
		}
		#endregion
	}
	#endregion
	#region AxisTitleAutoText
	public class AxisTitleAutoText : IChartText, IEquatable<IChartText> {
		public static IChartText Instance { get; } = new AxisTitleAutoText();
		AxisTitleAutoText() {
		}
		#region IChartText Members
		public ChartTextType TextType { get { return ChartTextType.Auto; } }
		public ChartAutoTextType AutoTextType { get { return ChartAutoTextType.Axis; } }
		public IChartBase Parent { get { return null; } }
		/// <summary>
		/// The placeholder text is fixed and cannot be replaced, since TryReplaceText returns
		/// false.
		/// </summary>
		public string PlainText { get { return "Axis Title"; } }
		public string[] Lines { get { return new string[] { PlainText }; } }
		public IChartText CloneTo(IChartBase parent) {
			return Instance;
		}
		public void Visit(IChartTextVisitor visitor) {
			// Visitors receive the shared ChartText.Auto instead of this object, so they handle
			// the axis placeholder exactly like auto text.
			visitor.Visit((ChartText)ChartText.Auto);
		}
		public bool CheckUpdates(DataLabelNumberFormat dataLabelFormat) { return false; }
		public bool TryReplaceText(string text) { return false; }
		public bool Equals(IChartText other) {
			if (other == null)
				return false;
			return TextType == other.TextType;
		}
		#endregion
		public void OnRangeInserting(InsertRangeNotificationContext context) {
		}
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
		}
		public void OnSheetRemoving(SheetRemovedFormulaWalker visitor) {
		}
	}
	#endregion
}
