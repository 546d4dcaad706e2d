/*
 * Builds display models for conditional formatting rules and keeps them in an ordered list. The
 * creator is a visitor: Create sends a model rule through Visit, formula rules dispatch a second
 * time through the formula visitor interface, and each overload stores a new view info that Create
 * returns and then clears. The text, expression and range view infos copy the condition and value
 * strings from their rule and render a localized caption. They compare equal by format, condition
 * and a culture-sensitive string comparison of the values. The collection replaces and swaps items
 * by index, so every other item keeps its position.
 */
using System;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	#region TextFormulaConditionalFormattingViewInfo
	public class TextFormulaConditionalFormattingViewInfo : FormulaConditionalFormattingViewInfoBase {
		ConditionalFormattingTextCondition condition;
		string value;
		public TextFormulaConditionalFormattingViewInfo() : base() {
			// Starting from an empty string means a default-constructed instance can build its
			// caption, since GetCaption calls StartsWith on the value.
			this.value = string.Empty;
		}
		public TextFormulaConditionalFormattingViewInfo(TextFormulaConditionalFormatting cf) : this() {
			// The base part is copied first, then the condition and the compared text.
			CopyFrom(cf);
		}
		public ConditionalFormattingTextCondition Condition { get { return condition; } set { condition = value; } }
		public string Value { get { return this.value; } set { this.value = value; } }
		void CopyFrom(TextFormulaConditionalFormatting cf) {
			base.CopyFrom(cf);
			condition = cf.Condition;
			this.value = cf.Value;
		}
		protected override string GetCaption() {
			string captionPattern = GetLocalized(GetCaptionId());
			// A value beginning with "=" is shown unchanged as a formula; any other value is
			// wrapped in single quotes, so abc becomes 'abc' and is placed at {0} of the localized
			// pattern.
			string captionValue = value.StartsWith("=") ? value : string.Format("{0}{1}{0}", '\'', value);
			return string.Format(captionPattern, captionValue);
		}
		/// <summary>
		/// BeginsWith, Contains and EndsWith get their own captions; every other condition falls to
		/// the does-not-contain caption.
		/// </summary>
		SyvoRiaStringId GetCaptionId() {
			switch(condition) {
				case ConditionalFormattingTextCondition.BeginsWith:
					return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CellValueBeginsWithCaption;
				case ConditionalFormattingTextCondition.Contains:
					return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CellValueContainsCaption;
				case ConditionalFormattingTextCondition.EndsWith:
					return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CellValueEndsWithCaption;
				default:
					return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CellValueDoesNotContainCaption;
			}
		}
		/// <summary>
		/// Instances of any other view info type are never equal. The format, the condition and the
		/// value must all match; string.Compare returns zero for two null values as well.
		/// </summary>
		public override bool Equals(IConditionalFormattingViewInfo other) {
			TextFormulaConditionalFormattingViewInfo viewInfo = other as TextFormulaConditionalFormattingViewInfo;
			if(viewInfo == null)
				return false;
			return FormatEquals(viewInfo.Format) && condition == viewInfo.Condition && string.Compare(this.value, viewInfo.Value) == 0;
		}
		/// <summary>
		/// Double dispatch: the visitor picks its overload from the static type of this.
		/// </summary>
		public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region ExpressionFormulaConditionalFormattingViewInfo
	public class ExpressionFormulaConditionalFormattingViewInfo : FormulaConditionalFormattingViewInfoBase {
		ConditionalFormattingExpressionCondition condition;
		string value;
		#region Properties
		public ExpressionFormulaConditionalFormattingViewInfo() : base() {
			this.value = string.Empty;
		}
		public ExpressionFormulaConditionalFormattingViewInfo(ExpressionFormulaConditionalFormatting cf)
			: this() {
			CopyFrom(cf);
		}
		public ConditionalFormattingExpressionCondition Condition { get { return condition; } set { condition = value; } }
		public string Value { get { return this.value; } set { this.value = value; } }
		/// <summary>
		/// True only for ExpressionIsTrue, where Value holds a whole formula rather than an
		/// operand.
		/// </summary>
		public bool IsExpression { get { return condition == ConditionalFormattingExpressionCondition.ExpressionIsTrue; } }
		#endregion
		void CopyFrom(ExpressionFormulaConditionalFormatting cf) {
			base.CopyFrom(cf);
			condition = cf.Condition;
			this.value = cf.Value;
		}
		/// <summary>
		/// ExpressionIsTrue shows the formula caption followed by the raw value. Other conditions
		/// show the cell value caption, an operator and the prepared value, so GreaterThan with
		/// value 10 gives the caption, then "&gt;", then PrepareExpressionValue("10").
		/// </summary>
		protected override string GetCaption() {
			if(condition == ConditionalFormattingExpressionCondition.ExpressionIsTrue) {
				string caption = GetLocalized(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_FormulaCaption);
				return string.Format("{0} {1}", caption, this.value);
			} else {
				string caption = GetLocalized(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CellValueCaption);
				string operatorPart = GetOperatorPart();
				string valuePart = PrepareExpressionValue(this.value);
				return string.Format("{0} {1} {2}", caption, operatorPart, valuePart);
			}
		}
		/// <summary>
		/// Conditions not listed here, including ExpressionIsTrue, give an empty operator, which
		/// leaves two spaces between caption and value.
		/// </summary>
		string GetOperatorPart() {
			switch(condition) {
				case ConditionalFormattingExpressionCondition.EqualTo:
					return "=";
				case ConditionalFormattingExpressionCondition.GreaterThan:
					return ">";
				case ConditionalFormattingExpressionCondition.GreaterThanOrEqual:
					return ">=";
				case ConditionalFormattingExpressionCondition.InequalTo:
					return "<>";
				case ConditionalFormattingExpressionCondition.LessThan:
					return "<";
				case ConditionalFormattingExpressionCondition.LessThanOrEqual:
					return "<=";
				default:
					return string.Empty;
			}
		}
		public override bool Equals(IConditionalFormattingViewInfo other) {
			ExpressionFormulaConditionalFormattingViewInfo viewInfo = other as ExpressionFormulaConditionalFormattingViewInfo;
			if(viewInfo == null)
				return false;
			// Same rule as the text view info: type, format, condition and value must all match.
			return FormatEquals(viewInfo.Format) && condition == viewInfo.Condition && string.Compare(this.value, viewInfo.Value) == 0;
		}
		public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region RangeFormulaConditionalFormattingViewInfo
	public class RangeFormulaConditionalFormattingViewInfo : FormulaConditionalFormattingViewInfoBase {
		ConditionalFormattingRangeCondition condition;
		string value1, value2;
		public RangeFormulaConditionalFormattingViewInfo() : base() {
			this.value1 = string.Empty;
			this.value2 = string.Empty;
		}
		public RangeFormulaConditionalFormattingViewInfo(RangeFormulaConditionalFormatting cf)
			: this() {
			CopyFrom(cf);
		}
		#region Properties
		public ConditionalFormattingRangeCondition Condition { get { return condition; } set { condition = value; } }
		public string Value1 { get { return this.value1; } set { this.value1 = value; } }
		public string Value2 { get { return this.value2; } set { this.value2 = value; } }
		#endregion
		void CopyFrom(RangeFormulaConditionalFormatting cf) {
			base.CopyFrom(cf);
			condition = cf.Condition;
			// The model's first bound is called Value and its second Value2.
			this.value1 = cf.Value;
			this.value2 = cf.Value2;
		}
		protected override string GetCaption() {
			string captionPattern = GetLocalized(GetCaptionId());
			// The pattern receives the prepared first bound at {0} and the prepared second bound
			// at {1}.
			return string.Format(captionPattern, PrepareExpressionValue(value1), PrepareExpressionValue(value2));
		}
		SyvoRiaStringId GetCaptionId() {
			// Only Inside uses the between caption; every other condition uses the not-between
			// caption.
			if(condition == ConditionalFormattingRangeCondition.Inside)
				return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CellValueBetweenCaption;
			else
				return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_CellValueNotBetweenCaption;
		}
		public override bool Equals(IConditionalFormattingViewInfo other) {
			RangeFormulaConditionalFormattingViewInfo viewInfo = other as RangeFormulaConditionalFormattingViewInfo;
			if(viewInfo == null)
				return false;
			// Both bounds must match, in order, so swapped bounds make the two view infos unequal.
			return FormatEquals(viewInfo.Format) && condition == viewInfo.Condition && string.Compare(this.value1, viewInfo.Value1) == 0 && string.Compare(this.value2, viewInfo.Value2) == 0;
		}
		public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region ConditionalFormattingViewInfoCreator
	/// <summary>
	/// Maps each model rule type to its view info type by double dispatch and returns the result
	/// through the viewInfo field.
	/// </summary>
	public class ConditionalFormattingViewInfoCreator : IConditionalFormattingVisitor, IConditionalFormattingFormulaVisitor {
		IConditionalFormattingViewInfo viewInfo;
		/// <summary>
		/// If the rule's Visit reaches no overload that assigns viewInfo, Create returns null. The
		/// finally block clears the field even when Visit throws, so one creator can be reused
		/// without returning a previous result.
		/// </summary>
		public IConditionalFormattingViewInfo Create(ConditionalFormatting cf) {
			try {
				cf.Visit(this);
				return this.viewInfo;
			}
			finally {
				this.viewInfo = null;
			}
		}
		public bool Visit(FormulaConditionalFormatting formatting) {
			// The cast selects the formula-visitor overload of formatting.Visit, which calls one
			// of the void overloads below for the concrete formula rule type.
			formatting.Visit((IConditionalFormattingFormulaVisitor)this);
			return true;
		}
		public bool Visit(ColorScaleConditionalFormatting formatting) {
			this.viewInfo = new ColorScaleConditionalFormattingViewInfo(formatting);
			return true;
		}
		public bool Visit(DataBarConditionalFormatting formatting) {
			this.viewInfo = new DataBarConditionalFormattingViewInfo(formatting);
			return true;
		}
		public bool Visit(IconSetConditionalFormatting formatting) {
			this.viewInfo = new IconSetConditionalFormattingViewInfo(formatting);
			return true;
		}
		public void Visit(RankFormulaConditionalFormatting formatting) {
			this.viewInfo = new RankFormulaConditionalFormattingViewInfo(formatting);
		}
		public void Visit(SpecialFormulaConditionalFormatting formatting) {
			this.viewInfo = new SpecialFormulaConditionalFormattingViewInfo(formatting);
		}
		public void Visit(AverageFormulaConditionalFormatting formatting) {
			this.viewInfo = new AverageFormulaConditionalFormattingViewInfo(formatting);
		}
		public void Visit(TimePeriodFormulaConditionalFormatting formatting) {
			this.viewInfo = new TimePeriodFormulaConditionalFormattingViewInfo(formatting);
		}
		public void Visit(TextFormulaConditionalFormatting formatting) {
			this.viewInfo = new TextFormulaConditionalFormattingViewInfo(formatting);
		}
		public void Visit(ExpressionFormulaConditionalFormatting formatting) {
			this.viewInfo = new ExpressionFormulaConditionalFormattingViewInfo(formatting);
		}
		public void Visit(RangeFormulaConditionalFormatting formatting) {
			this.viewInfo = new RangeFormulaConditionalFormattingViewInfo(formatting);
		}
	}
	#endregion
	#region ConditionalFormattingViewInfoCollection
	public class ConditionalFormattingViewInfoCollection : System.Collections.Generic.List<IConditionalFormattingViewInfo> {
		/// <summary>
		/// Does nothing when oldItem is absent. Otherwise the new item goes into the old item's
		/// slot, so the order of the other items does not change.
		/// </summary>
		public void Replace(IConditionalFormattingViewInfo newItem, IConditionalFormattingViewInfo oldItem) {
			int index = IndexOf(oldItem);
			if (index < 0) return;
			Remove(oldItem);
			Insert(index, newItem);
		}
		/// <summary>
		/// Returns false when either item is missing or both are found at the same index. The pair
		/// is reordered so that ExchangeItemsCore always receives the lower index first.
		/// </summary>
		public bool ExchangeItems(IConditionalFormattingViewInfo firstItem, IConditionalFormattingViewInfo secondItem) {
			int firstItemIndex = IndexOf(firstItem);
			int secondItemIndex = IndexOf(secondItem);
			if (firstItemIndex < 0 || secondItemIndex < 0 || firstItemIndex == secondItemIndex)
				return false;
			if (firstItemIndex > secondItemIndex)
				ExchangeItemsCore(secondItem, secondItemIndex, firstItem, firstItemIndex);
			else
				ExchangeItemsCore(firstItem, firstItemIndex, secondItem, secondItemIndex);
			return true;
		}
		/// <summary>
		/// Requires firstItemIndex to be lower than secondItemIndex. For [A,B,C,D] with A at 0 and
		/// D at 3: removing A gives [B,C,D], inserting D at 0 gives [D,B,C,D], RemoveAt(3) drops
		/// the old D, and inserting A at 3 gives [D,B,C,A]. For adjacent items [A,B], removing A
		/// and inserting it at 1 gives [B,A].
		/// </summary>
		void ExchangeItemsCore(IConditionalFormattingViewInfo firstItem, int firstItemIndex, IConditionalFormattingViewInfo secondItem, int secondItemIndex) {
			Remove(firstItem);
			if (secondItemIndex - firstItemIndex != 1) {
				Insert(firstItemIndex, secondItem);
				RemoveAt(secondItemIndex);
			}
			Insert(secondItemIndex, firstItem);
		}
	}
	#endregion
}
