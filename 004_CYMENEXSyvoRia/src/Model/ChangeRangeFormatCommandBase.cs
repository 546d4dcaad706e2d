/*
 * Base for worksheet commands that reformat a cell range. Validate checks protection on the range
 * unless SuppressCheckProtection is set, and it reports a read-only error through the error
 * handler when that check fails. ExecuteCore asks the subclass for a builder, builds a modifier
 * collection from the range and applies the modifiers in index order.
 */
using System;
namespace CYMENEX.SyvoRia.Model
{
	public abstract class ChangeRangeFormatCommandBase : ErrorHandledWorksheetCommand
	{
		readonly CellRangeBase range;
		protected ChangeRangeFormatCommandBase(CellRangeBase range, IErrorHandler errorHadler) :
			base(range.Worksheet as Worksheet, errorHadler)
		{
			this.range = range;
		}
		public CellRangeBase Range { get { return range; } }
		public bool SuppressCheckProtection { get; set; }
		protected internal override bool Validate()
		{
			if (SuppressCheckProtection)
				return true;
			CellRangeProtectionValidator validator = new CellRangeProtectionValidator();
			if (validator.Validate(range))
				return true;
			return HandleError(new ReadonlyObjectErrorInfo(ModelErrorType.CellOrChartIsReadonly));
		}
		protected internal override void ExecuteCore()
		{
			ModifyModel(CreateModifiers());
		}
		protected RangeFormatModifierCollection CreateModifiers()
		{
			RangeFormatModifiersBuilderBase builder = CreateBuilder();
			return builder.Create(range);
		}
		protected abstract RangeFormatModifiersBuilderBase CreateBuilder();
		protected internal void ModifyModel(RangeFormatModifierCollection modifiers)
		{
			// Count is read once, so modifiers added to the collection during Apply are not
			// visited; each modifier receives the whole collection.
			int count = modifiers.Count;
			for (int i = 0; i < count; i++)
				modifiers[i].Apply(modifiers);
		}
	}
}
